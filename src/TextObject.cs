/*
 * Shows a localized string on the GameObject's TextMesh, picked by codigoTexto and sized per
 * language. Start calls SetText, which writes the string from ActualizarTexto and then calls
 * CambiarTexto. CambiarTexto writes the string again and applies the textSize_ field for the
 * language code stored in _Flags' "language" setting. ActualizarTexto reads the string by
 * reflection from a LangManager field named after the enum member, and passes it through
 * LangManager.CuadrarTexto when wrapping is on. ActualizaFormato only fills the size and line
 * fields from a fixed table, so they reach the TextMesh on a later SetText or CambiarTexto, while
 * Update gives a one-shot language preview driven by DebugLang.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// ActualizarTexto turns the member into a field name with ToString, so each member must match a
/// public static string field in LangManager exactly, and renaming a member breaks that lookup.
/// Unity stores enum fields by their integer value, so inserting or reordering members changes
/// which text an object already set up in a scene shows.
/// </summary>
public enum CodigoTexto{si,no,nueva,continuar,guardar,cargar,completado,opciones,salir,iconosPequenos,iconosGrandes,musicaSi,musicaNo,volver,estasSeguro,vacio,seguroGuardar,empezar,tutorialDedo,tutorialDedo2,tutorialToca,tutorialMover,tutorialInteractuar,tutorialPerezaDormido,tutorialInventario,tutorialDespiertaPereza,tutorialDespiertaPereza2,tutorialHablar,tutorialConversacion1,tutorialConversacion2,tutorialGirar,tutorialSoplar,atril,tutoPereza,tutoLibelulas,tutoViento,tutoCollar,playa,barrancoEstrellas,barranco,laberitnoFin,laberintoMedio,volcan,laberintoInicio,cueva,baldosas,perros,buitres,cuerda,espejos,arbol,trastero,rotuloPereza,rotuloEmpatia,rotuloAracne,rotuloMentira,rotuloPaciencia,rotuloEnvidia,rotuloMusa,creditos1,creditos2,creditos3,creditos4,creditos5,creditos6,creditos7,creditos8,creditos9,titulo1,titulo2,titulo3,titulo4,titulo5,titulo6,titulo7,cargando,sobrescribir,borrar,gameSaved,gameDeleted,avisoCancion,avisoWiimoteOff,avisoWiimoteOn,avisoMira};
/// <summary>
/// Language override read by Update, where NONE means no preview is pending. The other values match
/// the codes passed to LangManager.LoadTexts and compared in CambiarTexto.
/// </summary>
public enum debugLang{NONE,ES,EU,EN,DE,FR,IT,PT};

[Serializable]
public partial class TextObject : MonoBehaviour
{
    /// <summary>
    /// Chooses both the LangManager field that is displayed and the row of the size table in
    /// ActualizaFormato.
    /// </summary>
    public CodigoTexto codigoTexto;
    /// <summary>
    /// When true, ActualizarTexto hands the string to LangManager.CuadrarTexto with maxLineSize,
    /// and when false the string is shown as stored.
    /// </summary>
    public bool autoSetLines = true;
    /// <summary>
    /// Only read when autoSetLines is true. ActualizaFormato replaces the default 45 with 40 for
    /// most codes.
    /// </summary>
    public int maxLineSize = 45;
    /// <summary>
    /// Character sizes per language. The default -1, or any value at or below zero, makes
    /// CambiarTexto leave the TextMesh's current characterSize as it is for that language.
    /// </summary>
    public float textSize_ES = -1;
    public float textSize_EU = -1;
    public float textSize_EN = -1;
    public float textSize_DE = -1;
    public float textSize_FR = -1;
    public float textSize_IT = -1;
    public float textSize_PT = -1;
    /// <summary>
    /// Set in the inspector during play to preview a language: Update loads it, refreshes text and
    /// size once, then puts this back to NONE.
    /// </summary>
    public debugLang DebugLang = debugLang.NONE;

    // Update is called once per frame
    public virtual void Update()
    {
        // While NONE nothing below runs, so each frame costs only this comparison.
        if (DebugLang != debugLang.NONE)
        {
            if (DebugLang == debugLang.ES)
            {
                // LoadTexts is called only when a positive size is set for the language. The size
                // and text below are assigned either way, so with the default -1 no load happens
                // and the text is read from LangManager as it stands.
                if (textSize_ES > 0)
                {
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
                // Same steps for EU. Each branch pairs its enum value with the matching language
                // code and textSize_ field.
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

            // Clearing the field makes the preview one-shot, since otherwise LoadTexts and the
            // text refresh would repeat every frame.
            DebugLang = debugLang.NONE;
        }
    }

    // Use this for initialization
    public virtual void Start()
    {
        // Text and size are applied once at startup. Later changes to codigoTexto or to the
        // language need another SetText or CambiarTexto call.
        SetText();
    }

    /// <summary>
    /// Writes the text and then lets CambiarTexto write the same text again and apply the
    /// language's size, so this is the call that updates both.
    /// </summary>
    public virtual void SetText()
    {
        gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
        CambiarTexto();
    }

    /// <summary>
    /// Refreshes the text and picks the size field that matches the language code. A code other
    /// than the seven listed, or a size at or below zero, leaves characterSize as it was. For
    /// example, with language "FR" and textSize_FR = 3 the size becomes 3, while textSize_FR = -1
    /// keeps the previous size.
    /// </summary>
    public virtual void CambiarTexto()
    {
        gameObject.GetComponent<TextMesh>().text = ActualizarTexto();
        // Read on every call rather than cached, so a changed language setting is picked up the
        // next time this runs.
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
    /// Fills the seven sizes, autoSetLines and maxLineSize from a fixed table keyed by codigoTexto,
    /// replacing any inspector values. Every branch sets all nine fields, so the result never
    /// depends on earlier values. It does not touch the TextMesh, so call SetText or CambiarTexto
    /// afterwards for the new size and wrapping to show.
    /// </summary>
    public virtual void ActualizaFormato()
    {
        if (codigoTexto == CodigoTexto.rotuloPereza)
        {
            //Formato 
            textSize_ES = 4;
            // The seven rotulo codes turn autoSetLines off, so their strings are shown as stored
            // and the maxLineSize of 40 has no effect for them. Sizes still vary by language:
            // rotuloPereza uses 3 for EU and 4 for the rest.
            textSize_EU = 3;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 4;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = false;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.rotuloEmpatia)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 4;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = false;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.rotuloAracne)
        {
            //Formato 
            textSize_ES = 2;
            textSize_EU = 2;
            textSize_EN = 2;
            textSize_DE = 2;
            textSize_FR = 2;
            textSize_IT = 2;
            textSize_PT = 2;
            autoSetLines = false;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.rotuloMentira)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            // For rotuloMentira, rotuloPaciencia and rotuloMusa only FR drops to 3, while
            // rotuloEnvidia lowers both EU and FR.
            textSize_FR = 3;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = false;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.rotuloPaciencia)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 3;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = false;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.rotuloEnvidia)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 3;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 3;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = false;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.rotuloMusa)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 3;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = false;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.si
            || codigoTexto == CodigoTexto.no
            || codigoTexto == CodigoTexto.nueva
            || codigoTexto == CodigoTexto.continuar
            || codigoTexto == CodigoTexto.guardar
            || codigoTexto == CodigoTexto.cargar
            || codigoTexto == CodigoTexto.completado
            || codigoTexto == CodigoTexto.opciones
            || codigoTexto == CodigoTexto.salir
            || codigoTexto == CodigoTexto.iconosPequenos
            || codigoTexto == CodigoTexto.iconosGrandes
            || codigoTexto == CodigoTexto.musicaSi
            || codigoTexto == CodigoTexto.musicaNo
            || codigoTexto == CodigoTexto.volver
            || codigoTexto == CodigoTexto.estasSeguro
            || codigoTexto == CodigoTexto.vacio
            || codigoTexto == CodigoTexto.seguroGuardar
            || codigoTexto == CodigoTexto.empezar)
        {
            //Formato Pantalla
            textSize_ES = 4;
            // These eighteen codes share one row: size 4 in every language, wrapping on, limit 40.
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 4;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialDedo)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 4;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialDedo2)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 4;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialMover)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 5;
            // Sizes can differ for a single language. Here DE gets 4 while the others get 5.
            textSize_DE = 4;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialToca)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 4;
            textSize_FR = 4;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = true;
            // tutorialToca halves the usual limit, so CuadrarTexto receives 20 instead of 40.
            maxLineSize = 20;
        }
        else if (codigoTexto == CodigoTexto.tutorialInteractuar)
        {
            //Formato 
            textSize_ES = 4.5f;
            // Sizes are floats, so half steps such as 4.5 are allowed. Here only ES is reduced.
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialPerezaDormido)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 4.5f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialInventario)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 4.5f;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialDespiertaPereza)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 4.5f;
            textSize_EN = 5;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialConversacion1)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 4.5f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialConversacion2)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 4.5f;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 4.5f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.atril)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 4.5f;
            textSize_EN = 5;
            textSize_DE = 4.5f;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutoCollar)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 4.5f;
            textSize_EN = 5;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.playa)
        {
            //Formato 
            textSize_ES = 4.5f;
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 4.5f;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 4;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.barrancoEstrellas
            || codigoTexto == CodigoTexto.laberitnoFin
            || codigoTexto == CodigoTexto.laberintoMedio)
        {
            //Formato 
            textSize_ES = 4.5f;
            // Three codes share this row, with 4.5 in every language.
            textSize_EU = 4.5f;
            textSize_EN = 4.5f;
            textSize_DE = 4.5f;
            textSize_FR = 4.5f;
            textSize_IT = 4.5f;
            textSize_PT = 4.5f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.volcan)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 4.5f;
            textSize_DE = 4.5f;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.buitres
            || codigoTexto == CodigoTexto.cuerda)
        {
            //Formato 
            textSize_ES = 4.5f;
            // buitres and cuerda share the same uniform 4.5 row.
            textSize_EU = 4.5f;
            textSize_EN = 4.5f;
            textSize_DE = 4.5f;
            textSize_FR = 4.5f;
            textSize_IT = 4.5f;
            textSize_PT = 4.5f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.espejos)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 4.5f;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 4.5f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.arbol)
        {
            //Formato 
            textSize_ES = 5;
            textSize_EU = 4.5f;
            textSize_EN = 5;
            textSize_DE = 4.5f;
            textSize_FR = 4.5f;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.tutorialGirar)
        {
            //Formato 
            textSize_ES = 4;
            textSize_EU = 4;
            textSize_EN = 4;
            textSize_DE = 3;
            textSize_FR = 4;
            textSize_IT = 4;
            textSize_PT = 4;
            autoSetLines = true;
            // tutorialGirar has the smallest limit in the table, 18 characters, and DE also drops
            // to size 3.
            maxLineSize = 18;
        }
        else if (codigoTexto == CodigoTexto.avisoWiimoteOff)
        {
            //Formato Pantalla
            textSize_ES = 2.7f;
            // The four aviso codes use 2.7 in every language, the smallest size in the table apart
            // from rotuloAracne's 2.
            textSize_EU = 2.7f;
            textSize_EN = 2.7f;
            textSize_DE = 2.7f;
            textSize_FR = 2.7f;
            textSize_IT = 2.7f;
            textSize_PT = 2.7f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.avisoWiimoteOn)
        {
            //Formato Pantalla
            textSize_ES = 2.7f;
            textSize_EU = 2.7f;
            textSize_EN = 2.7f;
            textSize_DE = 2.7f;
            textSize_FR = 2.7f;
            textSize_IT = 2.7f;
            textSize_PT = 2.7f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.avisoCancion)
        {
            //Formato Pantalla
            textSize_ES = 2.7f;
            textSize_EU = 2.7f;
            textSize_EN = 2.7f;
            textSize_DE = 2.7f;
            textSize_FR = 2.7f;
            textSize_IT = 2.7f;
            textSize_PT = 2.7f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.avisoMira)
        {
            //Formato Pantalla
            textSize_ES = 2.7f;
            textSize_EU = 2.7f;
            textSize_EN = 2.7f;
            textSize_DE = 2.7f;
            textSize_FR = 2.7f;
            textSize_IT = 2.7f;
            textSize_PT = 2.7f;
            autoSetLines = true;
            maxLineSize = 40;
        }
        else if (codigoTexto == CodigoTexto.baldosas)
        {
            //Formato Pantalla
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            // baldosas is the only row with a limit of 35.
            maxLineSize = 35;
        }
        else
        {
            // Any code not listed above falls back to size 5 in every language with wrapping at
            // 40. This includes the creditos and titulo entries, tutorialHablar, barranco and
            // cargando.
            textSize_ES = 5;
            textSize_EU = 5;
            textSize_EN = 5;
            textSize_DE = 5;
            textSize_FR = 5;
            textSize_IT = 5;
            textSize_PT = 5;
            autoSetLines = true;
            maxLineSize = 40;
        }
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
        // GetValue(null) reads a static field, and GetField(string) finds only public members. If
        // no field has the member's name, GetField returns null and this line throws, and a field
        // that is not a string fails the cast.
        string texto = (string)typeof(LangManager).GetField(codigoTexto.ToString()).GetValue(null);
        // Uses the current autoSetLines and maxLineSize, so values written by ActualizaFormato
        // take effect on the next call.
        return autoSetLines ? LangManager.CuadrarTexto(texto, maxLineSize) : texto;
    }
}
