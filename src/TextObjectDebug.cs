/*
 * Shows a LangManager string on the TextMesh like TextObject does, but Start prepares LangManager
 * itself with PreloadTexts and LoadTexts("ES") before writing the first string. SetText only
 * writes the text. CambiarTexto takes a new code, stores it, rewrites the text and applies the
 * size for _Flags' language. ActualizaFormato is empty, so sizes and wrapping come only from
 * inspector values. Update gives the same one-shot DebugLang preview as TextObject.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class TextObjectDebug : MonoBehaviour
{
    public CodigoTexto codigoTexto;
    public bool autoSetLines = true;
    public int maxLineSize = 45;
    public float textSize_ES = -1;
    public float textSize_EU = -1;
    public float textSize_EN = -1;
    public float textSize_DE = -1;
    public float textSize_FR = -1;
    public float textSize_IT = -1;
    public float textSize_PT = -1;
    public debugLang DebugLang = debugLang.NONE;

    // Update is called once per frame
    public virtual void Update()
    {
        if (DebugLang != debugLang.NONE)
        {
            if (DebugLang == debugLang.ES)
            {
                if (textSize_ES > 0)
                {
                    // As in TextObject, the load depends on a positive size, but size and text are
                    // assigned either way.
                    LangManager.LoadTexts("ES");
                }
                gameObject.GetComponent<TextMesh>().characterSize = textSize_ES;
                gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
            }
            else if (DebugLang == debugLang.EU)
            {
                if (textSize_EU > 0)
                {
                    LangManager.LoadTexts("EU");
                }
                gameObject.GetComponent<TextMesh>().characterSize = textSize_EU;
                gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
            }
            else if (DebugLang == debugLang.EN)
            {
                if (textSize_EN > 0)
                {
                    LangManager.LoadTexts("EN");
                }
                gameObject.GetComponent<TextMesh>().characterSize = textSize_EN;
                gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
            }
            else if (DebugLang == debugLang.DE)
            {
                if (textSize_DE > 0)
                {
                    LangManager.LoadTexts("DE");
                }
                gameObject.GetComponent<TextMesh>().characterSize = textSize_DE;
                gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
            }
            else if (DebugLang == debugLang.FR)
            {
                if (textSize_FR > 0)
                {
                    LangManager.LoadTexts("FR");
                }
                gameObject.GetComponent<TextMesh>().characterSize = textSize_FR;
                gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
            }
            else if (DebugLang == debugLang.IT)
            {
                if (textSize_IT > 0)
                {
                    LangManager.LoadTexts("IT");
                }
                gameObject.GetComponent<TextMesh>().characterSize = textSize_IT;
                gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
            }
            else if (DebugLang == debugLang.PT)
            {
                if (textSize_PT > 0)
                {
                    LangManager.LoadTexts("PT");
                }
                gameObject.GetComponent<TextMesh>().characterSize = textSize_PT;
                gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
            }
            // Reset makes the preview run once for each selection instead of every frame.
            DebugLang = debugLang.NONE;
        }
    }

    // Use this for initialization
    public virtual void Start()
    {
        // LangManager is prepared here, PreloadTexts first and then LoadTexts("ES"), before
        // SetText reads its fields. Moving SetText ahead of these calls would have it read the
        // fields before either runs.
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        SetText();
    }

    /// <summary>
    /// Unlike TextObject.SetText, no size is applied. characterSize stays as set on the TextMesh
    /// until CambiarTexto or the DebugLang preview changes it.
    /// </summary>
    public virtual void SetText()
    {
        gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
    }

    public virtual void CambiarTexto(CodigoTexto _newCodigo)
    {
        // The code is stored before the text is read, so ActualizarTexto looks up the new field. A
        // size at or below zero, or an unlisted language, leaves characterSize unchanged.
        codigoTexto = _newCodigo;
        gameObject.GetComponent<TextMesh>().text = ActualizarTexto();

        String language = _Flags.GetConfigStatus("language");
        if (language == "ES")
        {
            if (textSize_ES > 0)
            {
                gameObject.GetComponent<TextMesh>().characterSize = textSize_ES;
            }
        }
        else if (language == "EU")
        {
            if (textSize_EU > 0)
            {
                gameObject.GetComponent<TextMesh>().characterSize = textSize_EU;
            }
        }
        else if (language == "EN")
        {
            if (textSize_EN > 0)
            {
                gameObject.GetComponent<TextMesh>().characterSize = textSize_EN;
            }
        }
        else if (language == "DE")
        {
            if (textSize_DE > 0)
            {
                gameObject.GetComponent<TextMesh>().characterSize = textSize_DE;
            }
        }
        else if (language == "FR")
        {
            if (textSize_FR > 0)
            {
                gameObject.GetComponent<TextMesh>().characterSize = textSize_FR;
            }
        }
        else if (language == "IT")
        {
            if (textSize_IT > 0)
            {
                gameObject.GetComponent<TextMesh>().characterSize = textSize_IT;
            }
        }
        else if (language == "PT")
        {
            if (textSize_PT > 0)
            {
                gameObject.GetComponent<TextMesh>().characterSize = textSize_PT;
            }
        }
    }

    /// <summary>
    /// Left empty, so the inspector's textSize_ values, -1 by default, are the only sizes used.
    /// </summary>
    public virtual void ActualizaFormato()
    {
    }

    public virtual void Main()
    {
    }
    /// <summary>
    /// LangManager's string for codigoTexto (each CodigoTexto member is named after its LangManager
    /// field), wrapped at maxLineSize when autoSetLines is on.
    /// </summary>
    public string ActualizarTexto()
    {
        // Same reflective lookup as TextObject: a code without a matching public static string
        // field in LangManager throws here.
        string texto = (string)typeof(LangManager).GetField(codigoTexto.ToString()).GetValue(null);
        return autoSetLines ? LangManager.CuadrarTexto(texto, maxLineSize) : texto;
    }
}
