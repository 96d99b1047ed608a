public static class UI_Hub
{
}
