/*
 * Keeps a component-held list of serializable outfit entries, each with a name, UI sprite and
 * price.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class Outfit
{
    public string outfitName;
    public Sprite spriteOutfitUI;
    public int outfitPrice;
}

public class OutfitData : MonoBehaviour
{
    public List<Outfit> Outfits;
}
