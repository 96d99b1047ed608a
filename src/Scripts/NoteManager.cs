/*
 * Runs a notes editor: titleString, contentString and colorID hold each note's title, body and
 * color index, and noteButtonList holds its button at the same index, while currentNoteId names
 * the note shown in the input fields, or -1 when none exists. Each button's click listener carries
 * its index, so listeners are rebound after inserts and deletes. Field edits are copied into the
 * lists before switching or creating. The lists are written to SavedNotes.es3 at those points,
 * after deletes, and on disable or quit. NotesBackupManager checks that file at startup, restores
 * it from the newest dated copy when it cannot be read, and keeps daily copies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.UI;
using TMPro;
using System;

public class NoteManager : MonoBehaviour
{

    public GameObject PanelNote;
    public GameObject ConfirmDeleteWindow;
    /// <summary>
    /// Buttons stored in note-index order, matching titleString, contentString and colorID. Their
    /// order in the hierarchy is reversed, because each new button is placed first among its
    /// siblings.
    /// </summary>
    private List<UI_NoteButton> noteButtonList = new List<UI_NoteButton>();
    public TMP_InputField titleInputField;
    public TMP_InputField textInputField;
    public Scrollbar textInputScrollbar;
    public Transform notesContainer;
    public GameObject noteButtonPrefab;
    public TMP_Dropdown colorDropdown;
    /// <summary>
    /// Palette indexed both by colorID entries and by the dropdown value, so the dropdown's options
    /// must line up with this array.
    /// </summary>
    public Color[] NotecolorRGB;

    /// <summary>
    /// Parallel per-note lists: index i in each describes the same note, and every add or remove
    /// must touch all of them together.
    /// </summary>
    private List<string> titleString = new List<string>();
    private List<string> contentString = new List<string>();
    private List<int> colorID = new List<int>();

    private string savePath;
    /// <summary>
    /// Index of the note shown in the editor, or -1 when no notes exist; CreateNewNote and
    /// SaveCurrentNote test for -1.
    /// </summary>
    private int currentNoteId;
    public float saveInterval = 5f;
    private float timer;
    /// <summary>
    /// Same file name that NotesBackupManager checks and restores.
    /// </summary>
    private string fileName = "SavedNotes.es3";


    /// <summary>
    /// Loads the saved lists and rebuilds one button per note. Each button goes first among its
    /// siblings, so with three notes the one at index 2 ends on top and is the one selected and
    /// shown. With no saved titles the editor panel is hidden and currentNoteId becomes -1.
    /// </summary>
    void Start()
    {
        LoadNotes();
        LoadColors();

        if (titleString.Count == 0)
        {
            PanelNote.SetActive(false);
            currentNoteId = -1;
            return;
        }

        for (int i = 0; i < titleString.Count; i++)
        {
            GameObject newNoteButton = Instantiate(noteButtonPrefab, notesContainer);
            newNoteButton.transform.SetAsFirstSibling();
            newNoteButton.GetComponent<UI_NoteButton>().buttonText.text = titleString[i];
            noteButtonList.Add(newNoteButton.GetComponent<UI_NoteButton>());
            noteButtonList[i].noteImage.color = NotecolorRGB[colorID[i]];

            int buttonID = i;
            noteButtonList[i].GetComponent<Button>().onClick.AddListener(delegate { OnButtonNoteClick(buttonID); });
        }

        currentNoteId = titleString.Count - 1;
        noteButtonList[currentNoteId].SetSelected(true);
        titleInputField.text = titleString[currentNoteId];
        textInputField.text = contentString[currentNoteId];
        // The dropdown listener added in OnEnable, which runs before Start, applies this color to
        // currentNoteId, so the index has to be set first.
        colorDropdown.value = colorID[currentNoteId];
        colorDropdown.RefreshShownValue();
    }


    // Button Functions
    public void OnButtonNoteClick(int buttonID)
    {
        // The outgoing note is deselected, and its field text is written back and saved before the
        // fields are overwritten with the chosen note; otherwise its unsaved edits would be lost.
        noteButtonList[currentNoteId].SetSelected(false);

        SaveCurrentNote();
        SaveNotes();
        SaveColors();

        titleInputField.text = titleString[buttonID];

        textInputField.text = "";
        textInputField.text = contentString[buttonID];

        // currentNoteId is updated before the dropdown value is set, because the dropdown listener
        // ChangeNoteColor writes to whichever note is current.
        currentNoteId = buttonID;
        noteButtonList[currentNoteId].SetSelected(true);

        colorDropdown.value = colorID[currentNoteId];
        colorDropdown.RefreshShownValue();

        textInputField.gameObject.SetActive(false);
        titleInputField.gameObject.SetActive(false);
        textInputField.gameObject.SetActive(true);
        titleInputField.gameObject.SetActive(true);

        // Reset text input position to top after a frame (so text component is ready)
        StartCoroutine(ResetScrollbarPosition());

    }

    /// <summary>
    /// Runs at the end of the frame in which a note was switched, after the fields have taken the
    /// new text. Invoking onValueChanged directly fires its listeners even when the value was
    /// already 0, where the assignment alone raises no event.
    /// </summary>
    private IEnumerator ResetScrollbarPosition()
    {
        // Wait until the text component has applied the text
        yield return new WaitForEndOfFrame();

        // Reset content anchor to top
        textInputField.textComponent.rectTransform.anchoredPosition = Vector2.zero;
        titleInputField.textComponent.rectTransform.anchoredPosition = Vector2.zero;

        // Force layout update (optional)
        LayoutRebuilder.ForceRebuildLayoutImmediate(textInputField.textComponent.rectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(titleInputField.textComponent.rectTransform);

        // Reset scroll bar value to top
        if (textInputScrollbar != null)
        {
            textInputScrollbar.value = 0f;
            textInputScrollbar.onValueChanged.Invoke(0f);
        }
    }

    /// <summary>
    /// Appends an empty note at the end of every list and puts its button first in the hierarchy,
    /// labelled "New Note". That label is not stored and is replaced by the title field's text the
    /// next time SaveCurrentNote runs for this note. The new note becomes current, so with two
    /// existing notes it gets index 2.
    /// </summary>
    public void CreateNewNote()
    {
        if (currentNoteId == -1) // if we had no notes created, show the note panel
        {
            PanelNote.SetActive(true);
        }
        else // if we have another note, save the changes on its content
        {
            noteButtonList[currentNoteId].SetSelected(false);
            SaveCurrentNote();
            SaveNotes();
            SaveColors();
        }


        // create new note
        titleString.Add("");
        contentString.Add("");
        colorID.Add(0);
        GameObject newNoteButton = Instantiate(noteButtonPrefab, notesContainer);
        newNoteButton.transform.SetAsFirstSibling();
        newNoteButton.GetComponent<UI_NoteButton>().buttonText.text = "New Note";
        noteButtonList.Add(newNoteButton.GetComponent<UI_NoteButton>());

        // The new button has no listener yet; rebinding all of them gives it index Count - 1.
        ReOrganizeButtonListener();

        currentNoteId = titleString.Count - 1;

        titleInputField.text = "";
        textInputField.text = "";

        noteButtonList[currentNoteId].SetSelected(true);

        // Setting 0 here also fires ChangeNoteColor for the new current note when the previous
        // value differed.
        colorDropdown.value = 0;
        colorDropdown.RefreshShownValue();
    }

    /// <summary>
    /// Makes a button labelled from a Note object through a legacy Text child and moves
    /// currentNoteId off -1; it does not touch the lists or noteButtonList.
    /// </summary>
    private void CreateNoteUI(Note note)
    {
        //if current note id is -1, set it to 0
        
        if (currentNoteId < 0)
        {
            currentNoteId = 0;
        }

        GameObject newNoteButton = Instantiate(noteButtonPrefab, notesContainer);
        newNoteButton.transform.SetAsFirstSibling();
        newNoteButton.GetComponentInChildren<Text>().text = note.title;
    }

    /// <summary>
    /// Content is read only when the title key exists; a missing key leaves the list empty from its
    /// initializer. Colors load separately in LoadColors.
    /// </summary>
    private void LoadNotes()
    {
        if (ES3.KeyExists("title", fileName))
        {
            titleString = ES3.Load<List<string>>("title", fileName);
            if (ES3.KeyExists("content", fileName))
            {
                contentString = ES3.Load<List<string>>("content", fileName);
            }
        }
    }
    /// <summary>
    /// With no notes left, the whole file is deleted, color key included. SaveColors also skips the
    /// empty state, so it does not recreate the file right after this call.
    /// </summary>
    public void SaveNotes()
    {
        if (titleString.Count > 0)
        {
            ES3.Save<List<string>>("title", titleString, fileName);
            ES3.Save<List<string>>("content", contentString, fileName);
        }
        else
        {
            ES3.DeleteFile(fileName);
        }
    }
    private void LoadColors()
    {
        if (ES3.KeyExists("color", fileName))
        {
            colorID = ES3.Load<List<int>>("color", fileName); // Loads the list of colors
        }
    }
    public void SaveColors()
    {
        if (titleString.Count > 0)
        {
            ES3.Save<List<int>>("color", colorID, fileName);
        }
    }


    /// <summary>
    /// Copies the editor fields into the lists at currentNoteId and relabels its button; does
    /// nothing when no note exists.
    /// </summary>
    private void SaveCurrentNote()
    {
        if (currentNoteId != -1)
        {
            titleString[currentNoteId] = titleInputField.text;
            contentString[currentNoteId] = textInputField.text;
            noteButtonList[currentNoteId].buttonText.text = titleString[currentNoteId];
        }
    }

    public void OnClickDeleteNote()
    {
        ConfirmDeleteWindow.SetActive(true);
    }
    public void CancelDeleteNote()
    {
        ConfirmDeleteWindow.SetActive(false);
    }
    /// <summary>
    /// Removes the current note from all four lists in step and destroys its button. It then
    /// selects the note with the highest remaining index rather than a neighbour: with notes 0, 1
    /// and 2, deleting note 0 makes the former note 2 index 1 and current.
    /// </summary>
    public void DeleteNote()
    {
        titleString.RemoveAt(currentNoteId);
        contentString.RemoveAt(currentNoteId);
        colorID.RemoveAt(currentNoteId);
        GameObject noteToDelete = noteButtonList[currentNoteId].gameObject;
        noteButtonList.RemoveAt(currentNoteId);

        Destroy(noteToDelete);

        currentNoteId = titleString.Count - 1;

        // Reached only with a count of 0, when the panel is hidden and -1 marks the empty state.
        if (currentNoteId < 0 && titleString.Count == 0)
        {
            currentNoteId = -1;
            PanelNote.SetActive(false);
        }
        else
        {
            // Indices after the removed note shifted down by one, so listeners are rebound to
            // match.
            ReOrganizeButtonListener();

            //Load another note
            

            titleInputField.text = titleString[currentNoteId];
            textInputField.text = contentString[currentNoteId];

            noteButtonList[currentNoteId].SetSelected(true);

            colorDropdown.value = colorID[currentNoteId];
            colorDropdown.RefreshShownValue();
        }
        
        // Saving after the removal writes the shorter lists, or deletes the file when the last
        // note went.
        SaveNotes();
        SaveColors();
        ConfirmDeleteWindow.SetActive(false);
        
        
    }
    /// <summary>
    /// Rebinds every button to its current list index. Each delegate captures a local copied per
    /// iteration, so button i calls OnButtonNoteClick(i) instead of using the loop variable's final
    /// value.
    /// </summary>
    private void ReOrganizeButtonListener()
    {
        //Clear all listeners
        for (int i = 0; i < noteButtonList.Count; i ++)
        {
            noteButtonList[i].GetComponent<Button>().onClick.RemoveAllListeners();

        }

        //re-organize the buttonIDs in the listeners
        for (int i = 0; i < noteButtonList.Count; i++)
        {
            int buttonID = i;
            noteButtonList[i].GetComponent<Button>().onClick.AddListener(delegate { OnButtonNoteClick(buttonID); });

        }
    }

    /// <summary>
    /// Dropdown handler: recolors the current note's button and stores the index. It also fires
    /// when code assigns the dropdown value, so currentNoteId must already name the intended note.
    /// </summary>
    private void ChangeNoteColor(int index)
    {
        noteButtonList[currentNoteId].noteImage.color = NotecolorRGB[index];
        colorID[currentNoteId] = index; // saves the color id for the current note id
    }

    /// <summary>
    /// Relabels only the button when title editing ends; titleString is updated later by
    /// SaveCurrentNote.
    /// </summary>
    private void UpdateTitle(string userInput)
    {
        noteButtonList[currentNoteId].buttonText.text = userInput;
    }


    /// <summary>
    /// Each listener added here is paired with a removal in OnDisable, so re-enabling does not add
    /// a second copy.
    /// </summary>
    private void OnEnable()
    {
        ConfirmDeleteWindow.SetActive(false);
        colorDropdown.onValueChanged.AddListener(ChangeNoteColor);
        titleInputField.onEndEdit.AddListener(UpdateTitle);
    }
    /// <summary>
    /// Writes the current edits to disk before unhooking the listeners.
    /// </summary>
    private void OnDisable()
    {
        SaveCurrentNote();
        SaveNotes();
        SaveColors();
        colorDropdown.onValueChanged.RemoveListener(ChangeNoteColor);
        titleInputField.onEndEdit.RemoveListener(UpdateTitle);

    }

    private void OnApplicationQuit()
    {
        SaveCurrentNote();
        SaveNotes();
        SaveColors();
    }

}

/// <summary>
/// Wraps a generic list in a public field so the list can be serialized as part of an object.
/// </summary>
[Serializable]
public class SerializableList<T>
{
    public List<T> list;
}

/// <summary>
/// Guards SavedNotes.es3 with dated copies in a NoteBackups folder under persistentDataPath,
/// trimming them to the newest maxBackups.
/// </summary>
public class NotesBackupManager : MonoBehaviour
{
    private string mainFile = "SavedNotes.es3";
    private string backupFolder;
    private int maxBackups = 10;

    void Awake()
    {
        Debug.Log("Waiting 1 second before backing up SavedNotes.es3 file...");
        StartCoroutine(DelayedStartupCheck());
    }

    /// <summary>
    /// The code up to the first yield runs inside StartCoroutine during Awake, so the check and
    /// restore happen ahead of any Start in the same scene load. The daily copy is taken one second
    /// later.
    /// </summary>
    private IEnumerator DelayedStartupCheck()
    {
        backupFolder = Path.Combine(Application.persistentDataPath, "NoteBackups");
        Directory.CreateDirectory(backupFolder);
        Debug.Log("Check SavedNotes.es3 file");


        if (IsFileCorrupted(mainFile))
        {
            Debug.LogWarning("Main save file is corrupted. Restoring from latest backup...");
            RestoreLatestBackup();
        }

        //check before the notes are loaded, wait one second to back up
        yield return new WaitForSeconds(1f);
        CreateDailyBackup();
        CleanupOldBackups();
    }

    /// <summary>
    /// A missing file counts as healthy. A file under 5 bytes, one with no keys, or one where the
    /// key listing throws or any key fails to load counts as corrupted.
    /// </summary>
    private bool IsFileCorrupted(string file)
    {
        string fullPath = GetFullPath(file);

        // check exists
        if (!File.Exists(fullPath))
            return false; // not an error if it didn’t exist before

        // check size too small
        var fileInfo = new FileInfo(fullPath);
        if (fileInfo.Length < 5) // ES3 should be at least a few bytes
            return true;

        try
        {
            // Try totally reading ES3 file
            string[] keys = ES3.GetKeys(file);
            if (keys == null || keys.Length == 0)
                return true; // no keys or unreadable

            foreach (string key in keys)
            {
                try
                {
                    // try loading each key (if corrupted , exception)
                    ES3.Load<object>(key, file);
                }
                catch
                {
                    return true; // if a key breaks, file is corrupted
                }
            }

            return false; // all good
        }
        catch
        {
            return true; // file is unreadable or invalid format
        }
    }

    /// <summary>
    /// Copies the main file to Backup_yyyy-MM-dd.es3, named from the local date. The first copy of
    /// each day is kept, and later runs that day skip the copy.
    /// </summary>
    private void CreateDailyBackup()
    {
        if (!ES3.FileExists(mainFile)) return;

        string date = System.DateTime.Now.ToString("yyyy-MM-dd");
        string backupPath = Path.Combine(backupFolder, "Backup_" + date + ".es3");

        if (!File.Exists(backupPath)) // evita duplicar mesmo dia
        {
            File.Copy(GetFullPath(mainFile), backupPath);
            Debug.Log("Created backup: " + backupPath);
        }
    }

    /// <summary>
    /// Date-stamped names compare as strings in calendar order because year, month and day are
    /// zero-padded, so descending order puts the newest first. With no backup, the unreadable main
    /// file is deleted so the notes start empty instead.
    /// </summary>
    private void RestoreLatestBackup()
    {
        //select the backups, orders and choose the newest
        var backups = Directory.GetFiles(backupFolder, "Backup_*.es3")
                               .OrderByDescending(f => f)
                               .ToList();

        if (backups.Count == 0)
        {
            Debug.Log("Saved Notes: No backups found to restore!");

            var fullPath = GetFullPath(mainFile);

            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
                Debug.Log("Corrupted main file deleted.");
            }
        }
        else
        {
            string latestBackup = backups.First();
            // Overwrite is allowed because the corrupted main file is still present at this point.
            File.Copy(latestBackup, GetFullPath(mainFile), true);
            Debug.Log("Restored from backup: " + latestBackup);
        }
    }

    /// <summary>
    /// With 13 backups sorted newest first, Skip(10) deletes the 3 oldest; with 10 or fewer,
    /// nothing is removed.
    /// </summary>
    private void CleanupOldBackups()
    {
        //keep only the newest backups, delete the older ones
        var backups = Directory.GetFiles(backupFolder, "Backup_*.es3")
                               .OrderByDescending(f => f)
                               .ToList();

        if (backups.Count > maxBackups)
        {
            foreach (var oldFile in backups.Skip(maxBackups))
            {
                File.Delete(oldFile);
                Debug.Log("Deleted old backup: " + oldFile);
            }
        }
    }

    /// <summary>
    /// Roots a bare file name under persistentDataPath for the File calls, which would otherwise
    /// resolve it against the working directory.
    /// </summary>
    private string GetFullPath(string filename)
    {
        return Path.Combine(Application.persistentDataPath, filename);
    }
}
