/*
 * Lets the player pick an alarm sound from a row of buttons and set its volume. The chosen index
 * is stored through PlayerManager and shown by swapping button sprites. The slider value is stored
 * as a linear volume and sent to the mixer's volumeAlarm parameter in decibels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class UI_SelectAlarmSound : MonoBehaviour
{
    public int selectedValue = 1;
    public Button[] buttons;
    public Sprite spriteSelected;
    public Sprite spriteUnselected;
    private bool gameJustLaunched = false;

    public Slider volumeAlarmSlider;
    public AudioMixer audioMixer;

    private void Start()
    {
        // Stops the initial selection below from playing the alarm at startup. That first call
        // clears the flag, so later clicks play a preview.
        gameJustLaunched = true;
        for (int i = 0; i < buttons.Length; i++)
        {
            int index = i;
            buttons[i].onClick.AddListener(() => SelectButton(index));
        }

        selectedValue = PlayerManager.Instance.GetAlarmSoundID();
        SelectButton(selectedValue);
        LoadAlarmVolume();
    }

    public void SelectButton(int value)
    {
        selectedValue = value;
        PlayerManager.Instance.SetAlarmSoundID(selectedValue);
        if (!gameJustLaunched) PlayerManager.Instance.PlayAlarmSound();
        else gameJustLaunched = false;
        for (int i = 0; i < buttons.Length; i++)
        {
            bool isSelected = (i == selectedValue);
            UpdateButtonVisual(buttons[i], isSelected);
        }
    }

    private void UpdateButtonVisual(Button button, bool isSelected)
    {
        if (isSelected)
        {
            button.image.sprite = spriteSelected;
        }
        else
        {
            button.image.sprite = spriteUnselected;
        }
    }
    public void SetVolumeAlarm(float volume)
    {
        audioMixer.SetFloat("volumeAlarm", LinearToDecibel(volume));
        PlayerManager.Instance.SetAlarmVolume(volume);
    }

    /// <summary>
    /// Maps 0 to 1 onto decibels: 1 gives 0 dB and 0.5 gives about -6 dB. A volume of 0 is clamped
    /// to 0.0001, giving -80 dB rather than negative infinity.
    /// </summary>
    float LinearToDecibel(float volume)
    {
        return Mathf.Log10(Mathf.Clamp(volume, 0.0001f, 1f)) * 20f;
    }

    private void LoadAlarmVolume()
    {
        float volume = PlayerManager.Instance.GetAlarmVolume();
        audioMixer.SetFloat("volumeAlarm", LinearToDecibel(volume));
        volumeAlarmSlider.value = volume;
    }
}
