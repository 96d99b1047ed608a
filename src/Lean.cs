namespace DentedPixel
{
    // Doesn't do anything
    public class LeanDummy
    {

    }
}
