/*
 * One row of the jukebox list. SetController shows the song name, or a placeholder when the song
 * is locked, in which case it also removes the collider. The row tweens its position and text
 * alpha when the controller asks, and turns yellow while it is the current song.
 */
using UnityEngine;

[System.Serializable]
public class songJukebox : MonoBehaviour
{
    public AudioClip song;
    public DTween songText;

    private musicJukebox controller;
    public int songId = 0;

    public songJukebox()
    {
    }

    public void Start()
    {
    }


    public void SetController(musicJukebox _ctrl, int _id)
    {
        controller = _ctrl;
        songId = _id;
        // A locked entry loses its Collider2D here, so it cannot be clicked.
        if (_Flags.SongUnlocked(songId))
            songText.GetComponent<TextMesh>().text = song.name;
        else 
        {
            songText.GetComponent<TextMesh>().text = "...................................";
            Destroy(this.GetComponent<Collider2D>());
        }
    }

    public AudioClip GetSong()
    {
        return song;
    }

    public int GetId()
    {
        return songId;
    }

    public void Move(float to)
    {
        // Tweens from the current world y to y + to over one second.
        this.GetComponent<DTween>().PositionY(transform.position.y, transform.position.y + to, 1f, CurveType.smooth);
    }

    public void Show(float to)
    {
        songText.Alpha(0f, 1f, 1f, CurveType.smooth);
    }

    public void Hide(float to)
    {
        songText.Alpha(1f, 0f, 1f, CurveType.smooth);
    }

    public void ForceHide()
    {
        // A zero-length tween from 0 to 0 makes the text invisible at once.
        songText.Alpha(0f, 0f, 0f, CurveType.smooth);
    }

    /// <summary>
    /// SetMusic resets the previous entry's colour first, so this entry's highlight is applied
    /// after it.
    /// </summary>
    public void MyOnMouseDown()
    {
        controller.SetMusic(this);
        this.SetColor();
    }

    public void SetColor()
    {
        songText.GetComponent<TextMesh>().color = Color.yellow;
    }

    public void ResetColor()
    {
        songText.GetComponent<TextMesh>().color = Color.white;
    }
}
