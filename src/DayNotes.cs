/*
 * Serializable holder for a day's three text notes, all set together through the constructor.
 */
using UnityEngine;

[System.Serializable]
public class DayNotes
{
    public string morning;
    public string afternoon;
    public string evening;
    public DayNotes(string m, string a, string e)
    {
        morning = m;
        afternoon = a;
        evening = e;
    }
}
