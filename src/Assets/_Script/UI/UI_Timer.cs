/*
 * Collects settings for the timer modes, restores them from PlayerManager on start, and hands a
 * started timer to UI_CountdownTimer. The Open…SettingPanel methods switch the visible settings
 * panel and set the isPomodoro and isStopwatch flags, which BeginTimer reads to pick the mode.
 * Text fields are clamped on end of edit and by the step buttons. BeginTimer converts them to
 * seconds, saves them back to PlayerManager and calls the matching start method, and
 * UI_CountdownTimer re-enables buttonOpenPanel when it closes.
 */
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class UI_Timer : MonoBehaviour
{
    public TMP_Text timerText;
    /// <summary>
    /// Set in seconds by BeginTimer; the running timer itself uses UI_CountdownTimer's own values.
    /// </summary>
    public int timeRemaining;
    public int duration = 60;
    public bool isPomodoro;
    public int pomodoroTarget;
    public int pomodoroWorkTime;
    public int pomodoroRestTime;

    public GameObject PanelChooseTime;
    public GameObject buttonOpenPanel;
    public GameObject PanelTimer;
    public GameObject PanelTimerSettings;
    public GameObject PanelPomodoroSettings;
    public Button buttonTimerSetting;
    public Button buttonPomodoroSetting;
    public Sprite spriteButtonNormal;
    public Sprite spriteButtonSelected;

    [Header("----Timer Settings------")]
    public TMP_InputField hoursInput, minutesInput, secondsInput;
    public UI_CountdownTimer countdownTimer;
    public Toggle isCountingUpToggle;

    [Header("----Pomodoro Settings------")]
    public TMP_InputField inputTimeSession;
    public TMP_InputField inputTimeBreak;
    public TMP_InputField inputSessionNb;

    [Header("----Timer Panel------")]
    public TextMeshProUGUI textPomodoro;

    [Header("----Stopwatch Panel------")]
    public GameObject PanelStopwatchSettings;
    public Button buttonStopwatchSetting;
    /// <summary>
    /// Private, so within this class stopwatch mode is chosen through OpenStopwatchSettingPanel.
    /// </summary>
    private bool isStopwatch;

    void Start()
    {
        duration = 60 * 15;
        // Load the saved duration from PlayerManager
        inputTimeSession.text = PlayerManager.Instance.GetPomodoroDuration().ToString();
        inputTimeBreak.text = PlayerManager.Instance.GetPomodoroBreak().ToString();
        inputSessionNb.text = PlayerManager.Instance.GetPomodoroCount().ToString();
        minutesInput.text = PlayerManager.Instance.GetTimerDuration().ToString("00");
        hoursInput.text = PlayerManager.Instance.GetTimerDurationHours().ToString("00");
        secondsInput.text = PlayerManager.Instance.GetTimerDurationSeconds().ToString("00");
        // Pomodoro fields are shown unpadded and the hour, minute and second fields zero-padded to
        // two digits, the same formats the step buttons write.
        isCountingUpToggle.isOn = PlayerManager.Instance.GetIsTimerCountingUp();

        // Hide the TimerPanel at start
        PanelChooseTime.SetActive(false);
        // Both stay hidden until OpenTimeChoosePanel or BeginTimer shows one.
        PanelTimer.SetActive(false);

        // Setup input validation
        hoursInput.onEndEdit.AddListener(OnHoursInputEndEdit);
        minutesInput.onEndEdit.AddListener(OnMinutesInputEndEdit);
        secondsInput.onEndEdit.AddListener(OnSecondsInputEndEdit);

        inputTimeSession.onEndEdit.AddListener(OnInputFieldCompletePomodoro);
        inputTimeBreak.onEndEdit.AddListener(OnInputFieldCompletePomodoroBreak);
        inputSessionNb.onEndEdit.AddListener(OnInputFieldCompletePomodoroCount);

        // Also clears the mode flags, so the panel starts in normal timer mode.
        OpenTimerSettingPanel(); // Start by opening the normal timer settings

    }

    /// <summary>
    /// Reads minutesInput.text rather than its argument; unparsable text gives 0, which is raised
    /// to 1, and values above 90 are capped.
    /// </summary>
    public void OnInputFieldComplete(string inputText)
    {
        int.TryParse(minutesInput.text, out int number);

        if (number < 1)
        {
            number = 1;
            
        }
        else if (number > 90)
        {
            number = 90;
            
        }

        minutesInput.text = number.ToString();

    }

    /// <summary>
    /// Session length in minutes, kept within 1..60; for example, blank or 0 becomes 1 and 75
    /// becomes 60.
    /// </summary>
    public void OnInputFieldCompletePomodoro(string inputText)
    {
        int.TryParse(inputTimeSession.text, out int number);

        if (number < 1)
        {
            number = 1;
           
        }
        else if (number > 60)
        {
            number = 60;
           
        }

        inputTimeSession.text = number.ToString();
        
    }

    public void OnInputFieldCompletePomodoroBreak(string inputText)
    {
        int.TryParse(inputTimeBreak.text, out int number);

        if (number < 1)
        {
            number = 1;
            
        }
        else if (number > 60)
        {
            number = 60;
            
        }

        inputTimeBreak.text = number.ToString();
        
    }

    /// <summary>
    /// Capped at 4 because UI_CountdownTimer has four indicator slots.
    /// </summary>
    public void OnInputFieldCompletePomodoroCount(string inputText)
    {
        int.TryParse(inputSessionNb.text, out int number);

        if (number < 1)
        {
            number = 1;
            
        }
        else if (number > 4)
        {
            number = 4;
           
        }

        inputSessionNb.text = number.ToString();
        
    }

    public void BeginTimer()
    {

        AudioManager.Instance.PlayUISound("startTimer");

        PanelChooseTime.SetActive(false);
        // The running panel is shown before the input is read; the zero-total path below switches
        // back.
        PanelTimer.SetActive(true);

        if (isPomodoro)
        {
            // int.Parse throws on text that is not a whole number, so these reads depend on the
            // end-edit handlers and step buttons having normalized the fields.
            pomodoroWorkTime = int.Parse(inputTimeSession.text);
            pomodoroRestTime = int.Parse(inputTimeBreak.text);
            pomodoroTarget = int.Parse(inputSessionNb.text);

            
            PlayerManager.Instance.SetPomodoroDuration(pomodoroWorkTime);
            PlayerManager.Instance.SetPomodoroBreak(pomodoroRestTime);
            PlayerManager.Instance.SetPomodoroCount(pomodoroTarget);

            // Settings are in minutes, so 25 becomes 1500 s; the break is converted the same way.
            timeRemaining = 60 * pomodoroWorkTime;

            // Start Pomodoro Timer
            float sessionTimeInSeconds = timeRemaining;
            float breakTimeInSeconds = 60 * pomodoroRestTime;

            countdownTimer.StartPomodoroTimer(sessionTimeInSeconds, breakTimeInSeconds, pomodoroTarget);
        }
        else if (isStopwatch)
        {
            countdownTimer.StartStopwatch();
        }
        else
        {
            timeRemaining = duration;


            int hrs = int.Parse(hoursInput.text);
            int mins = int.Parse(minutesInput.text);
            int secs = int.Parse(secondsInput.text);

            // Combine them into total seconds
            float totalSeconds = hrs * 3600f + mins * 60f + secs;

            // Example: 01:30:15 gives 3600 + 1800 + 15 = 5415 s. Settings are saved before the
            // zero check, so an all-zero entry is still stored.
            PlayerManager.Instance.SetTimerDuration(hrs, mins, secs);
            PlayerManager.Instance.SetIsTimerCountingUp(isCountingUpToggle.isOn);

            // With the toggle on, the total becomes the count-up limit rather than the starting
            // value.
            if (totalSeconds > 0)
            {
                // Countdown mode using total seconds:
                countdownTimer.StartTimerCountdown(totalSeconds, isCountingUpToggle.isOn);
            }
            else
            {
                PanelChooseTime.SetActive(true);
                PanelTimer.SetActive(false);
            }

           
        }

    }

    public void OpenTimeChoosePanel()
    {
        PanelChooseTime.SetActive(true);
    }

    /// <summary>
    /// Re-shows buttonOpenPanel, the same button that UI_CountdownTimer's ToggleClose restores.
    /// </summary>
    public void CloseTimerSettingPanel()
    {
        PanelChooseTime.SetActive(false);
        buttonOpenPanel.SetActive(true);
    }

    /// <summary>
    /// Whichever of the three Open methods ran last decides which branch BeginTimer takes.
    /// </summary>
    public void OpenTimerSettingPanel()
    {

        PanelTimerSettings.SetActive(true);

        PanelPomodoroSettings.SetActive(false);

        PanelStopwatchSettings.SetActive(false);

        buttonTimerSetting.image.sprite = spriteButtonSelected;
        buttonPomodoroSetting.image.sprite = spriteButtonNormal;
        buttonStopwatchSetting.image.sprite = spriteButtonNormal;

        isPomodoro = false;
        isStopwatch = false;
    }

    public void OpenPomodoroSettingPanel()
    {
        PanelTimerSettings.SetActive(false);

        PanelPomodoroSettings.SetActive(true);

        PanelStopwatchSettings.SetActive(false);

        buttonTimerSetting.image.sprite = spriteButtonNormal;
        buttonPomodoroSetting.image.sprite = spriteButtonSelected;
        buttonStopwatchSetting.image.sprite = spriteButtonNormal;

        isPomodoro = true;
        isStopwatch = false;
    }

    public void OpenStopwatchSettingPanel()
    {
        PanelTimerSettings.SetActive(false);

        PanelPomodoroSettings.SetActive(false);

        PanelStopwatchSettings.SetActive(true);

        buttonTimerSetting.image.sprite = spriteButtonNormal;
        buttonPomodoroSetting.image.sprite = spriteButtonNormal;
        buttonStopwatchSetting.image.sprite = spriteButtonSelected;

        isPomodoro = false;
        isStopwatch = true;
    }

    /// <summary>
    /// i picks the field: 0 minutes, 1 Pomodoro session, 2 break, 3 session count, 4 hours, 5
    /// seconds; any other value only plays the sound. The caps are 59, 60, 60, 4, 99 and 59.
    /// </summary>
    public void IncreaseTimerValue(int i)
    {
        AudioManager.Instance.PlayUISound("tick");

        if (i == 0)
        {
            
            int number = int.Parse(minutesInput.text);
            number++;

            if (number >59)
            {
                number = 59;     
            }
            minutesInput.text = number.ToString("00");
        }else if (i == 1)
        {
            int number = int.Parse(inputTimeSession.text);
            number++;
            if (number > 60)
            {
                number = 60;
            }
            inputTimeSession.text = number.ToString();
        }else if (i == 2)
        {
            int number = int.Parse(inputTimeBreak.text);
            number++;
            if (number > 60)
            {
                number = 60;
            }
            inputTimeBreak.text = number.ToString();
        }else if (i == 3)
        {
            int number = int.Parse(inputSessionNb.text);
            number++;
            if (number > 4)
            {
                number = 4;
            }
            inputSessionNb.text = number.ToString();
        }
        else if (i == 4)
        {
            int number = int.Parse(hoursInput.text);
            number++;
            if (number > 99)
            {
                number = 99;
            }
            hoursInput.text = number.ToString("00");
        }
        else if (i == 5)
        {
            int number = int.Parse(secondsInput.text);
            number++;
            if (number > 59)
            {
                number = 59;
            }
            secondsInput.text = number.ToString("00");
        }
    }

    /// <summary>
    /// Same index mapping as IncreaseTimerValue; hours, minutes and seconds floor at 0, while the
    /// Pomodoro fields floor at 1, so these buttons never set a zero session, break or count.
    /// </summary>
    public void DecreaseTimerValue(int i)
    {
        AudioManager.Instance.PlayUISound("tick");

        if (i == 0)
        { 
            int number = int.Parse(minutesInput.text);
            number--;
            if (number <0)
            {
                number = 0;               
            }
            minutesInput.text = number.ToString("00");
        }else if (i == 1)
        {
            int number = int.Parse(inputTimeSession.text);
            number--;
            if (number < 1)
            {
                number = 1;
            }
            inputTimeSession.text = number.ToString();
        }else if (i == 2)
        {
            int number = int.Parse(inputTimeBreak.text);
            number--;
            if (number < 1)
            {
                number = 1;
            }
            inputTimeBreak.text = number.ToString();
        }else if (i == 3)
        {
            int number = int.Parse(inputSessionNb.text);
            number--;
            if (number < 1)
            {
                number = 1;
            }
            inputSessionNb.text = number.ToString();
        }
        else if (i == 4)
        {
            int number = int.Parse(hoursInput.text);
            number--;
            if (number < 0)
            {
                number = 0;
            }
            hoursInput.text = number.ToString("00");
        }
        else if (i == 5)
        {
            int number = int.Parse(secondsInput.text);
            number--;
            if (number < 0)
            {
                number = 0;
            }
            secondsInput.text = number.ToString("00");
        }
    }


    /// <summary>
    /// Hours accept 0..99 and are written back zero-padded, so "7" becomes "07" and "150" becomes
    /// "99".
    /// </summary>
    public void OnHoursInputEndEdit(string value)
    {
        int finalValue = ParseSafe(value, 99);
        hoursInput.text = finalValue.ToString("00");
        Debug.Log($"[OnHoursInputEndEdit] Parsed: {finalValue}");
    }

    /// <summary>
    /// Minutes and seconds are limited to 59 here, so longer spans have to be entered through the
    /// hours field.
    /// </summary>
    public void OnMinutesInputEndEdit(string value)
    {
        int finalValue = ParseSafe(value, 59);
        minutesInput.text = finalValue.ToString("00");
        Debug.Log($"[OnMinutesInputEndEdit] Parsed: {finalValue}");
    }

    public void OnSecondsInputEndEdit(string value)
    {
        int finalValue = ParseSafe(value, 59);
        secondsInput.text = finalValue.ToString("00");
        Debug.Log($"[OnSecondsInputEndEdit] Parsed: {finalValue}");
    }

    /// <summary>
    /// Returns 0 for text that is not an integer and otherwise clamps to 0..maxValue; for example,
    /// "-3" gives 0 and "75" with a max of 59 gives 59.
    /// </summary>
    private int ParseSafe(string input, int maxValue)
    {
        if (int.TryParse(input, out int value))
        {
            return Mathf.Clamp(value, 0, maxValue);
        }
        return 0;
    }

}
