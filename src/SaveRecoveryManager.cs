/*
 * Checks at load time whether the save file is usable and repairs it if not. A file counts as
 * valid when it exists and its level key reads as a number from 1 to 1000. On failure, the newest
 * valid file in the Backups folder is copied over the save; if there is none, a fresh save of
 * default values is written.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

[Preserve]
public static class SaveRecoveryManager
{
    private static string SaveFileName => "SaveFile.es3";
    private static string BackupDirectory => Path.Combine(Application.persistentDataPath, "Backups");

    private static string SaveFilePath => Path.Combine(Application.persistentDataPath, SaveFileName);


    public static void CheckSaveIntegrity(ES3Settings settings)
    {
        Debug.Log("[SaveRecovery] Checking save file integrity...");

        // settings must point at SaveFilePath, because validation checks existence by path but
        // reads the level key through settings.
        if (ValidateSaveFile(SaveFilePath, settings))
        {
            Debug.Log("[SaveRecovery] Save file is valid.");

            return;
        }

        Debug.LogWarning("[SaveRecovery] Main save file is corrupted.");

        // Try to restore a backup
        string backupPath = GetLatestValidBackup(settings);
        if (backupPath != null)
        {
            Debug.Log($"[SaveRecovery] Restoring save from backup: {backupPath}");
            // overwrite: true lets the copy succeed whether the main file is corrupted or absent.
            File.Copy(backupPath, SaveFilePath, overwrite: true);
            return;
        }

        // If no backup, reset
        Debug.Log("[SaveRecovery] No valid backup found. Resetting save.");
        ResetSave(settings);
    }

    private static bool ValidateSaveFile(string path, ES3Settings settings)
    {
        try
        {
            if (!File.Exists(path))
                return false;

            // Read only specific fields, NOT the whole save
            int level = SaveUtils.SafeLoad("level", -1, settings);

            // Validate expected range
            if (level < 1 || level > 1000)
            {
                // A missing or unreadable level key makes SafeLoad return -1 and lands here, as do
                // values like 0 or 1001.
                Debug.Log($"[Validation] Unexpected level: {level}");
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            Debug.LogWarning($"[SaveRecovery] Validation failed: {ex.Message}");
            return false;
        }
    }


    private static string GetLatestValidBackup(ES3Settings originalSettings)
    {
        if (!Directory.Exists(BackupDirectory))
            return null;

        // Every .es3 file is considered, newest write first, so the most recent backup that passes
        // wins; FirstOrDefault returns null when none pass or the folder is empty.
        var backups = Directory.GetFiles(BackupDirectory, "*.es3")
                               .OrderByDescending(f => File.GetLastWriteTime(f));

        return backups.FirstOrDefault(file =>
        {
            // Each backup gets settings pointing at its own file but reusing the original location
            // and encryption, so it is read the same way as the main save.
            var backupSettings = new ES3Settings(file, null)
            {
                location = originalSettings.location,
                encryptionType = originalSettings.encryptionType,
                encryptionPassword = originalSettings.encryptionPassword
            };

            return ValidateSaveFile(file, backupSettings);
        });
    }


    /// <summary>
    /// Deletes the save and then writes each listed key with its default value. The level default
    /// of 1 is inside the range validation accepts, so the next integrity check passes.
    /// </summary>
    private static void ResetSave(ES3Settings settings)
    {
        try
        {
            // A failed delete is only logged; the defaults below are still written.
            if (File.Exists(SaveFilePath))
                File.Delete(SaveFilePath);
        }
        catch (Exception ex)
        {
            Debug.LogError($"[SaveRecovery] Failed to delete corrupted save: {ex.Message}");
        }

        // Create a fresh default save
        ES3.Save("level", 1, settings);
        ES3.Save("coins", 3, settings);
        ES3.Save("XP", 0, settings);
        ES3.Save("passiveXP", true, settings);
        ES3.Save("lastXPBonusdate", "", settings);
        ES3.Save("ownedObjects", new System.Collections.Generic.List<string>(), settings);
        ES3.Save("selectedObject", new int[20], settings);
        ES3.Save("elementalList", new bool[50], settings);
        ES3.Save("selectedElemental", 0, settings);
        ES3.Save("sceneIsVisited", new bool[200], settings);
        ES3.Save("outfitList", new bool[50], settings);
        ES3.Save("currentIthyaOutfit", 0, settings);
        ES3.Save("firstTimeLaunched", true, settings);
        ES3.Save("isRandomPlaylist", false, settings);
        ES3.Save("nextPlaylistAction", 0, settings);
        ES3.Save("isRandomWeather", true, settings);
        ES3.Save("travelInterval", 120f, settings);
        ES3.Save("focusMode", true, settings);
        ES3.Save("showStreamSafeTag", true, settings);
        ES3.Save("currentDailyTask", 0, settings);
        ES3.Save("selectedLanguage", "", settings);
        ES3.Save("alarmSoundID", 0, settings);
        ES3.Save("volumeAlarm", 1, settings);
        ES3.Save("timerDuration", 25, settings);
        ES3.Save("timerDurationHours", 0, settings);
        ES3.Save("timerDurationSeconds", 0, settings);
        ES3.Save("pomodoroCount", 2, settings);
        ES3.Save("pomodoroDuration", 25, settings);
        ES3.Save("pomodoroBreak", 5, settings);
        ES3.Save("isTimerCountingUp", false, settings);
        ES3.Save("showClock", false, settings);
        ES3.Save("targetFPS", 60, settings);
        ES3.Save("vSyncOn", false, settings);

        Debug.Log("[SaveRecovery] Created new default save.");
    }
}
