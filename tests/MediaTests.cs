/*
 * Tests weather switching, the music player, and sound and alarm settings. The weather test boots
 * the full game into the home room, then adds the weather panel and the objects that react to the
 * weather. The music tests build the player's panels around the MusicPlayerBT singleton that the
 * managers create. The sound test builds the alarm options, a clicking button and a fireplace.
 * Private state is read through Field, and Playing gives the name of the clip a given source is
 * playing.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MediaTests : GameTest
{
    // Job 16: the weather buttons set light, volume profile, weather objects, sound and icon; listeners follow
    [Fact]
    public void WeatherButtonsChangeTheRoom()
    {
        Boot();
        UI_WeatherPanel panel = null;
        Light2D lamp = null;
        SpriteRenderer sunRays = null;
        IthyaChangeSpriteWeather ithya = null;
        SpriteRendererWeatherSwitch poster = null;
        Host.Build(() =>
        {
            panel = UI<UI_WeatherPanel>("WeatherPanel");
            panel.UI_Weathers = new UI_Weather[5];
            foreach (Weather weather in new[] { Weather.sun, Weather.sunset, Weather.rain, Weather.night, Weather.snow })
            {
                var button = Game.New(weather.ToString(), panel.transform).AddComponent<Button>();
                UI_Weather item = button.gameObject.AddComponent<UI_Weather>();
                Host.SetField(item, "weatherType", weather);
                // Enum value 1 is stored at index 2 and value 2 at index 1; the other values keep
                // their own index. The clicks below rely on index 2 holding rain and index 4
                // holding snow.
                panel.UI_Weathers[(int)weather == 1 ? 2 : (int)weather == 2 ? 1 : (int)weather] = item;
            }
            lamp = UI<LightWeatherSwitch>("Lamp").light2D;
            sunRays = Game.New("SunRays").AddComponent<SpriteRenderer>();
            sunRays.gameObject.AddComponent<SunRays>();
            ithya = UI<IthyaChangeSpriteWeather>("Ithya");
            poster = UI<SpriteRendererWeatherSwitch>("Poster");
        });
        Host.Step();
        // Snow is chosen first so the later rain click can show Ithya going back to the normal
        // sprite.
        panel.UI_Weathers[4].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(ithya.ithyaSpriteWinter, ithya.spriteRenderer.sprite);

        // The panel is opened before each click, because choosing a weather closes it, as the next
        // assertions check.
        panel.gameObject.SetActive(true);
        panel.UI_Weathers[2].GetComponent<Button>().onClick.Invoke();

        WeatherManager weatherManager = WeatherManager.Instance;
        Assert.Equal(Weather.rain, weatherManager.GetCurrentWeather());
        Assert.False(panel.gameObject.activeSelf);
        // Rain sets the global light to 0.3 with the rain colour, the rain volume profile, rain
        // objects on and snow objects off, and the rain sound. It also shows icon 2 and reaches
        // every listener: the lamp is on, the sun rays and poster are off.
        Assert.Equal(0.3f, Field<Light2D>(weatherManager, "GlobalLight2D").intensity);
        Assert.Equal(weatherManager.RainColor, Field<Light2D>(weatherManager, "GlobalLight2D").color);
        Assert.Equal(weatherManager.profileRain, weatherManager.GetComponent<Volume>().profile);
        Assert.True(Field<GameObject>(weatherManager, "RainObjects").activeSelf);
        Assert.False(Field<GameObject>(weatherManager, "SnowObjects").activeSelf);
        Assert.Equal("rainSounds", Playing("WeatherSource"));
        Assert.Equal(weatherManager.SpriteWeather[2], weatherManager.selectedWeatherIcon.sprite);
        Assert.True(lamp.enabled);
        Assert.False(sunRays.enabled);
        Assert.False(poster.spriteRenderer.enabled);
        Assert.Equal(ithya.ithyaSpriteNormal, ithya.spriteRenderer.sprite);

        panel.gameObject.SetActive(true);
        // Index 0 brings back full light and the day objects, turns the lamp off, and turns the
        // sun rays and the poster back on.
        panel.UI_Weathers[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1f, Field<Light2D>(weatherManager, "GlobalLight2D").intensity);
        Assert.True(Field<GameObject>(weatherManager, "DayObjects").activeSelf);
        Assert.False(lamp.enabled);
        Assert.True(sunRays.enabled);
        Assert.True(poster.spriteRenderer.enabled);

        // another scene: the room's listeners are gone with it
        SceneManager.LoadScene(2);
        Host.Step();
        // Rain would turn the sun rays and the poster off, so seeing both still enabled shows that
        // the old room's objects no longer listen.
        weatherManager.SetWeather(Weather.rain);
        Assert.True(sunRays.enabled);
        Assert.True(poster.spriteRenderer.enabled);
    }

    private MusicPlayerBT music;
    private PlaylistPanel playlists;
    private UI_PlaylistInfo info;
    private MusicPanel musicPanel;

    /// <summary>
    /// The managers create the music player and its library. The scene adds the music panel, a
    /// playlist selection with four playlist buttons, and an info panel that shares the player's
    /// library. Running 1.1 seconds lets the first song start.
    /// </summary>
    private void MusicScene()
    {
        Managers();
        music = MusicPlayerBT.Instance;
        Host.Build(() =>
        {
            MusicLibrary library = Field<MusicLibrary>(music, "m_MusicLibrary");
            musicPanel = UI<MusicPanel>("MusicPanel");
            playlists = musicPanel.PanelPlaylistSelection.AddComponent<PlaylistPanel>();
            Host.SetField(playlists, "MusicPlayer", music);
            Host.SetField(playlists, "musicLibrary", library);
            var buttons = new UI_PlaylistButton[4];
            for (int i = 0; i < 4; i++)
            {
                buttons[i] = UI<UI_PlaylistButton>("Playlist" + i, playlists.transform);
                buttons[i].gameObject.AddComponent<Button>();
                buttons[i].gameObject.AddComponent<Image>();
            }
            Host.SetField(playlists, "PlaylistDisplay", buttons);
            playlists.musicPanel = musicPanel;
            info = UI<UI_PlaylistInfo>("PlaylistInfo", musicPanel.PanelPlaylist.transform);
            info.musicLibrary = library;
            // The playlist panel starts hidden, so a playlist click can be seen opening it.
            musicPanel.PanelPlaylist.SetActive(false);
        });
        Host.Run(1.1f);
    }

    /// <summary>
    /// The player's song label stands for the current track in every assertion.
    /// </summary>
    private string Song { get { return Field<TextMeshProUGUI>(music, "m_SongText").text; } }
    private UI_PlaylistButton Playlist(int i) { return Field<UI_PlaylistButton[]>(playlists, "PlaylistDisplay")[i]; }

    // Job 17: play/pause, next, previous, auto-advance, playlist buttons, stream-safe tags, the channel button
    [Fact]
    public void MusicPlayerControls()
    {
        MusicScene();
        AudioSource source = Field<AudioSource>(music, "m_AudioSource");
        Assert.Equal("Study Beats 1", Song);
        Assert.True(source.isPlaying);

        music.OnClick_NextSong();
        Assert.Equal("Study Beats 2", Song);
        music.OnClick_PreviousSong();
        Assert.Equal("Study Beats 1", Song);
        music.OnClick_TogglePlay();
        Assert.False(source.isPlaying);
        music.OnClick_TogglePlay();
        // After play resumes, 2.1 seconds outlast the current track, so the player moves on to the
        // second song by itself.
        Host.Run(2.1f);
        Assert.Equal("Study Beats 2", Song);
        Assert.True(source.isPlaying);

        // Moving the slider to 1 and releasing it seeks the source to one second and updates the
        // time text to "00:01".
        Field<Slider>(music, "m_InteractiveSlider").value = 1f;
        music.OnPointerUp();
        Assert.Equal(1f, source.time);
        Assert.Equal("00:01", Field<Text>(music, "m_CurrentTimeText").text);

        // Button 1 loads the Rainy Days playlist. It sets the artist and the first song, moves the
        // selection mark, opens the playlist panel, lists the songs numbered one per line, and
        // shows the stream-protected sprite.
        Playlist(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Rainy Days", Field<TextMeshProUGUI>(music, "m_ArtistText").text);
        Assert.Equal("Rainy Days 1", Song);
        Assert.True(Field<GameObject>(Playlist(1), "selectedImage").activeSelf);
        Assert.False(Field<GameObject>(Playlist(0), "selectedImage").activeSelf);
        Assert.True(musicPanel.PanelPlaylist.activeSelf);
        Assert.Equal("1. Rainy Days 1\n2. Rainy Days 2\n3. Rainy Days 3\n", info.songListText.text);
        Assert.Equal(info.streamProtected, info.streamImage.sprite);

        Assert.Equal(Field<Sprite>(Playlist(0), "streamSafe"), Field<Image>(Playlist(0), "StreamImage").sprite);
        // hidden panels no longer follow the option, and show it once opened again
        musicPanel.PanelPlaylist.SetActive(false);
        // The option is turned off while both panels are hidden. Only reopening them swaps the
        // button sprite to spriteEmpty and hides the stream information.
        Player.SetShowSafeForStreamTag(false);
        Assert.Equal(Field<Sprite>(Playlist(0), "streamSafe"), Field<Image>(Playlist(0), "StreamImage").sprite);
        Assert.True(info.StreamInformation.activeSelf);
        musicPanel.PanelPlaylistSelection.SetActive(true);
        musicPanel.PanelPlaylist.SetActive(true);
        Assert.Equal(Field<Sprite>(Playlist(0), "spriteEmpty"), Field<Image>(Playlist(0), "StreamImage").sprite);
        Assert.False(info.StreamInformation.activeSelf);

        // The fourth button opens a link instead of loading songs, and playback stops.
        Playlist(3).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("https://www.youtube.com/@ExampleStudio/videos", Application.OpenedURLs[0]);
        Assert.False(source.isPlaying);

        var songs = new HashSet<string>();
        // Twenty random picks from album 0 must reach its third song at least once.
        for (int i = 0; i < 20; i++) { music.LoadAlbumRandomTrack(0, 0); songs.Add(Song); }
        Assert.Contains("Study Beats 3", songs);
    }

    // At the end of a playlist: 0 repeats it, 1 goes to the next one, 2 picks one at random; repeat-one replays the song
    [Theory]
    [InlineData(0, "Study Beats 1")]
    [InlineData(1, "Rainy Days 1")]
    [InlineData(2, null)]
    public void EndOfPlaylistAction(int action, string expected)
    {
        MusicScene();
        Player.SetNextPlaylistAction(action);
        music.OnClick_NextSong();
        // Two presses reach the third song of the first playlist; running 6.1 seconds then lets it
        // end so the end-of-playlist action runs.
        music.OnClick_NextSong();
        Assert.Equal("Study Beats 3", Song);

        Host.Run(6.1f);

        if (expected != null) Assert.Equal(expected, Song);
        else
        {
            // every playlist but the channel comes up at random
            var reached = new HashSet<string> { Song };
            // Each round skips to the third song of the current playlist and lets it end, so every
            // pick lands on the first song of some playlist; twelve rounds must reach exactly
            // these three.
            for (int i = 0; i < 12; i++) { music.OnClick_NextSong(); music.OnClick_NextSong(); Host.Run(6.1f); reached.Add(Song); }
            Assert.Equal(new HashSet<string> { "Study Beats 1", "Rainy Days 1", "Oltak OST 1" }, reached);
        }
        Assert.True(Field<AudioSource>(music, "m_AudioSource").isPlaying);
    }

    [Fact]
    public void RepeatOneReplaysTheSong()
    {
        MusicScene();
        // With repeat one on, Next keeps the current song, and the song starts again when it ends.
        music.OnClick_ToggleRepeat();
        music.OnClick_NextSong();
        Assert.Equal("Study Beats 1", Song);
        Host.Run(2.1f);
        Assert.Equal("Study Beats 1", Song);
        Assert.True(Field<AudioSource>(music, "m_AudioSource").isPlaying);
    }

    // Job 18: sounds by name on their source; alarm choice and volume saved and read back
    [Fact]
    public void SoundsAndAlarmSettings()
    {
        Managers();
        UI_SelectAlarmSound alarm = null;
        Button clickButton = null;
        GameObject fireplace = null;
        // A local function, so Relaunch can rebuild the same alarm objects and they read back the
        // saved settings.
        void AlarmScene()
        {
            alarm = UI<UI_SelectAlarmSound>("AlarmOptions");
            alarm.buttons = new[] { UI<Button>("Alarm0"), UI<Button>("Alarm1"), UI<Button>("Alarm2") };
            // The slider listener is added here, so changing the value calls SetVolumeAlarm.
            alarm.volumeAlarmSlider.onValueChanged.AddListener(alarm.SetVolumeAlarm);
        }
        Host.Build(() =>
        {
            AlarmScene();
            clickButton = UI<Button>("Button");
            clickButton.gameObject.AddComponent<UI_ButtonClickSound>();
            fireplace = Game.New("Fireplace");
            fireplace.SetActive(false);
            fireplace.AddComponent<FireplaceSound>();
        });
        Host.Step();
        Assert.Null(Playing("AlarmSource"));

        // Choosing the third alarm plays its chime as a preview and swaps the button sprites to
        // mark it as selected.
        alarm.buttons[2].onClick.Invoke();
        Assert.Equal("alarmChime", Playing("AlarmSource"));
        Assert.Equal(alarm.spriteSelected, alarm.buttons[2].image.sprite);
        Assert.Equal(alarm.spriteUnselected, alarm.buttons[0].image.sprite);
        alarm.volumeAlarmSlider.value = 0.5f;
        alarm.audioMixer.GetFloat("volumeAlarm", out float decibels);
        // A slider at 0.5 gives 20·log10(0.5) ≈ −6.02 dB on the mixer.
        Assert.Equal(-6.02f, decibels, 2);

        clickButton.onClick.Invoke();
        Assert.Equal("tick", Playing("UISource"));
        // The fireplace sound plays on ExtraSource while its object is active and stops when the
        // object is deactivated.
        fireplace.SetActive(true);
        Assert.Equal("fireplace01", Playing("ExtraSource"));
        fireplace.SetActive(false);
        Assert.Null(Playing("ExtraSource"));

        // After the relaunch the alarm choice 2 and volume 0.5 come from the save, and
        // PlayAlarmSound uses the saved choice.
        Relaunch(AlarmScene);
        Assert.Equal(2, Player.GetAlarmSoundID());
        Assert.Equal(0.5f, alarm.volumeAlarmSlider.value);
        Player.PlayAlarmSound();
        Assert.Equal("alarmChime", Playing("AlarmSource"));
    }
}
