/*
 * Reveals a title texture point by point along a stroke path, then hides it again column by
 * column. leerBinario turns the language's flat stroke array into SecuenciaPixels, and Start puts
 * a fully transparent texture of textureSize on the renderer. While fadingIn is set, Update copies
 * pixels from _tempTexture, which SetTempTexture supplies, into that texture in stroke order; when
 * the stroke ends it starts the leaf and tutorial coroutines. SacarTuto then sets faded, and
 * Update waits for a click. While fadingOut is set, Update clears columns from right to left;
 * StartFadingIn and StartFadingOut switch modes by resetting the shared flags and widths.
 */
using UnityEngine;
using System.Collections;
public partial class TextAppear : MonoBehaviour
{
    public void Start()
    {
        // The stroke must be built before any reveal, because Update indexes SecuenciaPixels.
        leerBinario();
        Color transparent = Color.white;
        transparent.a = 0;
        // Every pixel starts as transparent white, and Apply uploads them all at once.
        _actualTexture = new Texture2D((int)textureSize.x, (int)textureSize.y);
        for (int x = 0; x < textureSize.x; x++) 
        {
            for (int y = 0; y < textureSize.y; y++)
               _actualTexture.SetPixel(x, y, transparent);
        }
        _actualTexture.Apply();
        GetComponent<Renderer>().material.mainTexture = _actualTexture;
        alphaPixelMargin = alphaTexture.width;
        subtituloTween.Alpha(0, 0, 0.1f, CurveType.linear);
    }
    public void SetTempTexture()
    {
        // The cast needs the material's mainTexture to be a Texture2D, and GetPixel later needs it
        // to be readable.
        _tempTexture = (Texture2D) GetComponent<Renderer>().material.mainTexture;
        textureSize = new Vector2(_tempTexture.width, _tempTexture.height);
    }
    /// <summary>
    /// The branches sway at 150 and 5, each leaf gets an 8 to 11 s path, and after 8 s the radius
    /// shrinks by 0.2 every 0.2 s, from 5 to 3 in about ten steps.
    /// </summary>
    public IEnumerator SacarHojas()
    {
        yield return new WaitForSeconds(1.0f);
        ramasArbol.vel = 150;
        ramasArbol.rad = 5;
        for (int i = 0; i < hojas.Length; i++)
        {
            hojas[i].SendMessage("SetDuration", UnityEngine.Random.Range(8.0f, 11.0f));
            hojas[i].SendMessage("FollowSpline");
        }
        yield return new WaitForSeconds(8.0f);
        ramasArbol.vel = 75;
        while(ramasArbol.rad>3)
        {  
            yield return new WaitForSeconds(0.2f);
            ramasArbol.rad = ramasArbol.rad-0.2f;
        }
        // Pins the radius to exactly 3, since repeated float subtraction may stop slightly off.
        ramasArbol.rad = 3;
    }
    public IEnumerator SacarTuto()
    {
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(tutoTocar.ShowTuto());
        yield return new WaitForSeconds(1.5f);
        // Setting faded turns on the click check in Update.
        faded = true;
        GameObject.Find("Alice").GetComponent<Alice>().UnFreeze();
    }
    public void Update()
    {
        if (prueba) { prueba = false; StartCoroutine(SacarHojas()); }
        if (fadingIn)
        {
            lastWidth = tempWidth;
            // tempWidth counts stroke points, not pixels. For example, with speed 300 and
            // deltaTime 0.02, it advances 6 points in one frame.
            tempWidth = Mathf.Min(tempWidth + Time.deltaTime * speed, SecuenciaPixels.Length - 1);
            // tempWidth stops at the last stroke pixel, so the loop below copies up to it and never
            // reads past the end of SecuenciaPixels; the frame after, the reveal ends.
            if (lastWidth >= SecuenciaPixels.Length - 1)
            {
                tempWidth = textureSize.x;
                fadingIn = false;
                subtituloTween.Alpha(0, 1.0f, 1.0f, CurveType.smooth);
                StartCoroutine(SacarHojas());
                StartCoroutine(SacarTuto());
            }
            else
            {
                // Both ends are inclusive, so the boundary point is copied again on the next
                // frame, which does no harm. The y value is flipped because Texture2D rows count
                // up from the bottom.
                for (float i = (int)lastWidth; i <= (int)tempWidth; i++)
                {
                    Color pixelColor = _tempTexture.GetPixel((int)SecuenciaPixels[(int)i].x, (int)(textureSize.y - SecuenciaPixels[(int)i].y));
                    _actualTexture.SetPixel((int)SecuenciaPixels[(int)i].x, (int)(textureSize.y - SecuenciaPixels[(int)i].y), pixelColor);
                }
                _actualTexture.Apply();
            }
        }
        else if (faded)
        {
			if((_Flags.PadEnabled() && Input.GetButtonUp("Fire1")) || 
				(!_Flags.PadEnabled() && Input.GetMouseButtonUp(0)))
            {
                StartCoroutine(GameObject.Find("Alice").GetComponent<Alice>().QuitIntro());
                tutoTocar.HideTuto();
            }
        }
        else if (fadingOut)
        {
            Color transparent = Color.white;
            transparent.a = 0;

            lastWidth = tempWidth;
            // Here tempWidth counts pixel columns and moves at half speed, so speed 300 at 0.02 s
            // clears 3 columns in one frame.
            tempWidth = tempWidth - Time.deltaTime * speed / 2;
            // Once below zero, the width is clamped and the renderer is turned off, but the loop
            // below still clears the last columns.
            if (tempWidth<0)
            {
                tempWidth = 0;
                fadingOut = false;
                GetComponent<Renderer>().material.mainTexture = null;
                GetComponent<Renderer>().enabled = false;
            }
            for (float i = (int)tempWidth; i <= (int)lastWidth; i++)
                for (int j = 0; j < textureSize.y; j++)
                    _actualTexture.SetPixel((int)i, j, transparent);
            _actualTexture.Apply();
        }
    }
    public void StartFadingIn()
    {
        faded = false;
        print("TEXT FADE IN");
        fadingIn = true;
        fadingOut = false;
        tempWidth = 0;
        lastWidth = 0;
    }
    /// <summary>
    /// Fading out starts from the full width and puts _actualTexture back on the material.
    /// </summary>
    public void StartFadingOut()
    {
        faded = false;
        print("TEXT FADE OUT");
        fadingOut = true;
        fadingIn = false;
        tempWidth = textureSize.x;
        lastWidth = textureSize.x;
        GetComponent<Renderer>().material.mainTexture = _actualTexture;
        subtituloTween.Alpha(1, 0.0f, 1.0f, CurveType.smooth);
    }
    /// <summary>
    /// Rotates the rows up by 10 with wraparound. With a height of 100, new row 10 takes old row 0,
    /// new row 99 takes old row 89, and new rows 0 to 9 take old rows 90 to 99.
    /// </summary>
    public void ReorderAlphaTexture()
    {
        int newBottomMargin = 10;
        Texture2D newTexture = new Texture2D(alphaTexture.width, alphaTexture.height);
        int oldY = 0;
        int newY;
        for (newY = newBottomMargin; newY < alphaTexture.height; newY++)
        {
            for (int x = 0; x < alphaTexture.width; x++)
                newTexture.SetPixel(x, newY, alphaTexture.GetPixel(x, oldY));
            oldY++;
        }
        for (newY = 0; newY < newBottomMargin; newY++)
        {
            for (int x = 0; x < alphaTexture.width; x++)
                newTexture.SetPixel(x, newY, alphaTexture.GetPixel(x, oldY + newY));
        }
        alphaTexture = newTexture;
    }
    public void leerBinario()
    {   
        string lng =  _Flags.GetConfigStatus("language");
		
		// Any code not listed, including "ES", keeps the ES stroke.
		int[] trazo = tituloES_trazo;
        switch (lng) {
            case "EN": trazo = tituloEN_trazo; break;
            case "DE": trazo = tituloDE_trazo; break;
            case "EU": trazo = tituloEU_trazo; break;
            case "FR": trazo = tituloFR_trazo; break;
            case "IT": trazo = tituloIT_trazo; break;
            case "PT": trazo = tituloPT_trazo; break;
        }

        // The array holds x,y pairs, so [3,7,4,7] gives (3,7) and (4,7). An odd trailing value is
        // dropped.
        maxSize =  trazo.Length/2;
        SecuenciaPixels = new Vector2[maxSize];
        for (int i = 0; i < maxSize; i++)
            SecuenciaPixels[i] = new Vector2(trazo[2 * i], trazo[2 * i + 1]);
    }
}
