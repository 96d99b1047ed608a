/*
 * Tests the timer by building its two linked halves. UI_Timer holds the time, pomodoro and
 * stopwatch settings, and UI_CountdownTimer runs the chosen mode, shows the end popup and fills
 * four pomodoro images. Each test fills the inputs, calls BeginTimer and advances time with
 * Host.Run. It then checks the displayed time, the popup, XP, level and saved values. CloseGame
 * followed by TimerScene reloads the saved settings into a fresh scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerTests : GameTest
{
    /// <summary>
    /// Replaced by every TimerScene call.
    /// </summary>
    private UI_Timer timer;
    private UI_CountdownTimer countdown;
    private UI_TimerEndPopup popup;

    // The timer panel as the scene holds it: settings, the running timer, its end popup
    private void TimerScene()
    {
        Managers();
        Host.Build(() =>
        {
            countdown = Game.New("PanelTimer").AddComponent<UI_CountdownTimer>();
            timer = Game.New("Timer").AddComponent<UI_Timer>();
            // The two halves are linked both ways: the settings hold the countdown and its panel,
            // and the countdown holds mainTimer.
            timer.PanelTimer = countdown.gameObject;
            timer.countdownTimer = countdown;
            countdown.mainTimer = timer;
            countdown.ACHIEVEMENT_NAME = "ACH_TIMER";
            popup = UI<UI_TimerEndPopup>("PopUp");
            // The popup starts inactive so the tests can see the end of a run activate it.
            countdown.popUpTimerComplete = popup.gameObject;
            // Four session images; with two sessions set, only the first two are expected to show.
            countdown.imagesPomodoro = new[] { UI<Image>("P1"), UI<Image>("P2"), UI<Image>("P3"), UI<Image>("P4") };
            Wire(timer);
            Wire(countdown);
            popup.gameObject.SetActive(false);
        });
        Host.Step();
    }

    private void Set(string hours, string minutes, string seconds)
    {
        timer.hoursInput.text = hours;
        timer.minutesInput.text = minutes;
        timer.secondsInput.text = seconds;
    }

    // Job 2: a 2-second countdown ends with the alarm, the popup, XP, focus time and the achievement
    [Fact]
    public void CountdownEndsWithPopupAndXP()
    {
        TimerScene();
        int xp = Player.GetPlayerXP();
        Set("00", "00", "02");

        // After 1 s the display reads 00:00:01. By 2.2 s the run has ended with a +1 XP popup,
        // alarmBell on AlarmSource, the countdown panel closed and the open-panel button back.
        timer.BeginTimer();
        Host.Run(1f);
        Assert.Equal("00:00:01", countdown.countdownText.text);
        Host.Run(1.2f);

        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("+1 XP", popup.textXP.text);
        Assert.Equal(xp + 1, Player.GetPlayerXP());
        Assert.Equal("alarmBell", Playing("AlarmSource"));
        Assert.False(countdown.gameObject.activeSelf);
        Assert.True(timer.buttonOpenPanel.activeSelf);
        Assert.True(Player.IsAchievementUnlocked("ACH_TIMER"));
        // 2 s of focus is 2 / 60 ≈ 0.033 minutes, just over the 0.03 checked.
        Assert.True(ES3.Load<System.Collections.Generic.List<DailyTaskData>>("dailyTasks", "SaveFile.es3")[0].focusTimeInMinutes > 0.03f);
    }

    // Job 3: counting up reaches the set limit, then ends the same way
    [Fact]
    public void CountUpEndsAtLimit()
    {
        TimerScene();
        Set("00", "00", "02");
        // Counting up to the 2 s limit shows 00:00:01 at 1.1 s and stops at 00:00:02 with the same
        // popup; the count-up choice is stored on Player.
        timer.isCountingUpToggle.isOn = true;

        timer.BeginTimer();
        Host.Run(1.1f);
        Assert.Equal("00:00:01", countdown.countdownText.text);
        Host.Run(1.2f);

        Assert.Equal("00:00:02", countdown.countdownText.text);
        Assert.True(popup.gameObject.activeSelf);
        Assert.True(Player.GetIsTimerCountingUp());
    }

    // Job 4: sessions and breaks alternate, session images fill, XP after the last session
    [Fact]
    public void PomodoroAlternatesSessionsAndBreaks()
    {
        TimerScene();
        timer.OpenPomodoroSettingPanel();
        // One-minute sessions and breaks with two sessions; the first 61 s reach the break with
        // image 0 complete and image 1 empty.
        timer.inputTimeSession.text = "1";
        timer.inputTimeBreak.text = "1";
        timer.inputSessionNb.text = "2";
        int level = Player.GetPlayerLevel();

        timer.BeginTimer();
        Assert.True(countdown.imagesPomodoro[1].gameObject.activeSelf);
        Assert.False(countdown.imagesPomodoro[2].gameObject.activeSelf);
        Host.Run(61f, 0.1f);
        Assert.Equal("Break", countdown.textSession.text);
        Assert.Equal(countdown.spritePomodoroComplete, countdown.imagesPomodoro[0].sprite);
        Assert.Equal(countdown.spritePomodoroEmpty, countdown.imagesPomodoro[1].sprite);
        float focused = Field<float>(countdown, "focusedTimeToday");
        // Pausing and resuming during the break, then running 1 s more, leaves focusedTimeToday
        // unchanged, so break time is not counted as focus.
        countdown.pauseButton.onClick.Invoke();
        Host.Run(0.5f);
        countdown.pauseButton.onClick.Invoke();
        Host.Run(1f);
        Assert.Equal(focused, Field<float>(countdown, "focusedTimeToday"));
        // By about 121.5 s the second session has started with no popup. After 60 s more it ends
        // with +120 XP, one level gained and pomodoroDuration saved as 1.
        Host.Run(59f, 0.1f);
        Assert.Equal("Session", countdown.textSession.text);
        Assert.False(popup.gameObject.activeSelf);
        Host.Run(60f, 0.1f);

        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("+120 XP", popup.textXP.text);
        Assert.Equal(level + 1, Player.GetPlayerLevel());
        Assert.Equal(1, ES3.Load<int>("pomodoroDuration", "SaveFile.es3"));
    }

    // Job 5: the stopwatch counts up and gives 2 XP each whole minute
    [Fact]
    public void StopwatchGivesXPEachMinute()
    {
        TimerScene();
        timer.OpenStopwatchSettingPanel();
        int xp = Player.GetPlayerXP();

        timer.BeginTimer();
        // 125.5 s shows 00:02:05 and covers two whole minutes, so 2 × 2 = 4 XP.
        Host.Run(125.5f, 0.1f);

        Assert.Equal("00:02:05", countdown.countdownText.text);
        Assert.Equal(xp + 4, Player.GetPlayerXP());
    }

    // Job 6: buttons and typed values are clamped as coded, pause stops time, settings saved and reloaded
    [Fact]
    public void ControlsClampPauseAndSave()
    {
        TimerScene();
        Set("00", "59", "00");
        // With 59 minutes set, these two calls leave minutes at 59 and hours at 00.
        timer.IncreaseTimerValue(0);
        timer.DecreaseTimerValue(4);
        Assert.Equal("59", timer.minutesInput.text);
        Assert.Equal("00", timer.hoursInput.text);

        // Ending edits clamps hours 150 to 99 and turns letters or empty minutes and seconds into
        // 00; a further increase at 99 hours changes nothing.
        EndEdit(timer.hoursInput, "150");
        EndEdit(timer.minutesInput, "abc");
        EndEdit(timer.secondsInput, "");
        Assert.Equal("99", timer.hoursInput.text);
        timer.IncreaseTimerValue(4);
        Assert.Equal("99", timer.hoursInput.text);
        Assert.Equal("00", timer.minutesInput.text);
        Assert.Equal("00", timer.secondsInput.text);
        // Cleared pomodoro fields fall back to 1; 9 sessions is clamped to 4 and a 0-minute
        // session to 1.
        foreach (TMP_InputField cleared in new[] { timer.inputTimeSession, timer.inputTimeBreak, timer.inputSessionNb })
        {
            EndEdit(cleared, "");
            Assert.Equal("1", cleared.text);
        }
        EndEdit(timer.inputSessionNb, "9");
        EndEdit(timer.inputTimeSession, "0");
        Assert.Equal("4", timer.inputSessionNb.text);
        Assert.Equal("1", timer.inputTimeSession.text);

        Set("00", "01", "30");
        // Paused after 0.5 s of a 1:30 run, the display still shows 00:01:29 five seconds later.
        timer.BeginTimer();
        Host.Run(0.5f);
        countdown.pauseButton.onClick.Invoke();
        Host.Run(5f);
        Assert.Equal("00:01:29", countdown.countdownText.text);
        countdown.closeButton.onClick.Invoke();
        Assert.False(countdown.gameObject.activeSelf);

        // After CloseGame, the rebuilt scene loads the last set time of 01 minutes and 30 seconds.
        CloseGame();
        TimerScene();
        Assert.Equal("01", timer.minutesInput.text);
        Assert.Equal("30", timer.secondsInput.text);
    }

    // Starting with no time set goes back to the settings instead of running
    [Fact]
    public void ZeroTimeDoesNotStart()
    {
        TimerScene();
        Set("00", "00", "00");
        // A zero duration keeps the time chooser open and never activates the countdown panel.
        timer.BeginTimer();
        Assert.True(timer.PanelChooseTime.activeSelf);
        Assert.False(countdown.gameObject.activeSelf);
    }
}
