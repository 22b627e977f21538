/*
 * Holds the game's Spanish on-screen text as public serialized string fields, so each text can be
 * edited per instance in the Unity Inspector instead of in code. A value saved on the component in
 * a scene or prefab takes precedence over these initializers. The fields fall into groups: menu
 * and dialog labels, tutorial prompts, verse messages tied to places, character banners, credit
 * lines and headings, status notices, and an array of tips. Many literals end in a trailing space.
 */
using UnityEngine;

[System.Serializable]
public class Textos : MonoBehaviour {
	
	/// <summary>
	/// Short labels for menus and yes/no confirmations: new game, continue, save, load and a
	/// completion word.
	/// </summary>
	public string si = "Sí ";
	public string no = "No ";
	public string nueva = "Nueva partida ";
	public string continuar = "Continuar ";
	public string guardar = "Guardar ";
	public string cargar = "Cargar ";
	public string completado = "completado ";
	
	/// <summary>
	/// Options menu labels, including toggles for icon size and for music.
	/// </summary>
	public string opciones = "Opciones ";
	public string salir = "Salir ";
	public string iconosPequenos = "Iconos pequeños ";
	public string iconosGrandes= "Iconos grandes ";
	public string musicaSi = "Música sí ";
	public string musicaNo = "Música no ";
	public string volver = "Volver ";
	
	/// <summary>
	/// Confirmation questions for quitting, for saving in a chosen place and for starting a game
	/// from it, plus the word for empty.
	/// </summary>
	public string estasSeguro = "¿Estás seguro de que deseas salir? ";
	public string vacio = "Vacío";
	public string seguroGuardar = "¿Seguro que deseas guardar aquí? ";
	public string empezar = "¿Deseas empezar la partida aquí? ";
	
	/// <summary>
	/// Tutorial prompts explaining touch exploration, walking, the inventory, waking and talking
	/// with Pereza, and pictogram-based conversations.
	/// </summary>
	public string tutorialDedo = "Mueve el dedo por la pantalla para encontrar los puntos calientes. ";
	public string tutorialDedo2 = "Puedes usar, ver, ir o hablar. Las opciones grises no están disponibles. ";
	public string tutorialToca = "Toca la pantalla para continuar. ";
	public string tutorialMover = "Pulsa donde quieras moverte. ";
	public string tutorialInteractuar = "Podemos interactuar con los personajes. Prueba a hablar con Pereza. ";
	public string tutorialPerezaDormido = "Pereza está durmiendo, encuentra la forma de despertarlo  ";
	public string tutorialInventario = "Los objetos recogidos aparecen en el inventario. Pulsa en el icono para abrirlo. ";
	public string tutorialDespiertaPereza = "¡Muy bien! Pulsa sobre el inventario y arrastra el palo para despertar a Pereza. ";
	public string tutorialDespiertaPereza2 = "Podemos interactuar con el entorno. Prueba a usar el palo sobre Pereza. ";
	public string tutorialHablar = "¡Estupendo! Ya estás preparado para interactuar. Prueba a hablar con Pereza. "; 
	public string tutorialConversacion1 = "Las conversaciones están basadas en pictogramas. ";
	public string tutorialConversacion2 = "Cada icono es una pregunta a realizar. En el cuadernillo obtendrás la respuesta. ";
	/// <summary>
	/// These prompts ask the player to turn the device and to blow into the microphone.
	/// </summary>
	public string tutorialGirar = "Gira el dispositivo.  ";
	public string tutorialSoplar = "Sopla al micrófono.  ";
	/// <summary>
	/// Hints about the book plant, asking Pereza for help, dragonflies, wind travel and the pendant
	/// in the tree.
	/// </summary>
	public string atril = "Cuando logres progresos en el juego la planta libro te dará mensajes. Algunos de ellos contienen pistas. ";
	public string tutoPereza = "Si te sientes perdido siempre podrás acudir a Pereza y pedirle ayuda. ";
	public string tutoLibelulas = "Felicidades, has liberado la primera libélula, usa el collar de tu inventario con ella para capturarla. ";
	public string tutoViento = "Podrás viajar por los Ríos de Alice siguiendo el viento.  ";
	public string tutoCollar = "Para preguntar algo a pereza, antes debes tener un objeto por el que preguntar, coge el colgante que está en el árbol. ";
	
	/// <summary>
	/// Verse messages, one per field, each named after a place such as the beach, ravine,
	/// labyrinth, volcano or cave.
	/// </summary>
	public string playa = "La marea me dejó unas conchas sin nombre con qué el niño hace un collar de un alfabeto que no entiende el hombre. ";
	
	public string barrancoEstrellas = "¿Qué vamos a hacer para interpretar el mensaje en morse que lanzan sus casas? ";
	public string barranco = "De niño escuché: 'si no veis nada volved hacia atrás, tomad distancia.' ";
	
	/// <summary>
	/// Renaming a serialized field such as laberitnoFin drops any value already stored on the
	/// component under the old name, so any reading code must use the name exactly as written.
	/// </summary>
	public string laberitnoFin = "Suena un tambor, retumba en el umbral viene hacia aquí, te atrae como un imán. ";
	public string laberintoMedio = "Cada error en cada intersección no es un paso atrás, es un paso más. ";
	
