/*
 * Plays the music library as one persistent singleton: one second after Start it loads either a
 * random track of a random artist or the first song of artist 0, then Update polls the AudioSource
 * each frame while playing, moves the time slider, and on track end picks the next song from the
 * repeat state, the shuffle flag and the player manager's next-playlist setting. The artist index
 * doubles as the playlist id reported to the UI, and onPlaylistChange fires whenever an artist
 * loads. Loading a song always resets the position and sliders before swapping the clip.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class MusicPlayerBT : MonoBehaviour
{  
    [Header("Info Components")]
    [SerializeField] private Color32 m_ShuffleButtonColor_Off = Color.white;
    [SerializeField] private Color32 m_ShuffleButtonColor_On = new Color32(246, 87, 86, 255);
    [SerializeField] private Color32 m_ReplayButtonColor_Off = Color.white;
    [SerializeField] private Color32 m_ReplayButtonCOlor_On = new Color32(246, 87, 86, 255);

    [SerializeField] private bool m_AutoPlay = true;

    [SerializeField] private MusicLibrary m_MusicLibrary;
    [SerializeField] private AudioSource m_AudioSource;
    [SerializeField] private Image m_AlbumImage;
    [SerializeField] private Slider m_CurrentTimeSlider;
    [SerializeField] private Slider m_InteractiveSlider;
    [SerializeField] private Text m_CurrentTimeText;
    [SerializeField] private Text m_TotalTimeText;
    [SerializeField] private Image m_PlayImage;
    [SerializeField] private Image m_PauseImage;

 
    [SerializeField] private Image m_ShuffleImage;
    [SerializeField] private Sprite spriteShuffleOn;
    [SerializeField] private Sprite spriteShuffleOff;

    private bool m_Shuffle;

    [SerializeField] private Image m_ReplayImage;
    [SerializeField] private Sprite spriteReplayOn;
    [SerializeField] private Sprite spriteReplayOff;
    [SerializeField] private TextMeshProUGUI m_ReplayText;

    public enum ReplayState { NoRepeat, RepeatAll, RepeatSingle};
    private ReplayState m_CurrentReplayState;

    [SerializeField] private TextMeshProUGUI m_ArtistText;
    [SerializeField] private TextMeshProUGUI m_SongText;

    private bool m_IsPlaying;

    private Artist m_CurrentArtist;
    private int currentPlaylistID;
    private Album m_CurrentAlbum;
    private int m_CurrentSongIndex;
    private bool m_IsDragging;
    public UnityEvent onPlaylistChange;
  

    private float m_AudioClipLength;
    
    public static MusicPlayerBT Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Only the first instance survives scene loads; later copies destroy their own
            // GameObject.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        m_Shuffle = false;

        // StartPlayingDelayed runs one second later; until then no artist is loaded and
        // GetCurrentAlbumID returns 0.
        Invoke(nameof(StartPlayingDelayed), 1f);
    }

    void StartPlayingDelayed()
    {
        if (PlayerManager.Instance.IsRandomPlaylist())
        {
            // The int overload of Random.Range excludes its upper bound, so with 6 artists this
            // picks 0 to 4 and never the last entry.
            int subset = Random.Range(0, m_MusicLibrary.Artists.Count - 1);
            LoadAlbumRandomTrack(subset, 0);
        }
        else
        {
            LoadAlbum(0, 0);
        }
    }

    private void AudioSource_CheckComplete()
    {
        // End of track is seen as the player still flagged playing while the AudioSource has
        // stopped; m_IsPlaying is cleared first so this fires once per ending.
        if(m_IsPlaying && !m_AudioSource.isPlaying)
        {
            m_IsPlaying = false;
            if(m_AutoPlay)
            {
                Reset();
                if(m_CurrentReplayState == ReplayState.RepeatSingle)
                {
                    // Reset has already rewound time to 0, so Play restarts the same clip.
                    Play();
                }
                else if(IsLastSong() && !m_Shuffle)
                {
                    //Next song would be 1st in the album
                    //Check next song playlist action option
                    int sNextPlaylistAction = PlayerManager.Instance.GetNextPlaylistAction();
                    switch (sNextPlaylistAction)
                    {
                        case 0:
                            {
                                // Wraps to the first song of the same album: with 5 songs, index 4
                                // becomes 5 and then 0.
                                IncrementIndex();
                                LoadSong(m_CurrentSongIndex);
                                Play();
                            }
                            break;
                        case 1:
                            {
                                int sNextPlaylist = currentPlaylistID + 1;
                                // Wraps at the second-to-last artist, so with 6 artists id 4 goes
                                // to 0 and the last entry is skipped, matching the random pick in
                                // StartPlayingDelayed.
                                if(currentPlaylistID == m_MusicLibrary.Artists.Count - 2)
                                {
                                    sNextPlaylist = 0;
                                }
                                LoadAlbum(sNextPlaylist, 0);
                            }
                            break;
                        case 2:
                            {
                                // May pick the artist already playing; the last entry is excluded
                                // as in StartPlayingDelayed.
                                int subset = Random.Range(0, m_MusicLibrary.Artists.Count - 1);
                                LoadAlbum(subset, 0);
                            }
                            break;
                        // Any other action value leaves playback stopped after the final song.
                        default:
                            break;
                    }
                   
                }
                else if (!IsLastSong() && !m_Shuffle)
                {
                    IncrementIndex();
                    LoadSong(m_CurrentSongIndex);
                    Play();
                }
                else if (m_Shuffle)
                {
                    m_CurrentSongIndex = GetShuffledIndex();
                    LoadSong(m_CurrentSongIndex);
                    Play();
                }
            }
            else
            {
                // Without autoplay the player stops at the start of the finished track.
                Pause();
                Reset();
            }
        }
    }

    void Update()
    {
        if(m_IsPlaying)
        {
            AudioSource_CheckComplete();
            // While the user drags the scrub bar the play head is not moved, so the slider does
            // not jump back under the pointer.
            if (!m_IsDragging)
            {
                MovePlayHead();
            }
        }
    }

    private void MovePlayHead()
    {
        m_CurrentTimeSlider.value = m_AudioSource.time;
        SetCurrentTimeUI();
    }

    // <Music Controls>

    public void LoadAlbum(int artistId, int albumId)
    {
        currentPlaylistID = artistId;
        //Get Artist Info
        m_CurrentArtist = m_MusicLibrary.Artists[artistId];
        m_CurrentAlbum = m_CurrentArtist.Albums[albumId];
      
        //Show Album Art
        if (m_CurrentAlbum.AlbumSprite != null)
        {
            SetAlbumImage(m_CurrentAlbum.AlbumSprite);
        }     
        // Fires before LoadSong so listeners already see the new artist and index through
        // GetCurrentArtist and GetCurrentAlbumID.
        onPlaylistChange.Invoke();
        LoadSong(0);

        Play();
    }

    public void LoadAlbumRandomTrack(int artistId, int albumId)
    {
        currentPlaylistID = artistId;
        //Get Artist Info
        m_CurrentArtist = m_MusicLibrary.Artists[artistId];
        m_CurrentAlbum = m_CurrentArtist.Albums[albumId];

        //Show Album Art
        if (m_CurrentAlbum.AlbumSprite != null)
        {
            SetAlbumImage(m_CurrentAlbum.AlbumSprite);
        }
        onPlaylistChange.Invoke();
        // The upper bound is excluded, so any song index from 0 to Count - 1 can come up.
        int sSongIndex = Random.Range(0, m_CurrentAlbum.Songs.Count);
        LoadSong(sSongIndex);

        Play();
    }

    private void LoadSong(int songIndex)
    {
        Reset();
        //Check if current album is null
        if (m_CurrentAlbum == null)
        {
            return;
        }
        //Check if song index is in range of the current album
        if (songIndex >= m_CurrentAlbum.Songs.Count)
        {
            return;
        }
        //Load Songs into Audio Source
        m_CurrentSongIndex = songIndex;
        m_AudioSource.clip = m_CurrentAlbum.Songs[songIndex];
        m_CurrentTimeSlider.maxValue = m_CurrentAlbum.Songs[songIndex].length;
        m_InteractiveSlider.maxValue = m_CurrentAlbum.Songs[songIndex].length;
        // The raw length is overwritten by SetTotalTimeText below with an mm:ss string.
        m_TotalTimeText.text = m_CurrentAlbum.Songs[songIndex].length.ToString();
        
        UpdateArtistAndSongLabels( m_CurrentArtist.ArtistName, m_CurrentAlbum.Songs[songIndex].name);
        // Kept for OnScrubBarHeadMove to compare against the slider value.
        m_AudioClipLength = m_CurrentAlbum.Songs[songIndex].length;
      

        SetTotalTimeText();
    }

    public void OnScrubBarHeadMove()
    {
        if(!m_IsPlaying)
        {
            // While paused, a drag to 0 or to the clip's full length is ignored; any other
            // position starts playback and then continues as a drag.
            if ((int)m_InteractiveSlider.value == 0 || (int)m_InteractiveSlider.value == m_AudioClipLength)
            {
                return;
            }
            else if((int)m_InteractiveSlider.value != m_AudioClipLength)
            {
                Play();
            }
            else
            {
                return;
            }
        }

        // Only the display slider moves here; the actual seek waits for OnPointerUp.
        m_CurrentTimeSlider.value = (int)m_InteractiveSlider.value;
        m_IsDragging = true;
    }

    public void OnPointerUp()
    {
        // Seeks to whole seconds: 83.7 on the slider becomes 83.
        m_AudioSource.time = (int)m_InteractiveSlider.value;
        m_IsDragging = false; 
        MovePlayHead();
    }

    //<Music Control 'Button' Events Trigger>

    public void OnClick_PreviousSong()
    {
        if(m_Shuffle)
        {
            // Shuffle takes precedence over repeat; with RepeatSingle and no shuffle the index
            // stays, so LoadSong restarts the current song.
            m_CurrentSongIndex = GetShuffledIndex();
        }
        else if (m_CurrentReplayState != ReplayState.RepeatSingle) //Disables Previous when Replaying
        {
            DecrementIndex();
        }
        LoadSong(m_CurrentSongIndex);
        Play();
    }

    public void OnClick_NextSong()
    {
        if(m_Shuffle)
        {
            m_CurrentSongIndex = GetShuffledIndex();
        }
        else if (m_CurrentReplayState != ReplayState.RepeatSingle) //Disables Next when Replaying
        {
            IncrementIndex();
        }
        LoadSong(m_CurrentSongIndex);
        Play();
        
    }

    public void OnClick_TogglePlay()
    {
        // Play and Pause set m_IsPlaying again themselves, so the flag ends up matching the chosen
        // action.
        m_IsPlaying = !m_IsPlaying;

        if(m_IsPlaying)
        {
            Play();
        }
        
        if(!m_IsPlaying)
        {
            Pause();
        }
    }

    public void OnClick_Shuffle()
    {
        m_Shuffle = !m_Shuffle;

        if(m_Shuffle)
        {
            m_ShuffleImage.sprite = spriteShuffleOn;
        }
        else
        {
            m_ShuffleImage.sprite = spriteShuffleOff;
        }

        //To prevent Shuffle and Replay both happening at similar times
        if (m_Shuffle && m_CurrentReplayState == ReplayState.RepeatSingle)
        {
            OnClick_ToggleRepeat();
        }
    }

    private void TurnOffShuffle()
    {
        m_Shuffle = false;
    }

    public void OnClick_ToggleRepeat()
    {
        // Cycles only between NoRepeat and RepeatSingle; RepeatAll is never set here.
        if (m_CurrentReplayState == ReplayState.NoRepeat)
        {
            m_CurrentReplayState = ReplayState.RepeatSingle;
            m_ReplayImage.sprite = spriteReplayOn;
        }
        else
        {
            m_CurrentReplayState = ReplayState.NoRepeat;
            m_ReplayImage.sprite = spriteReplayOff;
        }
    }

    public void Pause()
    {
        // The play icon shows while paused and the pause icon while playing.
        m_PlayImage.gameObject.SetActive(true);
        m_PauseImage.gameObject.SetActive(false);
        m_AudioSource.Pause();
        m_IsPlaying = false;
    }

    private void Play()
    {
        m_PlayImage.gameObject.SetActive(false);
        m_PauseImage.gameObject.SetActive(true);
        m_AudioSource.Play();
        m_IsPlaying = true;
    }

    private void Reset()
    {
        m_AudioSource.time = 0;
        m_CurrentTimeSlider.value = 0;
        m_InteractiveSlider.value = 0;
        // Also ends any drag so Update resumes moving the play head.
        m_IsDragging = false;
    }

    // <Music Controls/>

    // <Song Index Control>

    private int GetShuffledIndex()
    {
        int randomIndex = m_CurrentSongIndex;
        //A single-song album has no other index to pick
        if (m_CurrentAlbum.Songs.Count <= 1)
        {
            return randomIndex;
        }
        //Ensures shuffled index is different to the current song index
        while(randomIndex == m_CurrentSongIndex)
        {
            randomIndex = Random.Range(0, m_CurrentAlbum.Songs.Count);
        }
        return randomIndex;
    }

    private void IncrementIndex()
    {
        m_CurrentSongIndex++;
        // Steps forward by one, so the modulo only ever maps Count to 0.
        if(m_CurrentSongIndex >= m_CurrentAlbum.Songs.Count)
        {
            m_CurrentSongIndex %= m_CurrentAlbum.Songs.Count;
        }
    }

    private bool IsLastSong()
    {      
        // With 5 songs, index 4 gives 5 >= 5 and counts as last.
        if (m_CurrentSongIndex + 1 >= m_CurrentAlbum.Songs.Count)
        {
            return true;
        }
        return false;
    }

    private void DecrementIndex()
    {
        m_CurrentSongIndex--;
        // Stepping back from index 0 wraps to the last song.
        if(m_CurrentSongIndex < 0)
        {
            m_CurrentSongIndex = m_CurrentAlbum.Songs.Count - 1;
        }
       
    }
    // <Song Index Control/>

    // <UI Events>
    private void SetCurrentTimeUI()
    {
        // For 83 seconds: 83 / 60 is 1 in integer division, shown as 01, and 83 % 60 is 23, giving
        // 01:23.
        string minutes = Mathf.Floor((int)m_AudioSource.time / 60).ToString("00");
        string seconds = ((int)m_AudioSource.time % 60).ToString("00");

        m_CurrentTimeText.text = minutes + ":" + seconds;
    }

    private void SetTotalTimeText()
    {
        string minutes = Mathf.Floor((int)m_AudioSource.clip.length / 60).ToString("00");
        string seconds = ((int)m_AudioSource.clip.length % 60).ToString("00");
        m_TotalTimeText.text = minutes + ":" + seconds;
    }

    private void UpdateArtistAndSongLabels(string artist, string song)
    {
        m_ArtistText.text = artist;
        m_SongText.text = song;
    }

    private void SetAlbumImage(Sprite sprite)
    {
        if (m_AlbumImage != null)
        {
            m_AlbumImage.sprite = sprite;

        }
       
    }




    public Artist GetCurrentArtist()
    {
        return m_CurrentArtist;
    }

    /// <summary>
    /// Returns the artist index set by LoadAlbum, not the album index; callers use it as a playlist
    /// button index.
    /// </summary>
    public int GetCurrentAlbumID()
    {
        return currentPlaylistID;
    }
}
