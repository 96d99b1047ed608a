/*
 * Shows the sprite for the player's current outfit on this object's SpriteRenderer at start, then
 * swaps it whenever the player manager raises its outfit-change event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IthyaOutfit : MonoBehaviour
{
    public Sprite[] Outfits;

    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = Outfits[PlayerManager.Instance.GetCurrentOutfit()];
        PlayerManager.Instance.onOutfitChange.AddListener(ChangeOutfit);
    }

    private void ChangeOutfit()
    {
        int outfitID = PlayerManager.Instance.GetCurrentOutfit();
        // Outfit IDs at or past the array length keep the current sprite.
        if (outfitID < Outfits.Length)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = Outfits[outfitID];
        }
    }
}
