using System.Collections.Generic;
using UnityEngine;

public class CollectibleLibrary : MonoBehaviour
{
    public List<CollectibleCategory> Category; // one per RoomObject, same order
}

[System.Serializable]
public class CollectibleCategory
{
    public string categoryName;
    public List<Collectible> ObjectsList;
}

[System.Serializable]
public class Collectible
{
    public string objectID; // saved in PlayerManager.ownedObjectID once bought
    public string objectName;
    public Sprite objectSprite;
    public int objectPrice;
}