	public string volcan = "Haciendo de la música espejo de mi hogar, un manto en los delirios de un chaval. ";
	
	public string laberintoInicio = "Nube gris riega todo el jardín todas las flores que no probé. ";
	
	public string cueva = "La marea me dejó arenas de plata que pondré en el reloj del tiempo que no pasa. ";
	
	public string baldosas = "Si yo recorro de memoria el guión tú ve de puerta en puerta a buscar baldosas amarillas. ";
	
	public string perros = "Úsame, sin miedo, úsame. ";
	
	public string buitres = "Tal vez, las paredes ladren ... y el techo empiece a correr, dirán que cayó el gigante y un charco se ha abierto a tus pies. ";
	
	public string cuerda = "Como un funambulista imbatible leyendo en braille los pasos del siguiente mortal. ";
	
	public string espejos = "Firmo la paz con el espejo, salgo a bailar con el reflejo";
	
	public string arbol = "La orilla es una jaula, hay muchos gallos de pelea, se dan muerte a garrotazos, una estampa muy goyesca. ";
	
	public string trastero = "Dientes, púas, filos, no son más que un brillo que se apaga con soplar. ";
	
	/// <summary>
	/// Character name banners, each padded with a space on both sides.
	/// </summary>
	public string rotuloPereza = " PEREZA ";
	public string rotuloEmpatia =" EMPATÍA ";
	public string rotuloAracne = " ARACNE Y ATENEA ";
	public string rotuloMentira = " MENTIRA ";
	public string rotuloPaciencia = " PACIENCIA ";
	public string rotuloEnvidia = " ENVIDIA ";
	public string rotuloMusa = " MUSA ";
	
	
	//Creditos
	public string creditos1 = "Lucía Marno\n\n\nPablo Dertin ";
	/// <summary>
	/// Embedded \n sequences split the credit names across lines, and runs of several \n leave
	/// blank lines between groups of names.
	/// </summary>
	public string creditos2 = "Sergio Valmont\nNerea Oltra\nHugo Resano ";
	public string creditos3 = "Raúl Fenner\nÓscar Liñán\nEneko Barrut ";
	public string creditos4 = "Bruno Alcaide\n\n\n\n\nElena Varga ";
	public string creditos5 = "banda ejemplo\n\nRoberto Salinas / banda ejemplo\n\nMarcos Ribera ";
	public string creditos6 = "Carmen Oliva - Production director\nJulio Benet - Communications\nRosa Almagro (Bufete Ejemplo) - Legal department ";
	public string creditos7 = "Gonzalo Ferraz ";
	/// <summary>
	/// The closing message shown in the credits.
	/// </summary>
	public string creditos8 = "THANKS FOR PLAYING ";
	/// <summary>
	/// A long thank-you paragraph whose sections are separated by double line breaks.
	/// </summary>
	public string creditos9 = "A Nacho y sus vetustos amigos por creer e inspirarnos en este proyecto, a Mario Benedetti, porque con Alice, le devolvemos la confianza que depositó en nosotros.\n\nY a Nuestras familias y amigos, que sin su apoyo y ánimo esto hubiera sido imposible.\n\nA Iker Montoro, Ramón Estela, Unai Ferrero, Paula Garmendi, Luis Cordero, Irene Valdés, Aitor Lasarte, Leire Murua, Olga Renner, Clara Hoffner, Maite Zubiri, Gorka Lamela.\n\nEskerrik Asko! ";
	/// <summary>
	/// Credit section headings; like the entries, they use repeated \n to space headings
	/// vertically.
	/// </summary>
	public string titulo1 = "Enviroment and characters design\n\n\n\n\n2D graphics and animation ";
	public string titulo2 = "2D and 3D additional material ";
	public string titulo3 = "Development team ";
	public string titulo4 = "Production director\n\n\n\n\n\n\n\nFX and enviroment sounds ";
	public string titulo5 = "Music composed and recorded by\n\n\nLos Buenos ( live recorded in 'Teatro Nuevo Alcalá' )\n\n\nLive sound engineer ";
	public string titulo6 = "Pequeño Salto Mortal ";
	public string titulo7 = "Directed and written by ";
	
	
	
	/// <summary>
	/// Loading indicator, followed by labels for overwriting and deleting.
	/// </summary>
	public string cargando = "CARGANDO ... ";
	public string sobrescribir = "";
	public string borrar = "";
	
	/// <summary>
	/// Notices named for saving, deleting and songs.
	/// </summary>
	public string avisoGuardado = "";
	public string avisoBorrado = "";
	public string avisoCancion = "";

	/// <summary>
	/// Notices named for a Wiimote being turned on and off, and one named avisoMira.
	/// </summary>
	public string avisoWiimoteOn = "";
	public string avisoWiimoteOff = "";
	public string avisoMira = "";
	
	/// <summary>
	/// The tip array has no initializer here, so its contents come entirely from the serialized
	/// component data.
	/// </summary>
	public string[] tip;
	
	
	
}
