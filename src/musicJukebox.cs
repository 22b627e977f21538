/*
 * Lays out a vertical list of song entries, shows at most seven of them at once, and plays the
 * chosen clip through this object's AudioSource with a countdown timer. actSong is the index of
 * the topest visible entry, so the visible window is actSong to actSong + 6. currentClip is the
 * playing entry, and blockButtons keeps scroll and skip coroutines from overlapping. Entries call
 * SetMusic when clicked, and Update starts NextSong when the countdown reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class musicJukebox : MonoBehaviour
{
    public songJukebox[] clips;

    private Vector3 startingPos = new Vector3(330, -1100, -3500);
    private float yMargin = -50;
    private int maxSongsInScreen = 7;
    private int actSong = 0;

    private songJukebox currentClip;

    private bool canGoBack = false;
    public float songTime = 0;
    public float songTimeBackup = 0;

    public TextMesh songTimerText;
    private bool playing = false;
    
    private bool blockButtons = false;


    public void Start()
    {
        transform.position = new Vector3(0, 0, 0);
        this.InitSongList();
    }

    public void Update()
    {
        if (playing)
        {
            songTimerText.text = GetTimeFormat(songTime);
            // The countdown is shown before it is decremented, then clamped to the range 0 to the
            // clip length so the text never goes negative.
            songTime -= Time.deltaTime;
            if (songTime <= 0)
                StartCoroutine(this.NextSong());
            songTime = Mathf.Clamp(songTime, 0, songTimeBackup);
        }
    }

    /// <summary>
    /// Splits seconds into whole minutes and remaining seconds, both padded to two digits; for
    /// example 125.7 gives "02:05".
    /// </summary>
    public string GetTimeFormat(float _time)
    {
        string minutes = Mathf.Floor(_time / 60).ToString("00");
        string seconds = Mathf.Floor(_time % 60).ToString("00");
        return minutes + ":" + seconds;
    }

    /// <summary>
    /// Stacks entries 50 units apart from startingPos, so entry 3 sits at y = -1100 + 3 * -50 =
    /// -1250, and hides every entry past the seventh.
    /// </summary>
    public void InitSongList()
    {
        for (var i = 0; i < clips.Length; i++)
        {
            clips[i].transform.localPosition = startingPos + new Vector3(0, (i *yMargin), 0);
            if (i >= maxSongsInScreen)
                clips[i].ForceHide();
            clips[i].SetController(this, i);
        }
        actSong = 0;

		StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().HideLoadingScreen());
    }

	/// <summary>
	/// Scrolls one row at a time, every 0.2 seconds, until the last entry is inside the window;
	/// with 10 clips it stops at actSong = 3.
	/// </summary>
	public IEnumerator MoveToStart()
    {
        if (blockButtons) yield break;
        blockButtons = true;
        while (actSong + maxSongsInScreen < clips.Length)
        {
            for (int i = 0; i < clips.Length; i++)
                clips[i].Move(-1 * yMargin);
            clips[actSong].Hide(yMargin);
            clips[actSong + maxSongsInScreen].Show(yMargin);
            actSong++;
            yield return new WaitForSeconds(0.2f);
        }
        blockButtons = false;
    }
    
    /// <summary>
    /// Reverses MoveToStart one row at a time until actSong is 0, fading the row above the window
    /// in and the bottom row out.
    /// </summary>
    public IEnumerator MoveToEnd()
    {
        if (blockButtons) yield break;
        blockButtons = true;
        while (actSong > 0)
        {
            for (int i = 0; i < clips.Length; i++)
                clips[i].Move(yMargin);
            actSong--;
            clips[actSong].Show(-1 * yMargin);
            clips[actSong + maxSongsInScreen].Hide(-1 * yMargin);
            yield return new WaitForSeconds(0.2f);
        }
        blockButtons = false;
    }

	/// <summary>
	/// Scrolls a single row if rows remain below the window, then blocks input for 1.2 seconds even
	/// when nothing moved.
	/// </summary>
	public IEnumerator GoUp()
    {
        if (blockButtons) yield break;
        if (actSong + maxSongsInScreen < clips.Length)
        {
            for (int i = 0; i < clips.Length; i++)
                clips[i].Move(-1 * yMargin);
            clips[actSong].Hide(yMargin);
            clips[actSong + maxSongsInScreen].Show(yMargin);
            actSong++;
        }
        blockButtons = true;
        yield return new WaitForSeconds(1.2f);
        blockButtons = false;
    }

	public IEnumerator GoDown()
    {
        if (blockButtons) yield break;
        if (actSong > 0)
        {
            for (int i = 0; i < clips.Length; i++)
                clips[i].Move(yMargin);
            actSong--;
            clips[actSong].Show(-1 * yMargin);
            clips[actSong + maxSongsInScreen].Hide(-1 * yMargin);
        }
        blockButtons = true;
        yield return new WaitForSeconds(1.2f);
        blockButtons = false;
    }
    public void SetMusic(songJukebox _newSong)
    {
        if (currentClip != null)
            currentClip.ResetColor();
        currentClip = _newSong;
        this.Play();
    }

    /// <summary>
    /// With no entry selected yet, starts from clips[0], or from the next unlocked id after it when
    /// song 0 is locked.
    /// </summary>
    public void Play()
    {
        if (currentClip == null)
        {
            currentClip = clips[0];
            if (!_Flags.SongUnlocked(0)) currentClip = clips[GetNextFreeId()];
            currentClip.SetColor();
        }
        audio.clip = currentClip.GetSong();
        songTimeBackup = audio.clip.length;
        songTime = songTimeBackup;
        songTimerText.text = GetTimeFormat(songTimeBackup);
        playing = true;
        audio.Play();
        // canGoBack stays true for 5 seconds after each start; cancelling first restarts that
        // timer instead of stacking invokes.
        canGoBack = true;
        CancelInvoke("SetGoBack");
        Invoke("SetGoBack", 5f);
    }
    public void SetGoBack()
    {
        canGoBack = false;
    }
    public void Stop()
    {
        audio.Stop();
        playing = false;
        songTimerText.text = GetTimeFormat(songTimeBackup);
    }

    /// <summary>
    /// Walks forward with wraparound to the next unlocked id. With 5 clips, current 3, and ids 4
    /// and 0 locked, it checks 4, 0, then returns 1. If it comes back to the current id it returns
    /// that id.
    /// </summary>
    public int GetNextFreeId()
    {
        int _pId = (currentClip.GetId() + 1) % clips.Length;
        while(!_Flags.SongUnlocked(_pId))
        {
            _pId++;
            if (_pId >= clips.Length) _pId = 0;
            if (_pId == currentClip.GetId())
                break;
        }
        return _pId;
    }
    /// <summary>
    /// Mirror of GetNextFreeId going backwards; adding clips.Length before the modulo keeps the
    /// start index non-negative when the current id is 0.
    /// </summary>
    public int GetPrevFreeId()
    {
        int _pId = (currentClip.GetId() + clips.Length - 1) % clips.Length;
        while(!_Flags.SongUnlocked(_pId))
        {
            _pId--;
            if (_pId < 0) _pId = clips.Length - 1;
            if (_pId == currentClip.GetId())
                break;
        }
        return _pId;
    }

    public IEnumerator NextSong()
    {
        if (blockButtons) yield break;
        
        if (currentClip != null)
        {
            int tId = this.GetNextFreeId();
            if (tId < clips.Length)
            {
                currentClip.ResetColor();
                currentClip = clips[tId];
                currentClip.SetColor();
                Play();
                // Scrolls down in GoUp steps 1.3 seconds apart, longer than GoUp's 1.2 second
                // block, so each call actually moves a row until the new song is visible.
                if (tId >= (actSong + maxSongsInScreen))
                    while(tId >= (actSong + maxSongsInScreen))
                    {
                        StartCoroutine(GoUp());
                        yield return new WaitForSeconds(1.3f);
                    }
            }
            else
            {
                currentClip = clips[0];
                currentClip.SetColor();
                Play();
            }
        }
        
        blockButtons = true;
        yield return new WaitForSeconds(1.2f);
        blockButtons = false;
    }

    public IEnumerator PrevSong()
    {
        if (blockButtons) yield break;
        if (currentClip != null)
        {
            // More than 5 seconds after Play, this restarts the current song instead of going to
            // the previous one.
            if (!canGoBack)
            {
                Play();
                yield break;
            }
            else
            {
                int tId = this.GetPrevFreeId();
                if (tId >= 0)
                {
                    currentClip.ResetColor();
                    currentClip = clips[tId];
                    currentClip.SetColor();
                    Play();
                    if (tId >= (actSong + maxSongsInScreen))
                        while (tId >= (actSong + maxSongsInScreen))
                        {
                            StartCoroutine(GoUp());
                            yield return new WaitForSeconds(1.3f);
                        }
                    // Wrapping backwards can land above the window, so this scrolls up row by row
                    // until tId is visible again.
                    while (tId < actSong)
                    {
                        StartCoroutine(GoDown());
                        yield return new WaitForSeconds(1.3f);
                    }
                }
                else
                {
                    currentClip = clips[0];
                    currentClip.SetColor();
                    Play();
                }
            }
        }

        blockButtons = true;
        yield return new WaitForSeconds(1.2f);
        blockButtons = false;
    }
}
