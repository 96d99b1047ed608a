/*
 * A component holding the list of elementals, each with a name, long description and sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElementalData : MonoBehaviour
{
    public List<Elemental> Elementals;
}

[System.Serializable]
public class Elemental
{
    public string elementalName;
    [TextArea(5, 20)] public string elementalDescription;
    public Sprite elementalSprite;
}
