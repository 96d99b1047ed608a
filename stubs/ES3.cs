// Small working replacement for Easy Save 3 (ES3), written from the project's calls: one file per
// path under Application.persistentDataPath ("SaveFile.es3" when no path is given) holding
// key -> value as JSON. Load of a missing key or of an unreadable file throws, as the backup and
// recovery code expects. Encryption settings are carried but the stand-in writes plain JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class ES3Settings
{
    public string path;
    public ES3.Location location = ES3.Location.File;
    public ES3.EncryptionType encryptionType = ES3.EncryptionType.None;
    public string encryptionPassword = "password";

    public ES3Settings(string path = null, ES3Settings settings = null)
    {
        if (settings != null)
        {
            location = settings.location;
            encryptionType = settings.encryptionType;
            encryptionPassword = settings.encryptionPassword;
            this.path = settings.path;
        }
        if (path != null) this.path = path;
    }

    internal string FullPath
    {
        get { return Path.Combine(Application.persistentDataPath, string.IsNullOrEmpty(path) ? "SaveFile.es3" : path); }
    }
}

public static class ES3
{
    /// <summary>
    /// Easy Save 3 itself also offers other storage locations, such as PlayerPrefs and Cache, and
    /// AES encryption; this stub defines only File and None, so settings here can name no other
    /// choice.
    /// </summary>
    public enum Location { File }
    public enum EncryptionType { None }

    private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

    public static void Save<T>(string key, T value, string filePath) { Save(key, value, new ES3Settings(filePath)); }
    public static void Save<T>(string key, T value, ES3Settings settings)
    {
        settings = settings ?? new ES3Settings();
        JsonObject file = File.Exists(settings.FullPath) ? Read(settings) : new JsonObject();
        Type type = value == null ? typeof(T) : value.GetType();
        file[key] = new JsonObject
        {
            ["__type"] = type.AssemblyQualifiedName,
            ["value"] = JsonSerializer.SerializeToNode(value, type, Options)
        };
        File.WriteAllText(settings.FullPath, file.ToJsonString());
    }

    public static T Load<T>(string key, string filePath) { return Load<T>(key, new ES3Settings(filePath)); }
    public static T Load<T>(string key, ES3Settings settings)
    {
        settings = settings ?? new ES3Settings();
        if (!File.Exists(settings.FullPath)) throw new FileNotFoundException("File \"" + settings.FullPath + "\" could not be found.");
        if (!(Read(settings)[key] is JsonObject entry)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + settings.FullPath + "\".");
        Type type = typeof(T);
        if (type == typeof(object)) type = Type.GetType((string)entry["__type"], true);
        try { return (T)entry["value"].Deserialize(type, Options); }
        catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is NullReferenceException)
        {
            throw new FormatException("Key \"" + key + "\" could not be loaded as " + type.Name + ": " + e.Message);
        }
    }

    public static bool KeyExists(string key, string filePath) { return KeyExists(key, new ES3Settings(filePath)); }
    public static bool KeyExists(string key, ES3Settings settings)
    {
        settings = settings ?? new ES3Settings();
        return File.Exists(settings.FullPath) && Read(settings).ContainsKey(key);
    }

    public static string[] GetKeys(string filePath)
    {
        var settings = new ES3Settings(filePath);
        if (!File.Exists(settings.FullPath)) throw new FileNotFoundException("File \"" + settings.FullPath + "\" could not be found.");
        var keys = new List<string>();
        foreach (KeyValuePair<string, JsonNode> pair in Read(settings)) keys.Add(pair.Key);
        return keys.ToArray();
    }

    public static bool FileExists(string filePath) { return File.Exists(new ES3Settings(filePath).FullPath); }
    public static void DeleteFile(string filePath) { File.Delete(new ES3Settings(filePath).FullPath); }
    public static string LoadRawString(string filePath) { return File.ReadAllText(new ES3Settings(filePath).FullPath); }

    private static JsonObject Read(ES3Settings settings)
    {
        string text = File.ReadAllText(settings.FullPath);
        try
        {
            if (JsonNode.Parse(text) is JsonObject file) return file;
        }
        catch (JsonException) { }
        throw new FormatException("The file \"" + settings.FullPath + "\" is not a valid save file.");
    }
}
