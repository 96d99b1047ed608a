/*
 * Keeps dated copies of one save file under the persistent data path and repairs that file on
 * startup. Awake checks both configured names, creates the backup folder and starts a coroutine.
 * The coroutine first tests the save; if it is unreadable or empty, it overwrites it with the
 * newest backup, or deletes it when no backups exist. After startupDelay seconds it copies the
 * save into that day's backup, then trims the folder to maxBackups files.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveFileBackup : MonoBehaviour
{
    [Header("File Settings")]
    [Tooltip("Name of the save file to monitor (e.g., 'SavedNotes.es3')")]
    [SerializeField] private string mainFile;

    [Tooltip("Name of the backup folder (e.g., 'NoteBackups')")]
    [SerializeField] private string backupFolderName;

    [Header("Backup Settings")]
    [Tooltip("Max number of backups to keep")]
    [SerializeField] private int maxBackups = 10;

    [Tooltip("Delay before the daily backup (in seconds)")]
    [SerializeField] private float startupDelay = 1f;

    private string backupFolder;

    /// <summary>
    /// If either name is missing, setup stops before the coroutine starts, so no check, restore or
    /// backup happens for this component.
    /// </summary>
    private void Awake()
    {
        if (string.IsNullOrWhiteSpace(mainFile))
        {
            Debug.LogError("SaveBackupManager: Main file name is not set!");
            return;
        }

        if (string.IsNullOrWhiteSpace(backupFolderName))
        {
            Debug.LogError("SaveBackupManager: Backup folder name is not set!");
            return;
        }

        backupFolder = Path.Combine(Application.persistentDataPath, backupFolderName);
        Directory.CreateDirectory(backupFolder);

        Debug.Log($"[{mainFile}] Waiting {startupDelay} second(s) before backing up...");
        StartCoroutine(DelayedStartupCheck());
    }

    /// <summary>
    /// The restore runs before the wait and the daily copy, so the day's backup is taken from the
    /// repaired file rather than from the damaged one.
    /// </summary>
    private IEnumerator DelayedStartupCheck()
    {
        Debug.Log($"[{mainFile}] Checking file integrity...");
        if (IsFileCorrupted(mainFile))
        {
            Debug.LogWarning($"[{mainFile}] File is corrupted. Restoring from latest backup...");
            RestoreLatestBackup();
        }

        yield return new WaitForSeconds(startupDelay);
        CreateDailyBackup();
        CleanupOldBackups();
    }

    /// <summary>
    /// A file that does not exist counts as healthy. A file that loads as null or empty, or whose
    /// load throws, counts as corrupted.
    /// </summary>
    private bool IsFileCorrupted(string file)
    {
        try
        {
            if (!ES3.FileExists(file)) return false;
            string contenido = ES3.LoadRawString(file);
            return string.IsNullOrEmpty(contenido);
        }
        catch
        {
            return true;
        }
    }

    /// <summary>
    /// Only the first run on a given calendar day writes a backup, because an existing backup file
    /// for that day is left as it is.
    /// </summary>
    private void CreateDailyBackup()
    {
        if (!ES3.FileExists(mainFile)) return;

        string fecha = DateTime.Now.ToString("yyyy-MM-dd");
        string backupPath = Path.Combine(backupFolder, $"Backup_{fecha}.es3");

        if (!File.Exists(backupPath))
        {
            File.Copy(GetFullPath(mainFile), backupPath);
            Debug.Log($"[{mainFile}] Backup created: {backupPath}");
        }
    }

    private void RestoreLatestBackup()
    {
        // Because the names contain the date as yyyy-MM-dd, a plain descending text sort puts the
        // newest backup first.
        var backups = Directory.GetFiles(backupFolder, "Backup_*.es3")
                               .OrderByDescending(f => f)
                               .ToList();

        if (backups.Count == 0)
        {
            Debug.LogWarning($"[{mainFile}] No backups found. Deleting corrupted file...");
            string path = GetFullPath(mainFile);
            if (File.Exists(path))
            {
                File.Delete(path);
                Debug.Log($"[{mainFile}] Corrupted file deleted.");
            }
            return;
        }

        string backup = backups.First();
        File.Copy(backup, GetFullPath(mainFile), overwrite: true);
        Debug.Log($"[{mainFile}] Restored from backup: {backup}");
    }

    private void CleanupOldBackups()
    {
        var backups = Directory.GetFiles(backupFolder, "Backup_*.es3")
                               .OrderByDescending(f => f)
                               .ToList();

        // With twelve backups and maxBackups at 10, Skip(10) deletes the two oldest; at or below
        // the limit nothing is removed.
        if (backups.Count > maxBackups)
        {
            foreach (var oldBackup in backups.Skip(maxBackups))
            {
                File.Delete(oldBackup);
                Debug.Log($"[{mainFile}] Deleted old backup: {oldBackup}");
            }
        }
    }

    private string GetFullPath(string filename)
    {
        return Path.Combine(Application.persistentDataPath, filename);
    }
}
