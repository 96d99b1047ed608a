/// <summary>
/// Serializable habit with an id, a name and seven per-weekday flags.
/// </summary>
[System.Serializable]
public class HabitData
{
    public string id;
    public string name;
    public bool[] days = new bool[7]; // index 0 = Monday
}
