/*
 * Tests the player's XP, level, coins and passive XP through the level widgets. Each test first
 * calls LevelUI, which builds the managers and the level, level-up, coin and daily-XP widgets in
 * one scene, then steps once so all of them awake and start. The assertions then read both the
 * widget texts and the PlayerManager getters. One test also relaunches from the save to check that
 * the level was kept.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    private UI_Level level;
    private UI_LevelUpPanel levelUpPanel;
    private UI_CoinsDisplay coins;
    private TextMeshProUGUI levelText;
    private UI_DailyXPPanel dailyPanel;

    /// <summary>
    /// Wire has already made a plain child for XpPopoUpText, so its text component and UI_xpPopup
    /// are added here by hand, and the popup is tied to the level widget's RectTransform.
    /// </summary>
    private void LevelUI()
    {
        Host.Build(() =>
        {
            PlayerManager player = Game.Managers();
            dailyPanel = Game.New("DailyXPPanel").AddComponent<UI_DailyXPPanel>();
            // The daily panel starts inactive, so the first test can see that starting the
            // managers opens it.
            dailyPanel.gameObject.SetActive(false);
            player.dailyXPPanel = dailyPanel.gameObject;
            level = UI<UI_Level>("Level");
            level.XpPopoUpText.AddComponent<TextMeshProUGUI>();
            var popup = level.XpPopoUpText.AddComponent<UI_xpPopup>();
            popup.ParentButtonTransform = (RectTransform)level.transform;
            levelText = Game.New("XPText").AddComponent<TextMeshProUGUI>();
            levelText.gameObject.AddComponent<UI_levelTextValue>();
            levelUpPanel = UI<UI_LevelUpPanel>("LevelUp");
            // The popup starts hidden so a test can tell whether a level up shows it or leaves it
            // closed.
            levelUpPanel.LevelUpPopUp.SetActive(false);
            coins = UI<UI_CoinsDisplay>("Coins");
        });
        Host.Step();
    }

    // Job 11: a level up gives coins, updates bar, texts and popup, and the panel names the unlocked scene
    [Fact]
    public void LevelUpUpdatesTheUI()
    {
        LevelUI();
        Assert.True(dailyPanel.gameObject.activeSelf);
        Assert.Equal(50, Player.GetPlayerXP());

        // The player starts with 50 of the 100 XP level 1 needs; 60 more makes 110, so one level
        // up with 10 left toward the 150 of level 2 ("10/150"), and 3 starting coins plus 10 give
        // "13".
        Player.ReceiveXP(60);
        Assert.Equal("levelUp", Playing("UISource"));
        Host.Run(1f);

        Assert.Equal(2, Player.GetPlayerLevel());
        Assert.Equal("2", level.textLevel.text);
        Assert.Equal("10/150", levelText.text);
        Assert.Equal(10f / 150f, level.xpBar.fillAmount, 3);
        Assert.Equal("13", coins.textCoins.text);
        Assert.True(levelUpPanel.LevelUpPopUp.activeSelf);
        Assert.Equal("+10", levelUpPanel.textCoins.text);
        Assert.Equal("Forest", levelUpPanel.textLevel.text);
        Assert.True(levelUpPanel.textUnlocked.activeSelf);
        Assert.Equal("+60 Experience", level.XpPopoUpText.GetComponent<TextMeshProUGUI>().text);
    }

    // XP carries over across levels, each level giving its coins; the panel stays closed out of focus mode
    [Fact]
    public void XPCarriesOverTwoLevels()
    {
        LevelUI();
        // Out of focus mode the level-up popup must stay closed, even though four levels are
        // gained below.
        Player.SetFocusMode(false);
        var options = UI<UI_OptionPanel>("Options");

        options.AddXP();

        // 50 + 800 = 100 (1->2) + 150 + 200 + 250 (->5) + 150 left
        Assert.Equal(5, Player.GetPlayerLevel());
        Assert.Equal(150, Player.GetPlayerXP());
        // The 3 starting coins plus 10 for each of the four level ups.
        Assert.Equal(3 + 4 * 10, Player.GetPlayerCoins());
        Assert.False(levelUpPanel.LevelUpPopUp.activeSelf);
        // The level is read back from the save after a restart.
        Relaunch();
        Assert.Equal(5, Player.GetPlayerLevel());
    }

    // Spending more coins than owned is refused and changes nothing; AddCoins adds 10
    [Fact]
    public void SpendCoinsRefusedWithoutEnough()
    {
        LevelUI();
        // AddCoins brings the starting 3 coins to 13; asking for 14 fails and leaves 13, while
        // spending exactly 13 succeeds and empties the coins text.
        UI<UI_OptionPanel>("Options").AddCoins();
        Assert.False(Player.SpendCoins(14));
        Assert.Equal(13, Player.GetPlayerCoins());
        Assert.True(Player.SpendCoins(13));
        Assert.Equal("0", coins.textCoins.text);
    }

    // Passive XP comes every interval only while the option is on
    [Fact]
    public void PassiveXPFollowsTheOption()
    {
        LevelUI();
        // With a one-minute interval, running 61 seconds gives one tick: XP goes from 50 to 60.
        // After the option is turned off, another 60 seconds add nothing.
        Host.Build(() => Game.New("EarnXP").AddComponent<EarnXP>().intervalInMinutes = 1f);
        Host.Step();
        Host.Run(61f, 0.5f);
        Assert.Equal(60, Player.GetPlayerXP());
        Player.SetPassiveXP(false);
        Host.Run(60f, 0.5f);
        Assert.Equal(60, Player.GetPlayerXP());
    }
}
