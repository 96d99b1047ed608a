/*
 * A weather button that remembers its weather type and swaps between a normal and a selected icon.
 * On enable it compares its type with WeatherManager's current weather to pick the icon.
 * SetIfSelected changes both the selected flag and the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Weather : MonoBehaviour
{
    [SerializeField]
    private Weather weatherType;

    [SerializeField]
    private Sprite buttonIcon;
    [SerializeField]
    private Sprite buttonIconSelected;

    private Button button;
    private bool selected = false;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Awake()
    {
        // The Button is cached in Awake, so OnEnable, which can run right after, already has it.
        button = GetComponent<Button>();
        button.image.sprite = buttonIcon;
    }

    void OnEnable()
    {
        if (WeatherManager.Instance.GetCurrentWeather() == weatherType)
        {
            button.image.sprite = buttonIconSelected;
        }
        else 
        { 
            button.image.sprite = buttonIcon; 
        }
    }
    public Weather GetWeatherType() { return weatherType; }

    public Button GetButton() { return button; }

    public bool IsSelected() { return selected; }

    public Sprite GetWeatherImage() { return buttonIcon; }

    public void SetIfSelected(bool _selected)
    {
        selected = _selected;
        if (selected)
        {
            button.image.sprite = buttonIconSelected;
        }
        else
        {
            button.image.sprite = buttonIcon;
        }
    }
}
