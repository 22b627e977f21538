/*
 * Holds the game's interface, tutorial, hint and credits text as public static strings with
 * Spanish defaults, so any code can read them without a reference. PreloadTexts must run first: it
 * fills a seven-slot table with the Textos component of one resource prefab per language.
 * LoadTexts then picks a slot by language code, copies that component's fields into the statics,
 * and calls SetText on each TextObject found in the scene. GetRandomTip reads the selected
 * component directly, and CuadrarTexto is a standalone word-wrap helper.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LangManager : MonoBehaviour
{
    /// <summary>
    /// Component chosen by the latest LoadTexts call. It is null before any call, and also after a
    /// call whose table slot held null. GetRandomTip dereferences it without a check.
    /// </summary>
    [NonSerialized] static Textos textsObject;
    /// <summary>
    /// Built by PreloadTexts with slots in the order DE, EN, ES, EU, FR, IT, PT. LoadTexts indexes
    /// it with the same order, so the two lists must change together.
    /// </summary>
    [NonSerialized] static Textos[] textosIdiomas;
	/// <summary>
	/// These Spanish values are what callers see until LoadTexts copies a language in. After that,
	/// each static holds the Textos field of the same name.
	/// </summary>
	[NonSerialized] public static string si ="Sí ";
	[NonSerialized] public static string no ="No ";
	
	[NonSerialized] public static string nueva ="Nueva partida ";
	[NonSerialized] public static string continuar ="Continuar ";
	[NonSerialized] public static string guardar ="Guardar ";
	[NonSerialized] public static string cargar ="Cargar ";
	[NonSerialized] public static string completado ="completado ";
	[NonSerialized] public static string opciones ="Opciones ";
    [NonSerialized] public static string salir ="Salir ";
	[NonSerialized] public static string iconosPequenos ="Iconos pequeños ";
	[NonSerialized] public static string iconosGrandes ="Iconos grandes ";
	[NonSerialized] public static string musicaSi ="Música sí ";
	[NonSerialized] public static string musicaNo ="Música no ";
	[NonSerialized] public static string volver ="Volver ";
	[NonSerialized] public static string estasSeguro ="¿Estás seguro de que deseas salir? ";

	
	

    // INDIVIDUALES POR PARTIDA
	[NonSerialized] public static string vacio = "Vacío";
	[NonSerialized] public static string seguroGuardar ="¿Seguro que deseas guardar aquí? ";
	[NonSerialized] public static string empezar ="¿Deseas empezar la partida aquí? ";
	
	[NonSerialized] public static string tutorialDedo = "Toca la pantalla con el lapiz del WiiU GamePad para encontrar los puntos calientes.";
	[NonSerialized] public static string tutorialDedo2 = "Puedes usar, ver, ir o hablar. Las opciones grises no están disponibles. ";
	[NonSerialized] public static string tutorialToca = "Toca la pantalla con el lapiz del WiiU GamePad para continuar. ";
	[NonSerialized] public static string tutorialMover = "Toca donde quieras moverte. ";
	[NonSerialized] public static string tutorialInteractuar = "Podemos interactuar con los personajes. Prueba a hablar con Pereza. ";
	[NonSerialized] public static string tutorialPerezaDormido = "Pereza está durmiendo, encuentra la forma de despertarlo  ";
	[NonSerialized] public static string tutorialInventario = "Los objetos recogidos aparecen en el inventario. Pulsa en el icono para abrirlo  ";
	[NonSerialized] public static string tutorialDespiertaPereza = "¡Muy bien! Pulsa sobre el inventario y arrastra el palo para despertar a Pereza. ";
	[NonSerialized] public static string tutorialDespiertaPereza2 = "Podemos interacuar con el entorno Prueba a usar el palo sobre Pereza. ";
	[NonSerialized] public static string tutorialHablar = "¡Estupendo! Ya estás preparado para interactuar. Prueba a hablar con Pereza. ";
	[NonSerialized] public static string tutorialConversacion1 = "Las conversaciones están basadas en pictogramas. ";
	[NonSerialized] public static string tutorialConversacion2 = "Cada icono es una pregunta a realizar. En el cuadernillo obtendrás la respuesta. ";
	[NonSerialized] public static string tutorialGirar = "Gira el dispositivo  ";
	[NonSerialized] public static string tutorialSoplar = "Sopla al micrófonor  ";
	[NonSerialized] public static string atril = "Cuando logres progresos en el juego la planta libro te dará mensajes. Algunos de ellos contienen pistas. ";
	[NonSerialized] public static string tutoPereza = "Si te sientes perdido siempre podrás acudir a Pereza y pedirle ayuda. ";
	[NonSerialized] public static string tutoLibelulas = "Felicidades, has liberado la primera libélula, usa el collar de tu inventario con ella para capturarla. ";
	[NonSerialized] public static string tutoViento = "Podrás viajar por los Ríos de Alice siguiendo el viento  ";
	[NonSerialized] public static string tutoCollar = "Para preguntar algo a pereza, antes debes tener un objeto por el que preguntar, coge el colgante que está en el árbol. ";
	[NonSerialized] public static string playa = "La marea me dejó unas conchas sin nombre con qué el niño hace un collar de un alfabeto que no entiende el hombre. ";
	[NonSerialized] public static string barrancoEstrellas = "¿Qué vamos a hacer para interpretar el mensaje en morse que lanzan sus casas? ";
	[NonSerialized] public static string barranco = "De niño escuché: 'si no veis nada volved hacia atrás, tomad distancia.' ";
	[NonSerialized] public static string laberitnoFin = "Suena un tambor, retumba en el umbral viene hacia aquí, te atrae como un imán. ";
	[NonSerialized] public static string laberintoMedio = "Cada error en cada intersección no es un paso atrás, es un paso más. ";
	[NonSerialized] public static string volcan = "Haciendo de la música espejo de mi hogar, un manto en los delirios de un chaval. ";
	[NonSerialized] public static string laberintoInicio = "Nube gris riega todo el jardín todas las flores que no probé. ";
	[NonSerialized] public static string cueva = "La marea me dejó arenas de plata que pondré en el reloj del tiempo que no pasa. ";
	[NonSerialized] public static string baldosas = "Si yo recorro de memoria el guión tú ve de puerta en puerta a buscar baldosas amarillas. ";
	[NonSerialized] public static string perros = "Úsame, sin miedo, úsame. ";
	[NonSerialized] public static string buitres = "Tal vez, las paredes ladren ... y el techo empiece a correr, dirán que cayó el gigante y un charco se ha abierto a tus pies. ";
	[NonSerialized] public static string cuerda = "Como un funambulista imbatible leyendo en braille los pasos del siguiente mortal. ";
	[NonSerialized] public static string espejos = "Firmo la paz con el espejo, salgo a bailar con el reflejo  ";
	[NonSerialized] public static string arbol = "La orilla es una jaula, hay muchos gallos de pelea, se dan muerte a garrotazos, una estampa muy goyesca. ";
	[NonSerialized] public static string trastero = "Dientes, púas, filos, no son más que un brillo que se apaga con soplar. ";
	/// <summary>
	/// Defaults are padded with a space on each side; LoadTexts replaces them as-is, padding
	/// included.
	/// </summary>
	[NonSerialized] public static string rotuloPereza = " PEREZA ";
	[NonSerialized] public static string rotuloEmpatia = " EMPATÍA ";
	[NonSerialized] public static string rotuloAracne = " ARACNE Y ATENEA ";
	[NonSerialized] public static string rotuloMentira = " MENTIRA ";
	[NonSerialized] public static string rotuloPaciencia = " PACIENCIA ";
	[NonSerialized] public static string rotuloEnvidia = " ENVIDIA ";
	[NonSerialized] public static string rotuloMusa = " MUSA ";
	/// <summary>
	/// Credits and title text rely on embedded newlines for vertical layout, and LoadTexts replaces
	/// each string whole, newlines included.
	/// </summary>
	[NonSerialized] public static string creditos1 = "Lena Ortue\n\n\nMarco Velli ";
	[NonSerialized] public static string creditos2 = "Unai Berro\nNerea Lasa\nFermín Ocaña ";
	[NonSerialized] public static string creditos3 = "Dario Llanes\nIker Solano\nEneko Marín-Urbe ";
	[NonSerialized] public static string creditos4 = "Aitor Prado\n\n\n\n\nGorka Irazu ";
	[NonSerialized] public static string creditos5 = "banda ejemplo\n\nRoberto Sanz / banda ejemplo\n\nTomás Rivas ";
	[NonSerialized] public static string creditos6 = "Lucía Romero - Production director\nPablo Herrero - Communications\nElena Vidal (Jurídica Ejemplo) - Legal department ";
	[NonSerialized] public static string creditos7 = "Sergio Alcalde ";
	[NonSerialized] public static string creditos8 = "THANKS FOR PLAYING ";
	[NonSerialized] public static string creditos9 = "A Raúl y sus viejos amigos por creer e inspirarnos en este proyecto, a Héctor Salinas, porque con Alice, le devolvemos la confianza que depositó en nosotros.\n\nY a Nuestras familias y amigos, que sin su apoyo y ánimo esto hubiera sido imposible.\n\nA Iñigo Lamas, Óscar Villar, Xabier Ruano, Rosa Ugarte, Luis Navas, Carmen Irazu, Koldo Arrieta, Maite Lasa, Julia Paredes, Clara Hoffner, Leire Zubia, Ander Casals.\n\nEskerrik Asko! ";
	[NonSerialized] public static string titulo1 = "Enviroment and characters design\n\n\n\n\n2D graphics and animation ";
	[NonSerialized] public static string titulo2 = "2D and 3D additional material ";
	[NonSerialized] public static string titulo3 = "Development team ";
	[NonSerialized] public static string titulo4 = "Production director\n\n\n\n\n\n\n\nFX and enviroment sounds ";
	[NonSerialized] public static string titulo5 = "Music composed and recorded by\n\n\nBanda Invitada ( live recorded in 'Teatro Nuevo Alcalá' )\n\n\nLive sound engineer ";
	[NonSerialized] public static string titulo6 = "Estudio Ejemplo ";
	[NonSerialized] public static string titulo7 = "Directed and written by ";
	[NonSerialized] public static string cargando = "CARGANDO .. ";
	[NonSerialized] public static string sobrescribir = "¿Seguro que deseas sobrescribir?";
	[NonSerialized] public static string borrar = "¿Seguro que deseas borrar?";
	[NonSerialized] public static string gameSaved = "Juego guardado";
	[NonSerialized] public static string gameDeleted = "Juego borrado";
	[NonSerialized] public static string avisoCancion = "Nueva canción desbloqueada";
	[NonSerialized] public static string avisoWiimoteOff = "Wiimote desactivado";
	[NonSerialized] public static string avisoWiimoteOn = "Wiimote activado";
	[NonSerialized] public static string avisoMira = "Mira a la pantalla del WiiU GamePad";
	
	/// <summary>
	/// Must run before LoadTexts, which indexes the table built here. Each path is
	/// Traducciones/&lt;platform&gt;/textos&lt;code&gt;, loaded as a GameObject and reduced to its
	/// Textos component. Resources.Load returns null for a missing prefab, and the GetComponent
	/// call on it then throws, so all seven resources have to exist.
	/// </summary>
	public static void PreloadTexts()
	{
        textosIdiomas = new Textos[7];
        string platform = "MOV";
        // The second assignment replaces the first, so every path below uses the PC folder.
        platform = "PC";
        
        textosIdiomas[0] = ((GameObject)(UnityEngine.Resources.Load("Traducciones/"+platform+"/textosDE", typeof(GameObject)))).GetComponent<Textos>();  
        textosIdiomas[1] = ((GameObject)(UnityEngine.Resources.Load("Traducciones/"+platform+"/textosEN", typeof(GameObject)))).GetComponent<Textos>();  
        textosIdiomas[2] = ((GameObject)(UnityEngine.Resources.Load("Traducciones/"+platform+"/textosES", typeof(GameObject)))).GetComponent<Textos>();  
        textosIdiomas[3] = ((GameObject)(UnityEngine.Resources.Load("Traducciones/"+platform+"/textosEU", typeof(GameObject)))).GetComponent<Textos>();  
        textosIdiomas[4] = ((GameObject)(UnityEngine.Resources.Load("Traducciones/"+platform+"/textosFR", typeof(GameObject)))).GetComponent<Textos>();  
        textosIdiomas[5] = ((GameObject)(UnityEngine.Resources.Load("Traducciones/"+platform+"/textosIT", typeof(GameObject)))).GetComponent<Textos>();  
        textosIdiomas[6] = ((GameObject)(UnityEngine.Resources.Load("Traducciones/"+platform+"/textosPT", typeof(GameObject)))).GetComponent<Textos>();  
    }
    /// <summary>
    /// Selects a language by two-letter code and publishes it. For example, "EU" picks slot 3. Any
    /// unlisted code such as "JA", and null as well, falls to the default branch and gets English
    /// (slot 1). Throws if PreloadTexts has not built the table yet.
    /// </summary>
    public static void LoadTexts(string langId)
    {
        // Cleared first, so a null table slot leaves it null rather than keeping the previous
        // language's object.
        textsObject = null;
        switch(langId) {
            case "DE" : textsObject = textosIdiomas[0]; break;
            case "EN" : textsObject = textosIdiomas[1]; break;
            case "ES" : textsObject = textosIdiomas[2]; break;
            case "EU" : textsObject = textosIdiomas[3]; break;
            case "FR" : textsObject = textosIdiomas[4]; break;
            case "IT" : textsObject = textosIdiomas[5]; break;
            case "PT" : textsObject = textosIdiomas[6]; break;
            default:    textsObject = textosIdiomas[1]; break;
        }
        // When the slot holds no component, only this message is printed: every static keeps its
        // previous value and no TextObject is refreshed.
        if(textsObject==null) print ("Error al cargar textos : textos" + langId);
        else {
            si = textsObject.si;
            no = textsObject.no;
        
       
            nueva = textsObject.nueva;
            continuar  = textsObject.continuar;
            guardar  = textsObject.guardar;
            cargar  = textsObject.cargar;
            completado  = textsObject.completado;
	        opciones  = textsObject.opciones;
            salir  = textsObject.salir;
	        iconosPequenos  = textsObject.iconosPequenos;
	        iconosGrandes  = textsObject.iconosGrandes;
	        musicaSi  = textsObject.musicaSi;
	        musicaNo  = textsObject.musicaNo;
	        volver  = textsObject.volver;
	        estasSeguro = textsObject.estasSeguro;
            vacio  = textsObject.vacio;
	        seguroGuardar  = textsObject.seguroGuardar;
	        empezar  = textsObject.empezar;
            tutorialDedo = textsObject.tutorialDedo;
	        tutorialDedo2 = textsObject.tutorialDedo2;
	        tutorialToca = textsObject.tutorialToca;
	        tutorialMover = textsObject.tutorialMover;
	        tutorialInteractuar  = textsObject.tutorialInteractuar;
	        tutorialPerezaDormido  = textsObject.tutorialPerezaDormido;
	        tutorialInventario  = textsObject.tutorialInventario;
	        tutorialDespiertaPereza  = textsObject.tutorialDespiertaPereza;
	        tutorialDespiertaPereza2  = textsObject.tutorialDespiertaPereza2;
	        tutorialHablar  = textsObject.tutorialHablar;
	        tutorialConversacion1  = textsObject.tutorialConversacion1;
	        tutorialConversacion2  = textsObject.tutorialConversacion2;
	        tutorialGirar  = textsObject.tutorialGirar;
	        tutorialSoplar  = textsObject.tutorialSoplar;
            atril  = textsObject.atril;
	        tutoPereza  = textsObject.tutoPereza;
	        tutoLibelulas  = textsObject.tutoLibelulas;
	        tutoViento  = textsObject.tutoViento;
	        tutoCollar  = textsObject.tutoCollar;
            playa  = textsObject.playa;
	        barrancoEstrellas  = textsObject.barrancoEstrellas;
	        barranco  = textsObject.barranco;
	        laberitnoFin  = textsObject.laberitnoFin;
	        laberintoMedio  = textsObject.laberintoMedio;
	        volcan  = textsObject.volcan;
	        laberintoInicio  = textsObject.laberintoInicio;
	        cueva  = textsObject.cueva;
	        baldosas  = textsObject.baldosas;
	        perros  = textsObject.perros;
	        buitres  = textsObject.buitres;
	        cuerda  = textsObject.cuerda;
	        espejos  = textsObject.espejos;
	        arbol  = textsObject.arbol;
	        trastero  = textsObject.trastero;
	        rotuloPereza  = textsObject.rotuloPereza;
	        rotuloEmpatia = textsObject.rotuloEmpatia;
	        rotuloAracne  = textsObject.rotuloAracne;
	        rotuloMentira  = textsObject.rotuloMentira;
	        rotuloPaciencia  = textsObject.rotuloPaciencia;
	        rotuloEnvidia  = textsObject.rotuloEnvidia;
	        rotuloMusa  = textsObject.rotuloMusa;
	        creditos1  = textsObject.creditos1;
	        creditos2  = textsObject.creditos2;
	        creditos3  = textsObject.creditos3;
	        creditos4  = textsObject.creditos4;
	        creditos5  = textsObject.creditos5;
	        creditos6  = textsObject.creditos6;
	        creditos7  = textsObject.creditos7;
	        creditos8  = textsObject.creditos8;
	        creditos9  = textsObject.creditos9;
	        titulo1  = textsObject.titulo1;
	        titulo2  = textsObject.titulo2;
	        titulo3  = textsObject.titulo3;
	        titulo4  = textsObject.titulo4;
	        titulo5  = textsObject.titulo5;
	        titulo6  = textsObject.titulo6;
	        titulo7  = textsObject.titulo7;
            cargando  = textsObject.cargando;
            sobrescribir = textsObject.sobrescribir;
            borrar = textsObject.borrar;
            // gameSaved and gameDeleted come from Textos fields with different names,
            // avisoGuardado and avisoBorrado, unlike the statics above.
            gameSaved = textsObject.avisoGuardado;
            gameDeleted = textsObject.avisoBorrado;
            avisoCancion = textsObject.avisoCancion;
            avisoWiimoteOff = textsObject.avisoWiimoteOff;
            avisoWiimoteOn = textsObject.avisoWiimoteOn;
            avisoMira = textsObject.avisoMira;
            print ("Textos cargados : textos" + langId);
            
            // The refresh comes after all assignments, so each SetText call runs once every static
            // holds the new language. FindObjectsOfType returns only active objects, so inactive
            // TextObjects are skipped here.
            TextObject[] tos = GameObject.FindObjectsOfType(typeof(TextObject)) as TextObject[];
            for (int i = 0, cnt = tos.Length; i < cnt; i++)
                tos[i].SetText();  
        }
    }
    /// <summary>
    /// Needs a successful LoadTexts first. Random.Range with int bounds excludes the upper bound,
    /// so with 5 tips the index is 0 to 4. With an empty tip array the index is 0 and the lookup
    /// throws.
    /// </summary>
    public static string GetRandomTip()
    {
        return textsObject.tip[UnityEngine.Random.Range(0,textsObject.tip.Length)];
    }


	/// <summary>
	/// Word wrap at maxLineSize: the space that lets a line pass it becomes a newline. Newlines
	/// already in texto start a new line, and a word longer than a line is not cut.
	/// </summary>
	public static string CuadrarTexto(string texto, int maxLineSize)
	{
		// Works on a char copy and only ever swaps a space for a newline, so the result has the
		// same length as texto. A null texto throws here; an empty one comes back empty.
		char[] letras = texto.ToCharArray();
		// inicioLinea is the index where the current line starts. ultimoEspacio is the last space
		// seen on that line, or -1 when there is none.
		int inicioLinea = 0;
		int ultimoEspacio = -1;
		// With maxLineSize 0 or less, every space after a line's first character becomes a
		// newline.
		for (int i = 0; i < letras.Length; i++) {
			if (letras[i] == '\n') {
				// An existing newline starts a fresh line and forgets the earlier space, so no
				// break is ever placed before it.
				inicioLinea = i + 1;
				ultimoEspacio = -1;
			}
			else if (letras[i] == ' ')
				ultimoEspacio = i;
			else if (i - inicioLinea >= maxLineSize && ultimoEspacio > inicioLinea) {
				// Reached only on a visible character whose offset from the line start has reached
				// maxLineSize, and only if a space lies after the line start; a space at the very
				// start does not count. Trace "aaa bbb ccc" with maxLineSize 5: at i=5 the offset
				// is 5 and the last space is 3, so index 3 becomes a newline and the line restarts
				// at 4. At i=9 the space at 7 is replaced the same way, giving "aaa\nbbb\nccc".
				letras[ultimoEspacio] = '\n';
				// The new line begins just after the replaced space. The resulting line is shorter
				// than maxLineSize, and a word with no earlier space on its line runs past the
				// limit.
				inicioLinea = ultimoEspacio + 1;
				ultimoEspacio = -1;
			}
		}
		return new string(letras);
	}

	public virtual void Main()
	{
	}

}
