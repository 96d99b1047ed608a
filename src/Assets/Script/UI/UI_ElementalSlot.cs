/*
 * Displays one elemental as either hidden or discovered. SetDataNameSprite stores the name and
 * both sprites and shows the secret sprite. Start then shows "???" at 20% opacity, unless
 * ElementalDiscovered already ran, which shows the real name and sprite at full opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class UI_ElementalSlot : MonoBehaviour
{
    public string ElementalName;
    public Sprite ElementalSprite;
    public Sprite ElementalSpriteSecret;
    public Image imageDisplay;
    public TextMeshProUGUI textName;
    public Button button;
    /// <summary>
    /// Set only by ElementalDiscovered, and read once in Start to pick the first look.
    /// </summary>
    private bool isDiscovered;


    private void Start() {
        if (isDiscovered) {
            ElementalDiscovered();
        } else {
            textName.text = "???";
            SetImageOpacity(0.2f);
        }
    }
    public void SetDataNameSprite(string _name, Sprite _sprite, Sprite _spriteSecret) {
        ElementalName = _name;
        ElementalSprite = _sprite;
        ElementalSpriteSecret = _spriteSecret;
        imageDisplay.sprite = ElementalSpriteSecret;
    }

    public void ElementalDiscovered() {
        textName.text = ElementalName;
        imageDisplay.sprite = ElementalSprite;
        isDiscovered = true;
        SetImageOpacity(1f);
    }

    private void SetImageOpacity(float opacity) {
        if (imageDisplay != null) {
            Color currentColor = imageDisplay.color;
            // Clamp01 keeps alpha in 0 to 1; for example, 1.5 becomes 1.
            currentColor.a = Mathf.Clamp01(opacity);
            imageDisplay.color = currentColor;
        }
    }

}
