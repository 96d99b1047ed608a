/*
 * Keeps timestamped copies of the save file in a Backups folder under the persistent data path,
 * trimmed to the newest ten after each new copy, plus one pre-update copy beside the save.
 * CreateBackup copies the file and then calls CleanOldBackups, while DeleteAllBackups removes only
 * the timestamped copies. Errors are caught and logged rather than thrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public static class SaveBackupManager
{
    private static readonly string savePath = $"{Application.persistentDataPath}/SaveFile.es3";
    private static readonly string backupFolder = $"{Application.persistentDataPath}/Backups/";

    private const int MaxBackups = 10;

    public static void CreateBackup()
    {
        try
        {
            if (!File.Exists(savePath))
            {
                Debug.LogWarning("[SaveBackup] No save file to back up.");
                return;
            }

            if (!Directory.Exists(backupFolder))
            {
                Directory.CreateDirectory(backupFolder);
            }

            // Millisecond precision keeps names distinct for copies made within the same second.
            // File.Copy here does not overwrite, so a clashing name throws and the catch below
            // logs it.
            string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture);
            string backupPath = Path.Combine(backupFolder, $"SaveFile_{timestamp}.es3");

            File.Copy(savePath, backupPath);

            Debug.Log($"[SaveBackup] Backup created at {backupPath}");

            CleanOldBackups();
        }
        catch (Exception ex)
        {
            Debug.LogError($"[SaveBackup] Failed to create backup: {ex.Message}");
        }
    }

    private static void CleanOldBackups()
    {
        try
        {
            var directory = new DirectoryInfo(backupFolder);
            // Files are sorted newest first by creation time, so Skip keeps the newest MaxBackups
            // files; with 12 backups, the two oldest are deleted.
            var files = directory.GetFiles("SaveFile_*.es3")
                .OrderByDescending(f => f.CreationTime)
                .ToList();

            if (files.Count > MaxBackups)
            {
                foreach (var oldFile in files.Skip(MaxBackups))
                {
                    oldFile.Delete();
                    Debug.Log($"[SaveBackup] Deleted old backup: {oldFile.Name}");
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning($"[SaveBackup] Failed to clean old backups: {ex.Message}");
        }
    }

    /// <summary>
    /// Writes preUpdateBackup.es3 only once and never refreshes it after that. It sits outside the
    /// Backups folder and doesn't match SaveFile_*, so trimming and DeleteAllBackups leave it
    /// alone; a failed copy is logged, not thrown.
    /// </summary>
    public static void CreatePreUpdateBackup()
    {
        string path = Application.persistentDataPath;

        if (File.Exists(savePath))
        {
            string preUpdateBackupPath = Path.Combine(path, "preUpdateBackup.es3");
            if(!File.Exists(preUpdateBackupPath))
            {
                try
                {
                    File.Copy(savePath, preUpdateBackupPath);
                    Debug.Log($"[Update] Created pre-update backup.");
                }
                catch (System.Exception e)
                {
                    Debug.Log($"[Update] Failed to create backup before validation: {e.Message}");
                }
            }
        }
    }

    /// <summary>
    /// Deletes all backup files in the backup folder.
    /// </summary>
    public static void DeleteAllBackups()
    {
        try
        {
            if (!Directory.Exists(backupFolder))
            {
                Debug.LogWarning("[SaveBackup] Backup folder does not exist.");
                return;
            }

            // Only names matching SaveFile_*.es3 are removed; other files and the folder itself
            // stay.
            string[] backupFiles = Directory.GetFiles(backupFolder, "SaveFile_*.es3");

            foreach (string file in backupFiles)
            {
                File.Delete(file);
                Debug.Log($"[SaveBackup] Deleted backup file: {Path.GetFileName(file)}");
            }

            Debug.Log($"[SaveBackup] All backup files deleted.");
        }
        catch (Exception ex)
        {
            Debug.LogError($"[SaveBackup] Failed to delete all backups: {ex.Message}");
        }
    }
}
