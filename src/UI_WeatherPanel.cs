/*
 * Weather picker: in Start it takes the Button on each UI_Weather entry and wires its click to
 * OnButtonClick with that entry's index. Choosing an unselected entry clears every entry's
 * selection, asks WeatherManager to apply the entry's weather and hides this object. Enabling and
 * disabling slide it relative to a parent transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeatherPanel : MonoBehaviour
{
    public UI_Weather[] UI_Weathers;

    public Button[] ButtonWeather;

    public Image selectedWeatherIcon;

    private float y_initial;

    public float y_offset;
    public LeanTweenType leanTweenType;

    public RectTransform ParentButtonTransform;

    public float transitionDuration = 0.1f;

    private RectTransform rectTransform;

    void Awake()
    {
        y_initial = transform.position.y;
    }

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();

        ButtonWeather = new Button[UI_Weathers.Length];

        for (int i = 0; i < UI_Weathers.Length; i++)
        {
            // A per-iteration copy, so each listener captures its own index instead of the loop
            // variable's final value.
            int buttonIndex = i;

            ButtonWeather[i] = UI_Weathers[i].GetComponent<Button>();
            if (ButtonWeather[i] == null)
            {
                Debug.Log("no button");
            }

            ButtonWeather[i].onClick.AddListener(() =>
                OnButtonClick(new ButtonClickParameters(buttonIndex, UI_Weathers[buttonIndex].GetWeatherType())));


        }
    }

    private void OnEnable()
    {
        // The target y is the parent's y plus a share of screen height; for example, a 1080 px
        // screen with y_offset 0.1 gives 108 px above the parent.
        LeanTween.moveY(gameObject, ParentButtonTransform.position.y + Screen.height * y_offset, transitionDuration).setEase(leanTweenType);
    }

    private void OnDisable()
    {
        LeanTween.moveY(gameObject, ParentButtonTransform.position.y - Screen.height * y_offset, 0.1f);
    }

    public void ChangeWeather()
    {
        OnButtonClick(new ButtonClickParameters(2, Weather.rain));
    }

    public void OnButtonClick(ButtonClickParameters parameters)
    {

        int buttonIndex = parameters.ButtonIndex;

        if (!UI_Weathers[buttonIndex].IsSelected())
        {
            for (int j = 0; j < UI_Weathers.Length; j++)
            {
                UI_Weathers[j].SetIfSelected(false);
            }

            WeatherManager.Instance.SetWeather(UI_Weathers[buttonIndex].GetWeatherType());
            gameObject.SetActive(false);
        }


    }

}
