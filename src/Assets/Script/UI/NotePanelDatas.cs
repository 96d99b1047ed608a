using UnityEngine;

[System.Serializable]
public class Note
{
    public string title;  // Title of the note
    public string text;   // Content of the note

    public Note(string title, string text)
    {
        this.title = title;
        this.text = text;
    }
}
