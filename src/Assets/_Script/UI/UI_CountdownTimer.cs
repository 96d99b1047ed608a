/*
 * Runs one focus timer at a time in one of four modes: countdown, count-up, stopwatch or Pomodoro.
 * The mode is chosen by whichever Start method UI_Timer calls, and each of those methods resets
 * the mode flags, computes the XP reward and unpauses. Update advances the active mode every
 * frame, refreshes the text and fill bar, and calls OnCountdownEnd when a countdown or a limited
 * count-up reaches its bound. OnCountdownEnd either alternates Pomodoro work and break phases or
 * awards XP, unlocks the achievement, shows the end popup and closes the panel. Focused time
 * builds up only while isTimerRunning is true and is saved on close.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_CountdownTimer : MonoBehaviour
{
    public string ACHIEVEMENT_NAME;
    public GameObject popUpTimerComplete;
    public UI_Timer mainTimer;
    public TMP_Text countdownText;
    public TMP_Text textSession;
    public Button pauseButton;
    public Button closeButton;
    public Sprite spriteButtonPlay;
    public Sprite spriteButtonPause;
    /// <summary>
    /// Overwritten by the Start methods with the length in seconds; Pomodoro work phases and plain
    /// countdowns both divide by it for the fill bar.
    /// </summary>
    public float countdownTime = 60f; // 1 minute countdown
    public bool isPaused = true;

    /// <summary>
    /// Computed once per start by RewardXPValue and paid out only when the whole timer finishes,
    /// not per Pomodoro phase.
    /// </summary>
    private int rewardXP;

    private float currentTime;

    [Header("----Pomodoro------")]
    public Image[] imagesPomodoro;
    public Sprite spritePomodoroComplete;
    public Sprite spritePomodoroEmpty;

    private float sessionTime;
    private float breakTime;
    /// <summary>
    /// currentPomodoro counts finished work sessions, not breaks, and the run ends when it reaches
    /// this value, so no break follows the last session.
    /// </summary>
    private int pomodoroCount;
    private int currentPomodoro;
    private bool isPomodoro;
    /// <summary>
    /// True while a Pomodoro break counts down; it selects breakTime for the fill bar and keeps
    /// focus time from accumulating.
    /// </summary>
    private bool isPomodoroRest;

    private bool isCountUp;
    /// <summary>
    /// Zero means the count-up has no end and never reaches OnCountdownEnd.
    /// </summary>
    private float countUpLimit;

    private bool isStopwatch;
    private float stopwatchTime;
    /// <summary>
    /// Whole minutes already paid for in stopwatch mode, so each minute yields XP once.
    /// </summary>
    private int lastMinuteGiven;

    /// <summary>
    /// Flat bonus added to rewardXP that shrinks with each start: 100 for the first, 50 for the
    /// second and 10 from then on (see RewardXPValue).
    /// </summary>
    private int timerBonus = 100;


    public Image timerFillBar;

    private bool isTimerRunning;

    /// <summary>
    /// Seconds counted while isTimerRunning is set; saved through PlayerManager and zeroed in
    /// ToggleClose.
    /// </summary>
    private float focusedTimeToday;
    private float focusTimer;
    public TMP_Text showFocusedTime;

    void Start()
    {
        currentTime = countdownTime;
        UpdateCountdownText();

        pauseButton.onClick.AddListener(TogglePause);
        closeButton.onClick.AddListener(ToggleClose);
    }

    void Update()
    {
        if(isTimerRunning)
        {
            float elapsed = Time.deltaTime;
            focusTimer += elapsed;

            focusedTimeToday += elapsed;
            // Shown as the raw float seconds, without time formatting.
            showFocusedTime.text = "Focused time: " + focusedTimeToday.ToString();
        }

        if (!isPaused)
        {
            if (isStopwatch)
            {
                // The stopwatch has no end condition and runs until the panel is closed; the early
                // return below keeps the count-up and countdown branches from also running this
                // frame.
                stopwatchTime += Time.deltaTime;
                UpdateFillBar();

                // 计算时分秒
                int totalSeconds = Mathf.FloorToInt(stopwatchTime);
                int hours = totalSeconds / 3600;
                int minutes = (totalSeconds % 3600) / 60;
                int seconds = totalSeconds % 60;
                countdownText.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);

                // Example: at stopwatchTime 120.4 s currentMinutes is 2, above lastMinuteGiven 1,
                // so 2 XP is paid once and lastMinuteGiven becomes 2.
                int currentMinutes = Mathf.FloorToInt(stopwatchTime / 60f);
                if (currentMinutes > lastMinuteGiven)
                {
                    lastMinuteGiven = currentMinutes;
                    PlayerManager.Instance.ReceiveXP(2);  // 每分钟加2 XP
                }

                return;
            }

            if (isCountUp)
            {
                currentTime += Time.deltaTime;
                UpdateFillBar();

                // Clamping to the limit before OnCountdownEnd makes the text show exactly the
                // target time rather than a fraction past it.
                if (countUpLimit > 0 && currentTime >= countUpLimit)
                {
                    currentTime = countUpLimit;
                    OnCountdownEnd();
                }
                UpdateCountdownText();
            }
            else
            {
                // Plain countdown; once currentTime reaches 0 neither this branch nor the Pomodoro
                // one runs again until a Start method reloads currentTime.
                if (currentTime > 0 && !isPomodoro)
                {
                    currentTime -= Time.deltaTime;
                    UpdateFillBar();

                    if (currentTime <= 0)
                    {
                        currentTime = 0;
                        OnCountdownEnd();
                    }
                    UpdateCountdownText();

                }
                else if (currentTime > 0)
                {
                    currentTime -= Time.deltaTime;
                    UpdateCountdownText();
                    UpdateFillBar();

                    if(currentTime <= 0)
                    {
                        currentTime = 0;

                        // Only work phases count; the increment comes before OnCountdownEnd so its
                        // completion check sees the session that just ended.
                        if(!isPomodoroRest)
                        {
                            currentPomodoro ++;
                        }                       

                        OnCountdownEnd();
                    }

                }
            }
        }
    }

    /// <summary>
    /// With _isCountingUp set, _time becomes the count-up limit instead of the starting value.
    /// </summary>
    public void StartTimerCountdown(float _time, bool _isCountingUp)
    {

        if (_isCountingUp)
        {
            // If the toggle indicates counting up, force it to use StartCountUpTimer.
            StartCountUpTimer(_time);
            return; // Exit early to prevent double initialization.
        }

        isCountUp = false; // Countdown mode.
        countUpLimit = 0f; // We don't need a count-up limit for countdown.

        textSession.text = LocalizationManager.GetTranslation("UI.TIMER.SESSION");

        // Set initial values for the timer.
        currentTime = _time;        // Start time set to the countdown value.
        countdownTime = _time;        // Also store it as countdownTime for UI resets.

        // Disable Pomodoro-specific settings.
        isPomodoro = false;
        isStopwatch = false;
        // Zero hides all four Pomodoro indicator images.
        SetNumberOfPomodoroImage(0);

        // Must follow the assignment of currentTime, because RewardXPValue derives the
        // non-Pomodoro reward from it.
        RewardXPValue();

        pauseButton.image.sprite = spriteButtonPause;

        isPaused = false; // Ensure the timer starts running.
        isTimerRunning = true;
    }

    /// <summary>
    /// Stopwatch XP is paid per minute in Update rather than through rewardXP, but RewardXPValue
    /// still runs here and uses up one step of timerBonus.
    /// </summary>
    public void StartStopwatch()
    {
        isStopwatch = true;
        stopwatchTime = 0f;
        lastMinuteGiven = 0; // 重置分钟计数
        countdownText.text = "00:00:00";

        isCountUp = false;
        textSession.text = LocalizationManager.GetTranslation("UI.TIMER.SESSION");

        currentPomodoro = 0;
        isPomodoro = false;
        isPomodoroRest = false;
        SetNumberOfPomodoroImage(0);
        RewardXPValue();
        pauseButton.image.sprite = spriteButtonPause;
        isPaused = false;
        isTimerRunning = true;
    }

    /// <summary>
    /// _time and _breakTime are in seconds; sessionTime keeps the work length so the end of a break
    /// can restore it.
    /// </summary>
    public void StartPomodoroTimer(float _time, float _breakTime, int _pomodoroCount)
    {
        isCountUp = false; // Countdown mode.
        textSession.text = LocalizationManager.GetTranslation("UI.TIMER.SESSION");

        currentTime = _time;        // Start time set to the countdown value.
        countdownTime = _time;      // Also store it as countdownTime for UI resets.
        sessionTime = _time;
        breakTime = _breakTime;
        pomodoroCount = _pomodoroCount;

        currentPomodoro = 0;
        isPomodoro = true;
        isPomodoroRest = false;
        isStopwatch = false;

        // Shows one indicator per requested session and marks them all empty, since
        // currentPomodoro is 0.
        SetNumberOfPomodoroImage(pomodoroCount);
        SetImagePomodoro(currentPomodoro, pomodoroCount);
        // isPomodoro, sessionTime and pomodoroCount must already be set, because RewardXPValue
        // reads them.
        RewardXPValue();

        pauseButton.image.sprite = spriteButtonPause;

        isPaused = false; // Ensure the timer starts running.

        isTimerRunning = true;

    }

    /// <summary>
    /// currentTime starts at 0, so RewardXPValue falls through to the countUpLimit branch; with the
    /// default limit of 0 the reward is 1 XP.
    /// </summary>
    public void StartCountUpTimer(float _limit = 0f)
    {
        currentTime = 0f;

        isCountUp = true;
        countUpLimit = _limit;
        isPomodoro = false;
        textSession.text = LocalizationManager.GetTranslation("UI.TIMER.SESSION");
        isStopwatch = false;

        SetNumberOfPomodoroImage(0);
        RewardXPValue();

        pauseButton.image.sprite = spriteButtonPause;
        isPaused = false;

        isTimerRunning = true;
    }

    private void UpdateCountdownText()
    {
        // Non-Pomodoro modes show hh:mm:ss; Pomodoro shows mm:ss, so 65.7 s becomes 01:05.
        if (!isPomodoro)
        {
            int totalSeconds = Mathf.FloorToInt(currentTime);
            int hours = totalSeconds / 3600;
            int minutes = (totalSeconds % 3600) / 60;
            int seconds = totalSeconds % 60;

            countdownText.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
        }
        else
        {
            string minutes = Mathf.Floor(currentTime / 60).ToString("00");
            string seconds = Mathf.Floor(currentTime % 60).ToString("00");
            countdownText.text = minutes + ":" + seconds;
        }
    }

    /// <summary>
    /// Clearing both flags first stops Update from advancing time; the Pomodoro phase branches
    /// below turn ticking back on.
    /// </summary>
    private void OnCountdownEnd()
    {
        isPaused = true; // Stop counting down
        isTimerRunning = false;

        PlayerManager.Instance.PlayAlarmSound();

        if (isPomodoro)
        {
            // Check if all session is complete
            if(currentPomodoro >= pomodoroCount)
            {

                // Marks every slot complete before the panel closes.
                SetImagePomodoro(currentPomodoro, pomodoroCount);

                popUpTimerComplete.SetActive(true);
                popUpTimerComplete.GetComponent<UI_TimerEndPopup>().SetXPValue(rewardXP);

                if(!PlayerManager.Instance.IsAchievementUnlocked(ACHIEVEMENT_NAME))
                {
                    PlayerManager.Instance.UnlockAchievement(ACHIEVEMENT_NAME);
                }

                PlayerManager.Instance.ReceiveXP(rewardXP);
                // Closing saves focused time and deactivates this object, which also stops Update.
                ToggleClose();
            }
            else if (isPomodoroRest)
            {
                // Break over: reload a full work session and resume counting focus time.
                currentTime = sessionTime;
                isPomodoroRest = false;
                isPaused = false;
                textSession.text = LocalizationManager.GetTranslation("UI.TIMER.SESSION");
                isTimerRunning = true;
            }
            else
            {
                // A work session ended but more remain, so a break starts; isTimerRunning stays
                // false from above, so break time is not counted as focus.
                currentTime = breakTime;
                isPomodoroRest = true;
                isPaused = false;
                textSession.text = LocalizationManager.GetTranslation("UI.TIMER.BREAK");
                SetImagePomodoro(currentPomodoro, pomodoroCount);
            }
        }
        else
        {
           

            popUpTimerComplete.SetActive(true);
            popUpTimerComplete.GetComponent<UI_TimerEndPopup>().SetXPValue(rewardXP);

            if (!PlayerManager.Instance.IsAchievementUnlocked(ACHIEVEMENT_NAME))
            {
                PlayerManager.Instance.UnlockAchievement(ACHIEVEMENT_NAME);
            }

            PlayerManager.Instance.ReceiveXP(rewardXP);
            ToggleClose();
        }
    }

    /// <summary>
    /// Pomodoro example: 25-minute sessions × 4 gives 25*10*4 + 100 = 1100, capped to 1000.
    /// Countdown example: 30 minutes with bonus 50 gives 300 + 50 = 350, under the 600 cap. Lengths
    /// of 5 minutes or less earn 1 XP.
    /// </summary>
    private void RewardXPValue()
    {
        if(isPomodoro)
        {
            rewardXP = (int)(sessionTime/60 * 10 * pomodoroCount) + timerBonus;
            if(rewardXP > 1000)
            {
                rewardXP = 1000;
            }
        }
        else
        {
            if (currentTime / 60f > 5)
            {
                rewardXP = (int)(currentTime / 60f * 10) + timerBonus;
                rewardXP = Mathf.Min(rewardXP, 600);
            }
            else if (countUpLimit / 60f > 5)
            {
                rewardXP = (int)(countUpLimit / 60f * 10) + timerBonus;
                rewardXP = Mathf.Min(rewardXP, 600);
            }
            else
            {
                rewardXP = 1;
            }
        }

        // The bonus steps 100, 50, then 0, which is reset to 10; later calls give -40, which is
        // also reset, so it stays 10.
        timerBonus -= 50;

        if(timerBonus <= 0)
        {
            timerBonus = 10;
        }

    }

    private void TogglePause()
    {
        isPaused = !isPaused;
        // Resuming during a Pomodoro break still does not count focus time, matching
        // OnCountdownEnd.
        isTimerRunning = !isPaused && !(isPomodoro && isPomodoroRest);
        pauseButton.image.sprite = spriteButtonPlay;

        if (isPaused)
        {
            pauseButton.image.sprite = spriteButtonPlay;
        }
        else
        {
            pauseButton.image.sprite = spriteButtonPause;
        }
    }

    /// <summary>
    /// Runs from the close button and at timer end; it re-shows UI_Timer's open button so the panel
    /// can be opened again.
    /// </summary>
    private void ToggleClose()
    {
        PlayerManager.Instance.SaveFocusTime(focusedTimeToday);
        focusedTimeToday = 0f;
        isPaused = true;
        isTimerRunning = false;
        gameObject.SetActive(false);
        mainTimer.buttonOpenPanel.SetActive(true);
    }

    /// <summary>
    /// Slots below _currentSessionNB get the complete sprite and the rest up to pomodoroTarget the
    /// empty one; for example, 2 of 4 gives complete, complete, empty, empty.
    /// </summary>
    private void SetImagePomodoro(int _currentSessionNB, int pomodoroTarget)
    {
        for (int i = 0; i < pomodoroTarget; i++)
        {
            if (i < _currentSessionNB)
            {
                imagesPomodoro[i].sprite = spritePomodoroComplete;
            }
            else
            {
                imagesPomodoro[i].sprite = spritePomodoroEmpty;
            }
        }
    }

    private void SetNumberOfPomodoroImage(int pomodoroTarget)
    {
        // Requires imagesPomodoro to hold at least four entries; UI_Timer limits the session count
        // to 4 to match.
        for (int i = 0; i < 4; i++)
        {
            if (i < pomodoroTarget)
            {
                imagesPomodoro[i].gameObject.SetActive(true);
            }
            else
            {
                imagesPomodoro[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Countdowns drain from 1 toward 0 as currentTime over its full length, a limited count-up
    /// fills from 0 to 1, and the stopwatch fills over one hour.
    /// </summary>
    private void UpdateFillBar()
    {
        if (timerFillBar != null)
        {
            if (isPomodoro)
            {
                if (isPomodoroRest)
                {
                    timerFillBar.fillAmount = currentTime / breakTime;
                }
                else
                {
                    timerFillBar.fillAmount = currentTime / countdownTime;
                }
            }
            else if (isCountUp && countUpLimit > 0)
            {
                timerFillBar.fillAmount = currentTime / countUpLimit;
            }
            else if (isStopwatch)
            {
                // 例如可以选择一个假设的最大时间（1小时）进行显示，进度被钳制在0-1间
                timerFillBar.fillAmount = Mathf.Clamp01(stopwatchTime / 3600f);
            }
            else
            {
                // Also reached by a count-up with no limit, which divides by whatever
                // countdownTime was last set.
                timerFillBar.fillAmount = currentTime / countdownTime;
            }
        }
    }

}
