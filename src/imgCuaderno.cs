/*
 * A Unity component that shows a sequence of conversation sprites loaded from Resources and steps
 * through them on each click, cross-fading through a second overlay object. Show builds the sprite
 * array from the given names, locks the talk panel and scales this object visible. MyOnMouseUp
 * advances to the next image, or at the last one calls Hide. Hide fades out, collapses the scale
 * to zero and unlocks the panel. canBeQuit gates clicks during transitions, and hiding stops Hide
 * from running twice until Show clears it.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class imgCuaderno : MonoBehaviour
{
    public talkPanel panel;
    /// <summary>
    /// Stays false while a fade or load is running, so clicks in that window are ignored.
    /// </summary>
    private bool canBeQuit = false;
    public GameObject imagetoFade;
    private int actImg;
    public Sprite[] images;
    private bool hiding = false;

    public virtual void Start()
    {
        // Runs at scene start so the notebook begins collapsed and the panel unlocked.
        StartCoroutine_Auto(Hide());
    }

    public virtual IEnumerator MyOnMouseUp()
    {
        if (!canBeQuit) yield break;

        // With 3 images, actImg 2 satisfies 2 >= 2, so the click hides instead of advancing.
        if (actImg >= images.Length-1)
        {
            StartCoroutine_Auto(Hide());
            canBeQuit = false;
            yield return new WaitForSeconds(1f);
            canBeQuit = true;
        }
        else
        {
            actImg++;
            // The outgoing sprite moves to the overlay, which fades out over 1s while this
            // renderer fades the new sprite in over 0.5s, giving a cross-fade.
            imagetoFade.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
            Vector3 fadeScale = imagetoFade.transform.localScale;
            fadeScale.x = 1f;
            imagetoFade.transform.localScale = fadeScale;
            imagetoFade.GetComponent<DTween>().Alpha(1f, 0, 1f, CurveType.smooth);
            GetComponent<SpriteRenderer>().sprite = images[actImg];
            GetComponent<DTween>().Alpha(0, 1, 0.5f, CurveType.smooth);
            yield return new WaitForSeconds(1f);
            fadeScale = imagetoFade.transform.localScale;
            // Once both fades have finished, the overlay's x scale drops to 0 so it no longer
            // covers the image.
            fadeScale.x = 0;
            imagetoFade.transform.localScale = fadeScale;
            canBeQuit = true;
        }
    }

    public virtual IEnumerator Show(string[] _img, string imgHeader, TalkerId talkerId, int[] libretaIds, bool platformDependant)
    {
        hiding = false;
        canBeQuit = false;
        images = new Sprite[_img.Length];
        string talkerFolder = null;
        // A TalkerId not listed here leaves the folder null, which interpolates as nothing in the
        // path.
        if (talkerId == TalkerId.Pereza) talkerFolder = "Pereza/";
        else if (talkerId == TalkerId.Arpa) talkerFolder = "Arpa/";
        else if (talkerId == TalkerId.Atenea) talkerFolder = "Atenea/";
        else if (talkerId == TalkerId.NinyoPlaya) talkerFolder = "NinyoPlaya/";
        else if (talkerId == TalkerId.NinyoBarranco) talkerFolder = "NinyoBarranco/";
        else if (talkerId == TalkerId.Mentira) talkerFolder = "Mentira/";
        else if (talkerId == TalkerId.Generico) talkerFolder = string.Empty;
        if (imgHeader != string.Empty) imgHeader = $"{imgHeader}/";
        string modifier = string.Empty;
        // The suffix follows the image name, e.g. "Arpa/", "Intro", "hoja1" give
        // "Conversaciones/Arpa/Intro/hoja1PC".
        if (platformDependant) modifier = "PC";
        for (int i = 0; i < _img.Length; i++)
        {
            images[i] = (Sprite)Resources.Load($"Conversaciones/{talkerFolder}{imgHeader}{_img[i]}{modifier}", typeof(Sprite));
            // libretaIds is indexed by i, so when non-empty it needs at least as many entries as
            // _img; the path passed here omits the PC suffix.
            if (libretaIds.Length > 0) _Flags.showConversacion(libretaIds[i], $"Conversaciones/{talkerFolder}{imgHeader}{_img[i]}");
        }
        actImg = 0;
        GetComponent<SpriteRenderer>().sprite = images[actImg];
        panel.bloqueado = true;
        GetComponent<DTween>().Alpha(0, 1, 0.5f, CurveType.smooth);
        Vector3 scale = transform.localScale;
        scale.x = 1f;
        transform.localScale = scale;
        scale = transform.localScale;
        scale.y = 1f;
        transform.localScale = scale;
        yield return new WaitForSeconds(0.75f);
        canBeQuit = true;
    }

    /// <summary>
    /// Builds the same paths as Show and registers them with _Flags without loading sprites, only
    /// when libretaIds is non-empty.
    /// </summary>
    public virtual void debugSetConvPaths(string[] _img, string imgHeader, TalkerId talkerId, int[] libretaIds)
    {
        if (libretaIds.Length > 0)
        {
            images = new Sprite[_img.Length];
            string talkerFolder = null;
            if (talkerId == TalkerId.Pereza) talkerFolder = "Pereza/";
            else if (talkerId == TalkerId.Arpa) talkerFolder = "Arpa/";
            else if (talkerId == TalkerId.Atenea) talkerFolder = "Atenea/";
            else if (talkerId == TalkerId.NinyoPlaya) talkerFolder = "NinyoPlaya/";
            else if (talkerId == TalkerId.NinyoBarranco) talkerFolder = "NinyoBarranco/";
            else if (talkerId == TalkerId.Mentira) talkerFolder = "Mentira/";
            else if (talkerId == TalkerId.Generico) talkerFolder = string.Empty;
            if (imgHeader != string.Empty) imgHeader = $"{imgHeader}/";
            for (int i = 0; i < _img.Length; i++)
            {
                _Flags.showConversacion(libretaIds[i], $"Conversaciones/{talkerFolder}{imgHeader}{_img[i]}");
            }
        }
    }

    public virtual IEnumerator Hide()
    {
        // Guards against overlapping hides; only Show resets this flag.
        if (hiding) yield break;
        hiding = true;
        GetComponent<DTween>().Alpha(1f, 0, 0.5f, CurveType.quad);
        panel.CheckNodos(panel.GetLastTalker(), false);
        // Waits out the 0.5s fade before collapsing the scale, so the image fades rather than
        // vanishing.
        yield return new WaitForSeconds(0.5f);
        panel.GrafsDown();
        Vector3 scale = transform.localScale;
        scale.x = 0f;
        transform.localScale = scale;
        scale = transform.localScale;
        scale.y = 0f;
        transform.localScale = scale;
        RestorePanel();
    }

    public virtual void RestorePanel()
    {
        panel.bloqueado = false;
    }
}
