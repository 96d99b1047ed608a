/*
 * Writes player data as JSON to player.data in the persistent data path and reads it back. Loading
 * returns null when the file is absent or fails to parse.
 */
using System;
using UnityEngine;
using System.IO;

public static class SaveSystem
{ 
    public static void savePlayerData()
    {
        // A freshly constructed PlayerData is serialized, so the file holds whatever its
        // constructor sets.
        PlayerData data = new PlayerData();

        string json = JsonUtility.ToJson(data);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.data"), json);
    }

    public static PlayerData LoadPlayerData()
    {
        string path = Path.Combine(Application.persistentDataPath, "player.data");

        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);

            try
            {
                PlayerData data = JsonUtility.FromJson<PlayerData>(json);
                return data;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        return null;
    }
}
