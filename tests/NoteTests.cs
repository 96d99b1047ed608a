/*
 * Tests the notes panel saving to SavedNotes.es3, and the two backup components. Notes builds a
 * note button prefab and the panel, with three colours matching the dropdown options. NoteButton
 * finds a listed note by its title. The backup tests write files straight into the data folder
 * before the components start, then check which files were kept, restored or deleted.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NoteTests : GameTest
{
    private static NoteManager Notes()
    {
        NoteManager notes = null;
        Host.Build(() =>
        {
            GameObject prefab = Host.NewPrefab("NoteButton");
            prefab.AddComponent<Button>();
            Wire(prefab.AddComponent<UI_NoteButton>());
            notes = UI<NoteManager>("NotePanel");
            notes.noteButtonPrefab = prefab;
            // The colours follow the order of the dropdown options, so dropdown value 2 picks
            // colour 2, which the reloaded button must show.
            notes.NotecolorRGB = new[] { Color.white, new Color(1f, 0.8f, 0.8f), new Color(0.8f, 1f, 0.8f) };
            notes.colorDropdown.AddOptions(new List<string> { "White", "Pink", "Green" });
        });
        Host.Step();
        return notes;
    }

    private static UI_NoteButton NoteButton(NoteManager notes, string title)
    {
        // Returns the first button with that title, or null if none matches.
        foreach (UI_NoteButton b in notes.notesContainer.GetComponentsInChildren<UI_NoteButton>()) if (b.buttonText.text == title) return b;
        return null;
    }

    // Job 8: notes, their contents and colours are saved in SavedNotes.es3 and reloaded
    [Fact]
    public void NotesSavedAndReloaded()
    {
        Managers();
        NoteManager notes = Notes();
        Assert.False(notes.PanelNote.activeSelf);

        // The first note is edited through its fields directly; the second through EndEdit, as a
        // user would.
        notes.CreateNewNote();
        notes.titleInputField.text = "Groceries";
        notes.textInputField.text = "milk, tea";
        notes.colorDropdown.value = 2;
        notes.CreateNewNote();
        EndEdit(notes.titleInputField, "Ideas");
        // Disabling the panel writes the file. Titles and colours are saved as parallel lists, in
        // creation order.
        notes.gameObject.SetActive(false);

        Assert.Equal(new List<string> { "Groceries", "Ideas" }, ES3.Load<List<string>>("title", "SavedNotes.es3"));
        Assert.Equal(new List<int> { 2, 0 }, ES3.Load<List<int>>("color", "SavedNotes.es3"));

        Relaunch();
        notes = Notes();
        // After the relaunch the panel opens on the last note, "Ideas".
        Assert.True(notes.PanelNote.activeSelf);
        Assert.Equal("Ideas", notes.titleInputField.text);
        UI_NoteButton groceries = NoteButton(notes, "Groceries");
        Assert.Equal(notes.NotecolorRGB[2], groceries.noteImage.color);
        groceries.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("milk, tea", notes.textInputField.text);
        Assert.Equal(2, notes.colorDropdown.value);
        Assert.True(groceries.imageSelected.activeSelf);

        // Deleting asks for confirmation first. DeleteNote then removes the selected note,
        // Groceries, from both lists.
        notes.OnClickDeleteNote();
        Assert.True(notes.ConfirmDeleteWindow.activeSelf);
        notes.DeleteNote();
        Assert.False(notes.ConfirmDeleteWindow.activeSelf);
        Assert.Equal(new List<string> { "Ideas" }, ES3.Load<List<string>>("title", "SavedNotes.es3"));
        Assert.Equal(new List<int> { 0 }, ES3.Load<List<int>>("color", "SavedNotes.es3"));
    }

    private static string NoteBackups { get { return Path.Combine(DataPath, "NoteBackups"); } }

    private static void StartBackups()
    {
        Host.Build(() => Game.New("NotesBackup").AddComponent<NotesBackupManager>());
        Host.Run(1.1f);
    }

    // Job 9: a daily backup of a good notes file, at most 10 kept
    [Fact]
    public void NotesBackupMadeDailyAndCapped()
    {
        ES3.Save("title", new List<string> { "a" }, "SavedNotes.es3");
        Directory.CreateDirectory(NoteBackups);
        // Twelve dated backups plus today's make 13. Keeping 10 removes the three oldest, 01 to
        // 03.
        for (int day = 1; day <= 12; day++) File.WriteAllText(Path.Combine(NoteBackups, "Backup_2020-01-" + day.ToString("00") + ".es3"), "{}");

        StartBackups();

        string[] backups = Directory.GetFiles(NoteBackups, "Backup_*.es3");
        Assert.Equal(10, backups.Length);
        Assert.Contains(Path.Combine(NoteBackups, "Backup_" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".es3"), backups);
        Assert.DoesNotContain(Path.Combine(NoteBackups, "Backup_2020-01-03.es3"), backups);
    }

    // A corrupt notes file comes back from the newest backup; an empty one without backups is deleted
    [Fact]
    public void CorruptNotesRestoredOrDeleted()
    {
        // An unreadable notes file, with two backups; the one dated 2020-01-02 is newest by name
        // and holds all three keys.
        File.WriteAllText(Path.Combine(DataPath, "SavedNotes.es3"), "not a save file");
        Directory.CreateDirectory(NoteBackups);
        ES3.Save("title", new List<string> { "old" }, Path.Combine(NoteBackups, "Backup_2020-01-01.es3"));
        string newest = Path.Combine(NoteBackups, "Backup_2020-01-02.es3");
        ES3.Save("title", new List<string> { "newest" }, newest);
        ES3.Save("content", new List<string> { "kept" }, newest);
        ES3.Save("color", new List<int> { 1 }, newest);
        Managers();
        Host.Build(() => Game.New("NotesBackup").AddComponent<NotesBackupManager>());
        // The backup manager is built in the same scene as the panel, before the panel reads the
        // file, so the panel shows the restored content.
        NoteManager notes = Notes(); // the notes panel of the same scene reads the restored file
        Host.Run(1.1f);
        Assert.Equal("kept", notes.textInputField.text);
        notes.gameObject.SetActive(false);
        Assert.Equal(new List<string> { "newest" }, ES3.Load<List<string>>("title", "SavedNotes.es3"));

        // The second case: an empty notes file with no backup folder is deleted outright.
        Host.Reset();
        Directory.Delete(NoteBackups, true);
        File.WriteAllText(Path.Combine(DataPath, "SavedNotes.es3"), "");
        StartBackups();
        Assert.False(File.Exists(Path.Combine(DataPath, "SavedNotes.es3")));
    }

    // SaveFileBackup does the same for the file it is given in the scene
    [Fact]
    public void SaveFileBackupRestoresEmptyFile()
    {
        // Each call starts a fresh engine and builds a SaveFileBackup on SavedTasks.es3 and
        // TaskBackups before the managers and the task panel.
        UI_TaskPanel StartTaskBackup()
        {
            Host.Reset();
            Host.Build(() =>
            {
                var backup = Game.New("TaskBackup").AddComponent<SaveFileBackup>();
                Host.SetField(backup, "mainFile", "SavedTasks.es3");
                Host.SetField(backup, "backupFolderName", "TaskBackups");
            });
            Managers();
            UI_TaskPanel tasks = TaskTests.TaskPanel(); // the task list of the same scene reads the restored file
            Host.Run(1.1f);
            return tasks;
        }
        ES3.Save("tasks", new List<string> { "backed up" }, "SavedTasks.es3");
        ES3.Save("tasksBool", new List<bool> { false }, "SavedTasks.es3");
        // The first start backs up the good file. Emptying the file and starting again restores
        // it, and disabling the task panel saves a list that still holds the entry.
        StartTaskBackup();
        File.WriteAllText(Path.Combine(DataPath, "SavedTasks.es3"), "");
        StartTaskBackup().gameObject.SetActive(false);
        Assert.Equal(new List<string> { "backed up" }, ES3.Load<List<string>>("tasks", "SavedTasks.es3"));
    }
}
