/*
 * Shows a winter sprite while the weather is snow and the normal sprite for any other weather, and
 * updates on each weather change event.
 */
using UnityEngine;

public class IthyaChangeSpriteWeather : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite ithyaSpriteWinter;
    public Sprite ithyaSpriteNormal;

    private void Start()
    {
        WeatherManager.Instance.onChangeWeather.AddListener(ChangeSprite);
        // Applied once now so the sprite matches the weather before any change fires.
        ChangeSprite();
    }

    private void ChangeSprite()
    {
        if(WeatherManager.Instance.GetCurrentWeather() == Weather.snow)
        {
            spriteRenderer.sprite = ithyaSpriteWinter;
        } else
        {
            spriteRenderer.sprite = ithyaSpriteNormal;
        }
    }
}
