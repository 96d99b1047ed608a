/*
 * Holds the Inspector-edited list of lore entries that the lore panel turns into buttons by
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoreData : MonoBehaviour
{
    public List<Lore> Lores;
}

[System.Serializable]
public class Lore
{
    public string title;
    [TextArea(5, 20)] public string contentText;
    public Sprite icon;
    public Sprite mainImage;
    public int sceneUnlock_id;
}
