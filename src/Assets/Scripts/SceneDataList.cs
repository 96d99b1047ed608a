using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enum representing different types of scene categories.
/// </summary>
public enum SceneCategory
{
    /// <summary>
    /// Represents a default scenery.
    /// </summary>
    Default,

    /// <summary>
    /// Represents the night.
    /// </summary>
    Night,

    /// <summary>
    /// Represents the rain.
    /// </summary>
    Rain,

    /// <summary>
    /// Represents the snow.
    /// </summary>
    Snow,

    /// <summary>
    /// Represents the sun.
    /// </summary>
    Sun,

    /// <summary>
    /// Represents the sunset.
    /// </summary>
    Sunset,

    /// <summary>
    /// Represents projects
    /// </summary>
    Project,

    /// <summary>
    /// Scene selection categories
    /// </summary>
    adventure,
    study,
    relax

}


// Scene data class to store information about each scene
/// <summary>
/// Represents information about a scene.
/// </summary>
[System.Serializable]
public class SceneData
{
    /// <summary>
    /// The unique identifier of the scene.
    /// </summary>
    public int sceneID;
    /// <summary>
    /// The unique identifier of the scene used for scene building.
    /// </summary>
    public string sceneNameID;

    /// <summary>
    /// The name of the scene.
    /// </summary>
    public string sceneName;

    /// <summary>
    /// The category of the scene (e.g., Default, Night, Rain, Snow, Sun, Sunset).
    /// </summary>
    public SceneCategory sceneCategory;

    /// <summary>
    /// The visual representation of the scene.
    /// </summary>
    public Sprite sceneSprite;

    /// <summary>
    /// Description of the scene.
    /// </summary>
    public string sceneDescription;

    /// <summary>
    /// The level required to unlock the scene.
    /// </summary>
    public int unlockLevel;
}

public class SceneDataList : MonoBehaviour
{
    public List<SceneData> Scenes;
}
