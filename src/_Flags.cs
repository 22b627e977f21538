/*
 * Keeps the game's saveable state in static tables of name/value pairs (config settings, object
 * locations and progress flags) and moves them between memory and text files in
 * Application.persistentDataPath. Each table is a flat string array in which an even index holds a
 * name and the next index holds its value. Get methods return the first match, and Set methods
 * take comma-separated lists of names and values. Slot 3 is the running slot: Save writes it,
 * Continue loads it, and SaveSlot copies it into another slot by pointing saveSlot there briefly
 * and back. Config goes to one file for all slots, while objects, flags and the notebook drawing
 * each get one file per slot.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Every member is static, so the state belongs to the whole game rather than to any instance of
/// this component.
/// </summary>
[Serializable]
public class _Flags : MonoBehaviour
{
    [NonSerialized]
    public static int espejoElegido;

    /// <summary>
    /// Slot number used in the file names by SaveObjects, SaveFlags, SaveLibretaFile and Load, and
    /// as the slot SaveConfig and DeleteSaveGame pass to statsManager. SaveSlot and DeleteSaveGame
    /// change it only while they work and set it back to 3 at their end.
    /// </summary>
    [NonSerialized]
    public static int saveSlot = 3;

    [NonSerialized]
    public static bool wiimoteEnabled;

    [NonSerialized]
    public static bool offtvEnabled;

    /// <summary>
    /// Copy of flags taken by DoBackup. It is null until DoBackup runs, and RestoreBackup copies it
    /// back by index, so it must be as long as flags.
    /// </summary>
    [NonSerialized]
    private static string[] initialFlags;

    [NonSerialized]
    private static string[] initialObjects;

    /// <summary>
    /// Name/value pairs written together to aliceConfig.bin for all slots. Entries gameTimeN,
    /// progresoN and flagsProgresoN exist for N 0 to 3. SaveSlot and DeleteSaveGame build these
    /// names from a slot number, so a slot outside 0 to 3 matches no entry and those sets change
    /// nothing.
    /// </summary>
    [NonSerialized]
    public static string[] config = new string[]
    {
        "control",
        "pad",
        "language",
        "",
        "output",
        "tv",
        "actSlot",
        "-1",
        "gameTime0",
        "0",
        "progreso0",
        "0",
        "flagsProgreso0",
        "00000000000000000000000000000000000000",
        "gameTime1",
        "0",
        "progreso1",
        "0",
        "flagsProgreso1",
        "00000000000000000000000000000000000000",
        "gameTime2",
        "0",
        "progreso2",
        "0",
        "flagsProgreso2",
        "00000000000000000000000000000000000000",
        "gameTime3",
        "0",
        "progreso3",
        "0",
        "flagsProgreso3",
        "00000000000000000000000000000000000000",
        "canciones",
        "00000000000000000000",
        "anysongunlocked",
        "false",
        "gameToContinue",
        "false",
        "timesFinished",
        "0",
        "firstSaveId",
        "0"
    };

    /// <summary>
    /// The notebook drawing as a string of "0" and "1" characters, one per pixel. SaveLibreta or
    /// Load fills it, and it is empty when the loaded slot has no drawing file.
    /// </summary>
    [NonSerialized]
    public static string libreta = "";

    /// <summary>
    /// Pairs of an object name and the location holding it; an empty value means the object is in
    /// no location. Lookups pass names through CleanName, so callers may use the icon_ and object_
    /// prefixes.
    /// </summary>
    [NonSerialized]
    public static string[] objects = new string[]
    {
        "libreta",
        "Alice",
        "collar",
        "arbol",
        "arena",
        "",
        "collar_conchas",
        "",
        "collar_conchas_completo",
        "",
        "comida",
        "atalayaInterior",
        "gafas",
        "laberintoSalida",
        "mando",
        "trastero",
        "manilla_roja",
        "trastero",
        "manivela",
        "salaDeMaquinas",
        "mascara",
        "trastero",
        "tubo",
        "salaDeMaquinas",
        "palo",
        "arbol",
        "piedra",
        "laberintoEntrada",
        "vaso",
        "arbol",
        "vaso_agua",
        "",
        "vaso_agua_falso",
        "",
        "vela",
        "laberintoEntrada",
        "disquette",
        "",
        "",
        ""
    };

    /// <summary>
    /// Progress flags as string pairs: "true"/"false", counters, and digit strings that other
    /// methods read and write one character at a time. A value must hold no comma, which
    /// SetFlagValue splits on, and no "=", which the file lines are split on.
    /// </summary>
    [NonSerialized]
    public static string[] flags = new string[]
    {
        "level",
        "normal",
        "entry",
        "puerta",
        "location",
        "dormitorio",
        "miniGameFloresTerminado",
        "false",
        "miniGameTelaTerminado",
        "false",
        "miniGameCablesTerminado",
        "false",
        "miniGameConchasTerminado",
        "false",
        "miniGameCandadoTerminado",
        "false",
        "miniGameVentanasTerminado",
        "false",
        "miniGameRuedasTerminado",
        "false",
        "miniGameMonosTerminado",
        "false",
        "miniGameCeldaTerminado",
        "false",
        "miniGameVaporTerminado",
        "false",
        "miniGameLaberintoTerminado",
        "false",
        "haCogidoCollar",
        "false",
        "perezaDespierta",
        "false",
        "florDespierta",
        "false",
        "florLabDespierta",
        "false",
        "velasEncendidas",
        "false",
        "haCogidoArena",
        "false",
        "haCogidoVela",
        "false",
        "tuberiaMovida",
        "false",
        "ventiladorActivo",
        "false",
        "manijaAzulActiva",
        "false",
        "manijaRojaActiva",
        "false",
        "miniGameCelda",
        "0",
        "miniGameTela",
        "0",
        "miniGameVentanas",
        "0",
        "miniGameSalaMaquinas",
        "0",
        "collarColocadoRueda",
        "false",
        "miniGameVapor",
        "0",
        "miniGameEnvidia",
        "0",
        "miniGameMonos",
        "0",
        "miniGameBuitres",
        "0",
        "miniGameEquilibrioTerminado",
        "false",
        "mascaraColocada",
        "false",
        "libelulaEnvidia",
        "0",
        "libelulaArpa",
        "0",
        "libelulaAracne",
        "0",
        "libelulaMonos",
        "0",
        "triggerStatus",
        "000000000000000000000000000000000000",
        "newGame",
        "false",
        "perrosDistraidos",
        "false",
        "atril_0",
        "false",
        "atril_1",
        "false",
        "atril_2",
        "false",
        "atril_3",
        "false",
        "atril_4",
        "false",
        "atril_5",
        "false",
        "atril_6",
        "false",
        "atril_7",
        "false",
        "atril_8",
        "false",
        "atril_9",
        "false",
        "atril_10",
        "false",
        "atril_11",
        "false",
        "atril_12",
        "false",
        "atril_13",
        "false",
        "atril_14",
        "false",
        "atril_15",
        "false",
        "conversaciones_0",
        "1000000000011111000000000000000000000000000000000000000000",
        "conversacionesPerezaLeidas",
        "0000000000000000000000000000000000000000000000000000000000",
        "conversaciones_1",
        "111",
        "conversaciones_2",
        "11",
        "conversaciones_3",
        "1110111011",
        "conversaciones_4",
        "111",
        "conversaciones_5",
        "11",
        "escenaLibBarranco",
        "false",
        "edificiosEncendidos",
        "0",
        "disquetteMetido",
        "false",
        "disquetteCogido",
        "false",
        "colganteColocadoRueda",
        "false",
        "libretaConversaciones",
        "0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000",
        "telaActiva",
        "false",
        "tutoCaminos",
        "false",
        "ventanasEncendidas",
        "",
        "ninoplaya_collar",
        "false",
        "caidaPrecipicio",
        "false",
        "forceRoomColor",
        "false",
        "progresConvStatus",
        "00000000000",
        "gameEnded",
        "false",
        "mascaraLiberada",
        "false",
        "randomId",
        "0"
    };

    /// <summary>
    /// Save and SaveSlot write nothing while the "location" flag equals one of these names.
    /// </summary>
    [NonSerialized]
    private static string[] unsafeLevels = new string[]
    {
        "dormitorio",
        "laberinto1",
        "laberinto2",
        "laberinto3",
        "laberinto4",
        "laberinto5",
        "laberinto6",
        "laberinto7",
        "laberinto8",
        "laberinto9",
        "laberinto10",
        "laberinto18"
    };

    [NonSerialized]
    private static int longBloqueMemoriaWiiU = 32;

    /// <summary>
    /// Resource paths of the notebook pages, indexed by the same id as the digits of
    /// "libretaConversaciones". GetPaginaLibreta loads the sprite at one of these paths.
    /// </summary>
    [NonSerialized]
    public static string[] pathsLibreta = new string[]
    {
        "Conversaciones/Pereza/obj_colgante/libreta_libelula 1",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/colgante_completarhuecos",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/obj_libelulavolcan/libelula_acercandose_arpa",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/obj_libelulavolcan/libelula_entrandoarpa",
        "Conversaciones/Pereza/scn_volcan/obj_flormarchita/imagen_flor_marchita",
        "Conversaciones/Pereza/scn_volcan/obj_vasovacio/flores_marchitandose",
        "Conversaciones/Pereza/scn_volcan/obj_flor/flores_solucion",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/obj_libelulacueva/libelula_telarana",
        "Conversaciones/Pereza/scn_cuevadentro/obj_colmena/panal",
        "Conversaciones/Pereza/scn_cuevadentro/obj_atenea/esperarqueateneasedistraiga",
        "Conversaciones/Pereza/scn_cuevadentro/obj_relojarena/mano_arena_reloj",
        "Conversaciones/Pereza/scn_cuevadentro/obj_telarana/telarana_funcionamiento1",
        "Conversaciones/Pereza/scn_cuevadentro/obj_telarana/telarana_funcionamiento2",
        "Conversaciones/Pereza/scn_cuevadentro/obj_telarana/telarana_funcionamiento3",
        "Conversaciones/Pereza/scn_cuevadentro/1 scn_cuevalaberinto_sin_velas/imagen_laberinto",
        "Conversaciones/Pereza/scn_cuevadentro/2 scn_cuevalaberinto/tambores",
        "Conversaciones/Pereza/scn_cuevadentro/3 scn_cuevalaberinto/laberinto_solucion",
        "Conversaciones/Pereza/scn_playa/obj_arena/imagen_arena",
        "Conversaciones/Pereza/scn_playa/obj_collarconchascompleto/collar_candado",
        "Conversaciones/Pereza/scn_playa/obj_nino/ninoplaya_collar",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/obj_libelulaenvidia/libelula_edificios",
        "Conversaciones/Pereza/scn_barranco/1 obj_edificio/imagen_edificio",
        "Conversaciones/Pereza/scn_barranco/2 obj_edificio/antenas_barranco",
        "Conversaciones/Pereza/scn_barranco/3 obj_edificio/edificios_solucion",
        "Conversaciones/Pereza/scn_barranco/obj_estrellas/Estrellas",
        "Conversaciones/Pereza/scn_barranco/obj_ninoBarranco/imagen_nino_barranco_sol",
        "Conversaciones/Pereza/scn_barranco/obj_ninoBarranco/nino_telescopio_feliz",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/obj_libelulaazul/libelula_espejo",
        "Conversaciones/Pereza/scn_espejos/obj_mentira/obj_mascara/mascara_trastero",
        "Conversaciones/Pereza/scn_espejos/obj_mentira/obj_mando/apagar_luces_mandocoche",
        "Conversaciones/Pereza/scn_espejos/obj_espejo/espejocorrecto",
        "Conversaciones/Pereza/scn_espejos/obj_mentira/resucita_mentira",
        "Conversaciones/Pereza/scn_salademaquinas/obj_manilla/berrar_puerta",
        "Conversaciones/Pereza/scn_salademaquinas/obj_engranajes/tuberia",
        "Conversaciones/Pereza/scn_salademaquinas/obj_manilla_roja/vapor",
        "Conversaciones/Pereza/scn_salademaquinas/obj_ventilador/cables_solucion",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/obj_libelulaenvidia/falta_imagen",
        "Conversaciones/Pereza/scn_salademaquinas/obj_envidia/envidia_libelula",
        "Conversaciones/Pereza/scn_salademaquinas/obj_envidia/envidia_niebla",
        "Conversaciones/Pereza/scn_salademaquinas/obj_envidia/envidia_niebla2",
        "Conversaciones/Pereza/scn_atalayadentro/obj_perros/palo_perros",
        "Conversaciones/Pereza/obj_buitre/1 obj_buitre/atalaya_funcionamiento",
        "Conversaciones/Pereza/obj_buitre/1 obj_cuerda/equilibrio_funcionamiento1",
        "Conversaciones/Pereza/obj_buitre/1 obj_cuerda/equilibrio_funcionamiento2",
        "Conversaciones/Pereza/obj_buitre/2 obj_buitre/buitretienehambrel",
        "Conversaciones/Pereza/obj_buitre/2 obj_cuerda/equilibrio_solucion",
        "Conversaciones/Pereza/obj_buitre/3 obj_buitre/buitre_cuencocomida",
        "Conversaciones/Pereza/obj_colgante/obj_colgantelibelula/obj_libelulaazul/monotocando",
        "Conversaciones/Pereza/scn_atalayadentro/obj_mono/baldosas_funcionamiento",
        "Conversaciones/Pereza/scn_atalayadentro/obj_mono/1 obj_melodia/baldosas_solucion1",
        "Conversaciones/Pereza/scn_atalayadentro/obj_mono/2 obj_melodia/baldosas_solucion2",
        "Conversaciones/Pereza/scn_atalayadentro/obj_mono/3 obj_melodia/baldosas_solucion3",
        "Conversaciones/Pereza/scn_atalayadentro/obj_mono/4 obj_melodia/baldosas_solucion4",
        "Conversaciones/Pereza/scn_gigante/obj_colgantelibelula/colgante_ruedas",
        "Conversaciones/Pereza/scn_gigante/1 objj_ruleta_falta1/ruedas_3libelulas",
        "Conversaciones/Pereza/scn_gigante/1 objj_ruleta_falta1/ruedas_4libelulas",
        "Conversaciones/Pereza/scn_gigante/1 obj_ruleta_todas/ruedas_funcionamiento",
        "Conversaciones/Pereza/scn_gigante/2 obj_ruleta/rueas_solucion"
    };

    /// <summary>
    /// Achievement ids for GetAchievement, which forwards the number unchanged.
    /// </summary>
    [NonSerialized]
    public static int ACH_TELA = 1;

    [NonSerialized]
    public static int ACH_LABERINTO = 2;

    [NonSerialized]
    public static int ACH_CONCHAS = 3;

    [NonSerialized]
    public static int ACH_ESPEJOS = 4;

    [NonSerialized]
    public static int ACH_BALDOSAS = 5;

    [NonSerialized]
    public static int ACH_BUITRES = 6;

    [NonSerialized]
    public static int ACH_CUERDA = 7;

    [NonSerialized]
    public static int ACH_RUEDAS = 8;

    [NonSerialized]
    public static int ACH_ESTRELLAS = 9;

    [NonSerialized]
    public static int ACH_CABLES = 10;

    [NonSerialized]
    public static int ACH_VAPOR = 11;

    [NonSerialized]
    public static int ACH_CALENDARIO = 12;

    [NonSerialized]
    public static int ACH_TELEFONO = 13;

    [NonSerialized]
    public static int ACH_BONUS_KINITO = 14;

    [NonSerialized]
    public static int ACH_BONUS_DISCO = 15;

    [NonSerialized]
    public static int ACH_CANDADO = 16;

    [NonSerialized]
    public static int ACH_FINAL1 = 17;

    [NonSerialized]
    public static int ACH_FINAL2 = 18;

    [NonSerialized]
    public static int ACH_TUTO = 19;

    [NonSerialized]
    public static int ACH_LIBELULAS = 20;

    /// <summary>
    /// Notebook controller that Travel hides before a scene change. It must be assigned before
    /// Travel runs, because Travel reads it first.
    /// </summary>
    [NonSerialized]
    public static libretaController librObj;

    /// <summary>
    /// Has no initializer, so its id is 0.
    /// </summary>
    [NonSerialized]
    public static int ACH_FLORES;

    /// <summary>
    /// Holds the object GetAchievement finds by name on its first call.
    /// </summary>
    [NonSerialized]
    private static GameObject achievementManager;

    [NonSerialized]
    private static bool padEnabled;

    /// <summary>
    /// Takes element-by-element copies of flags and objects as they are now, so RestoreBackup and
    /// DeleteSaveGame can return to them later.
    /// </summary>
    public static void DoBackup()
    {
        initialFlags = new string[flags.Length];
        for (int i = 0; i < flags.Length; i++)
            initialFlags[i] = flags[i];

        initialObjects = new string[objects.Length];
        for (int i = 0; i < objects.Length; i++)
            initialObjects[i] = objects[i];

        CheckCloudStorage();
    }

    /// <summary>
    /// Copies the backup into the existing arrays by index rather than replacing them, so code
    /// holding these arrays sees the restored values. If DoBackup has not run, initialFlags is null
    /// and this throws.
    /// </summary>
    public static void RestoreBackup()
    {
        for (int i = 0; i < flags.Length; i++)
            flags[i] = initialFlags[i];

        for (int i = 0; i < objects.Length; i++)
            objects[i] = initialObjects[i];
    }

    /// <summary>
    /// Writes the running game: objects and flags go to slot 3's files, then config goes out for
    /// all slots. Unlike SaveSlot, it does not write the drawing file.
    /// </summary>
    public static void Save()
    {
        string location = GetFlagValue("location");
        // Returns before any write while the player is in an unsafe level, so the last saved state
        // stays on disk.
        for (int i = 0; i < unsafeLevels.Length; i++)
        {
            if (location == unsafeLevels[i])
                return;
        }

        // Save always targets slot 3, whatever saveSlot held before.
        saveSlot = 3;
        SaveObjects();
        SaveFlags();
        SaveConfig();
        PrintSlotStatus();
        SaveCloudStorage();
    }

    /// <summary>
    /// Clears slot 3's time, progress and progress digits in config and zeroes its stats. The
    /// config change reaches disk only on the next SaveConfig.
    /// </summary>
    public static void NewGame()
    {
        SetConfigStatus("gameTime3", "0");
        SetConfigStatus("progreso3", "0");
        SetConfigStatus("flagsProgreso3", "00000000000000000000000000000000000000");
        GameObject.Find("StatsManager").GetComponent<statsManager>().SetStats(3, 0F, 0F);
    }

    /// <summary>
    /// Copies the running game (slot 3) into _saveSlot. Example: SaveSlot(1) sets gameTime1 and
    /// progreso1 from gameTime3 and progreso3 and writes objects1.dat, flags1.dat and libreta1.dat.
    /// It then saves config with saveSlot at 1 and finally sets saveSlot back to 3.
    /// </summary>
    public static void SaveSlot(int _saveSlot)
    {
        // Same unsafe-level check as Save: no config entry or file changes there.
        string location = GetFlagValue("location");
        for (int i = 0; i < unsafeLevels.Length; i++)
        {
            if (location == unsafeLevels[i])
                return;
        }

        // The running time and progress of slot 3 are written to its config first, so the slot
        // gets them as they are now, not as the last SaveConfig left them.
        GameObject.Find("StatsManager").GetComponent<statsManager>().SaveAll(3);
        MonoBehaviour.print("SAVING SLOT " + _saveSlot + " GT : " + GetConfigStatus("gameTime3") + " PROG : "
            + GetConfigStatus("progreso3") + " FLAGS : " + GetConfigStatus("flagsProgreso3"));

        SetConfigStatus("gameTime" + _saveSlot, GetConfigStatus("gameTime3"));
        SetConfigStatus("progreso" + _saveSlot, GetConfigStatus("progreso3"));
        SetConfigStatus("flagsProgreso" + _saveSlot, "00000000000000000000000000000000000000");

        GameObject.Find("StatsManager").GetComponent<statsManager>().SetStats(_saveSlot,
            UnityBuiltins.parseFloat(GetConfigStatus("gameTime3")),
            UnityBuiltins.parseFloat(GetConfigStatus("progreso3")));

        // The slot ends up with slot 3's progress digits.
        SetConfigStatus("flagsProgreso" + _saveSlot, GetConfigStatus("flagsProgreso3"));

        // The file writers read saveSlot, so it points at the target slot for these calls and
        // returns to 3 afterwards.
        saveSlot = _saveSlot;
        SaveObjects();
        SaveFlags();
        SaveLibretaFile();
        SaveConfig();
        SaveCloudStorage();
        saveSlot = 3;
    }

    public static void PrintSlotStatus()
    {
    }

    /// <summary>
    /// Writes one "name=value" line per pair, in table order. File.CreateText replaces any earlier
    /// file, and Load reads the lines back by position.
    /// </summary>
    public static void SaveObjects()
    {
        StreamWriter streamWriter = File.CreateText(Application.persistentDataPath + "/objects" + saveSlot + ".dat");
        for (int i = 0; i < objects.Length; i += 2)
            streamWriter.WriteLine(objects[i] + "=" + objects[i + 1]);

        streamWriter.Close();
    }

    /// <summary>
    /// Same format as SaveObjects, for the flags table.
    /// </summary>
    public static void SaveFlags()
    {
        StreamWriter streamWriter = File.CreateText(Application.persistentDataPath + "/flags" + saveSlot + ".dat");
        for (int i = 0; i < flags.Length; i += 2)
            streamWriter.WriteLine(flags[i] + "=" + flags[i + 1]);

        streamWriter.Close();
    }

    /// <summary>
    /// Returns the saved location of a slot, or an empty string when the slot has no flags file. A
    /// slot cleared by DeleteSaveGame also reads as empty, since its location is written empty.
    /// </summary>
    public static string GetSlotStatus(int _slotId)
    {
        string location = "";
        if (File.Exists(Application.persistentDataPath + "/flags" + _slotId + ".dat"))
        {
            StreamReader streamReader = new StreamReader(Application.persistentDataPath + "/flags" + _slotId + ".dat");
            // Only the third line of the flags file is used; given the table order this is the
            // "location" entry, so moving entries in flags changes what this returns. A file with
            // fewer than three lines reads as a missing slot.
            for (int i = 0; i < 3; i++)
            {
                string line = streamReader.ReadLine();
                if (i == 2 && line != null)
                {
                    // A third line without "=" has no parts[1], so the index throws.
                    string[] parts = line.Split("="[0]);
                    location = parts[1];
                }
            }
            streamReader.Close();
        }

        return location;
    }

    /// <summary>
    /// Coroutine that overwrites a slot's files with the backed-up tables and zeroed config
    /// entries, resets that slot's stats, and then brings back the running game's tables.
    /// Throughout its half-second wait, saveSlot, flags and objects hold the cleared slot's values,
    /// not the running game's.
    /// </summary>
    public static IEnumerator DeleteSaveGame(int _slotId)
    {
        saveSlot = _slotId;
        // Puts objects and flags back to the copy taken by DoBackup before the cleared slot is
        // written, and the running game's tables back once it is. DoBackup must have run first,
        // or initialFlags is null.
        string[] runningFlags = (string[]) flags.Clone();
        string[] runningObjects = (string[]) objects.Clone();
        RestoreBackup();
        SetConfigStatus("gameTime" + saveSlot, "0");
        SetConfigStatus("progreso" + saveSlot, "00");
        SetConfigStatus("flagsProgreso" + saveSlot, "00000000000000000000000000000000000000");
        GameObject.Find("StatsManager").GetComponent<statsManager>().ResetSlot(saveSlot);
        // Clearing location is what makes GetSlotStatus report the slot as empty.
        SetFlagValue("location", string.Empty);
        yield return new WaitForSeconds(0.5f);
        SaveObjects();
        SaveFlags();
        SaveConfig();
        PrintSlotStatus();
        // Assigns the clones taken before, so after this flags and objects are new array objects.
        flags = runningFlags;
        objects = runningObjects;
        saveSlot = 3;
    }

    /// <summary>
    /// The same config reset as NewGame, without the statsManager call.
    /// </summary>
    public static void StartNewGame()
    {
        SetConfigStatus("gameTime3", "0");
        SetConfigStatus("progreso3", "00");
        SetConfigStatus("flagsProgreso3", "00000000000000000000000000000000000000");
    }

    /// <summary>
    /// Loads the running slot 3.
    /// </summary>
    public static void Continue()
    {
        MonoBehaviour.print("AP DATA PATH : " + Application.persistentDataPath);
        saveSlot = 3;
        Load();
    }

    /// <summary>
    /// Replaces objects and flags with the slot's files by position, names included. It stops at
    /// the end of a shorter file and leaves later entries as they were. It then makes the loaded
    /// slot the running game: flagsProgreso3 gets the slot's digits, and slot 3's stats get the
    /// slot's time and progress. These come from the config table in memory, so ReadConfig must
    /// have run for them to match the disk.
    /// </summary>
    public static void Load()
    {
        string line = null;
        StreamReader streamReader = new StreamReader(Application.persistentDataPath + "/objects" + saveSlot + ".dat");
        if (streamReader != null)
            MonoBehaviour.print("EXISTO !!!!!!!");

        for (int i = 0; i < objects.Length; i += 2)
        {
            line = streamReader.ReadLine();
            if (line == null) break;
            // Each line must read "name=value". A value is cut at a second "=", and a line without
            // "=" has no parts[1], so the index throws.
            string[] parts = line.Split("="[0]);
            objects[i] = parts[0];
            objects[i + 1] = parts[1];
        }

        streamReader.Close();
        streamReader = new StreamReader(Application.persistentDataPath + "/flags" + saveSlot + ".dat");

        for (int i = 0; i < flags.Length; i += 2)
        {
            line = streamReader.ReadLine();
            if (line == null) break;
            string[] parts = line.Split("="[0]);
            flags[i] = parts[0];
            flags[i + 1] = parts[1];
        }

        streamReader.Close();
        // The drawing has its own file, written by SaveLibreta once the player has drawn and by SaveSlot.
        libreta = string.Empty;
        if (File.Exists(Application.persistentDataPath + "/libreta" + saveSlot + ".dat"))
        {
            streamReader = new StreamReader(Application.persistentDataPath + "/libreta" + saveSlot + ".dat");
            libreta = streamReader.ReadLine();
            streamReader.Close();
        }
        SetConfigStatus("flagsProgreso3", GetConfigStatus("flagsProgreso" + saveSlot));
        GameObject.Find("StatsManager").GetComponent<statsManager>().SetStats(3,
            UnityBuiltins.parseFloat(GetConfigStatus("gameTime" + saveSlot)),
            UnityBuiltins.parseFloat(GetConfigStatus("progreso" + saveSlot)));
    }

    /// <summary>
    /// Maps the talker to its flag, from "conversaciones_0" to "conversaciones_5", and returns the
    /// one character at convId. For example, convId 0 of Pereza gives "1" with the starting string.
    /// Generico gets an empty string. convId must be below the string's length: "conversaciones_1"
    /// has three digits, so its ids run 0 to 2.
    /// </summary>
    public static string GetConversationFlag(TalkerId _tId, int convId)
    {
        string flagName = "conversaciones_";
        if (_tId == TalkerId.Pereza)
            flagName += "0";
        else if (_tId == TalkerId.Arpa)
            flagName += "1";
        else if (_tId == TalkerId.Atenea)
            flagName += "2";
        else if (_tId == TalkerId.NinyoPlaya)
            flagName += "3";
        else if (_tId == TalkerId.NinyoBarranco)
            flagName += "4";
        else if (_tId == TalkerId.Mentira)
            flagName += "5";
        else if (_tId == TalkerId.Generico)
            return string.Empty;

        string flagValue = GetFlagValue(flagName);
        return "" + flagValue[convId];
    }

    /// <summary>
    /// Returns "0" or "1", the read mark of Pereza's conversation convId; every mark starts at "0".
    /// </summary>
    public static string GetPerezaFlag(int convId)
    {
        string flagValue = GetFlagValue("conversacionesPerezaLeidas");
        return "" + flagValue[convId];
    }

    /// <summary>
    /// Takes comma-separated names and values paired by position: ("a,b", "1,2") sets a to 1 and b
    /// to 2. Each name needs a value at the same index. Names go through CleanName and values do
    /// not. A name that matches nothing is skipped, and every matching pair is changed, not only
    /// the first.
    /// </summary>
    public static void SetConfigStatus(string _name, string status)
    {
        string cleanName = CleanName(_name);
        string[] names = cleanName.Split(","[0]);
        string[] values = status.Split(","[0]);
        for (int i = 0; i < names.Length; i++)
        {
            for (int j = 0; j < config.Length; j += 2)
            {
                if (config[j] == names[i])
                    config[j + 1] = values[i];
            }
        }
    }

    /// <summary>
    /// Returns the value of the first pair whose name matches after CleanName, or null when none
    /// does.
    /// </summary>
    public static string GetConfigStatus(string _name)
    {
        string cleanName = CleanName(_name);
        for (int i = 0; i < config.Length; i += 2)
        {
            if (config[i] == cleanName)
                return config[i + 1];
        }

        return null;
    }

    /// <summary>
    /// Writes the whole config table, all slots at once, to aliceConfig.bin, replacing the file.
    /// Config entries changed since the last call reach disk only here.
    /// </summary>
    public static void SaveConfig()
    {
        GameObject.Find("StatsManager").GetComponent<statsManager>().SaveAll(saveSlot);
        StreamWriter streamWriter = File.CreateText(Application.persistentDataPath + "/aliceConfig.bin");
        for (int i = 0; i < config.Length; i += 2)
            streamWriter.WriteLine(config[i] + "=" + config[i + 1]);

        streamWriter.Close();
    }

    /// <summary>
    /// Fills config from aliceConfig.bin. When the file is missing it only prints a message, and
    /// the table keeps whatever values it holds. wiimoteEnabled is set to false either way.
    /// </summary>
    public static void ReadConfig()
    {
        wiimoteEnabled = false;
        string line = null;
        if (!File.Exists(Application.persistentDataPath + "/aliceConfig.bin")) MonoBehaviour.print(" **--- CONFIG NO ENCONTRADO");
        else
        {
            StreamReader streamReader = new StreamReader(Application.persistentDataPath + "/aliceConfig.bin");

            // Config entries are overwritten by position rather than by name, so the file order
            // must match the table. A file with fewer lines replaces only the entries it holds.
            for (int i = 0; i < config.Length; i += 2)
            {
                line = streamReader.ReadLine();
                if (line == null) break;
                // Same line format as Load: each line must hold "=".
                string[] parts = line.Split("="[0]);
                config[i] = parts[0];
                config[i + 1] = parts[1];
            }
            streamReader.Close();
        }
    }

    /// <summary>
    /// Uses the same comma pairing as SetConfigStatus: ("icon_vela", "arbol") puts vela at arbol.
    /// Only memory changes; the file is written by the next SaveObjects.
    /// </summary>
    public static void SetObjectLocation(string _name, string location)
    {
        string cleanName = CleanName(_name);
        string[] names = cleanName.Split(","[0]);
        string[] locations = location.Split(","[0]);

        for (int i = 0; i < names.Length; i++)
        {
            for (int j = 0; j < objects.Length; j += 2)
            {
                if (objects[j] == names[i])
                    objects[j + 1] = locations[i];
            }
        }
    }

    /// <summary>
    /// Makes the same table change as SetObjectLocation. Neither method writes to disk.
    /// </summary>
    public static void SetObjectLocationNoSave(string _name, string location)
    {
        string cleanName = CleanName(_name);
        string[] names = cleanName.Split(","[0]);
        string[] locations = location.Split(","[0]);

        for (int i = 0; i < names.Length; i++)
        {
            for (int j = 0; j < objects.Length; j += 2)
            {
                if (objects[j] == names[i])
                    objects[j + 1] = locations[i];
            }
        }
    }

    /// <summary>
    /// Returns where an object is: an empty string when it is in no location, or null for an
    /// unknown name.
    /// </summary>
    public static string GetObjectLocation(string _name)
    {
        string cleanName = CleanName(_name);
        for (int i = 0; i < objects.Length; i += 2)
        {
            if (objects[i] == cleanName)
                return objects[i + 1];
        }

        return null;
    }

    /// <summary>
    /// Removes every "object_" and then every "icon_" anywhere in the name, so "icon_object_palo"
    /// becomes "palo".
    /// </summary>
    public static string CleanName(string _name)
    {
        string cleanName = _name.Replace("object_", string.Empty);
        return cleanName.Replace("icon_", string.Empty);
    }

    /// <summary>
    /// Turns the texture into the drawing string and writes it to saveSlot's file at once. GetPixel
    /// needs the texture to be readable.
    /// </summary>
    public static void SaveLibreta(Texture2D _inTexture)
    {
        libreta = string.Empty;
        // Builds one character per pixel, row by row: "1" when alpha is above zero, otherwise
        // "0". A 64×64 texture gives 4096 characters.
        for (int i = 0; i < _inTexture.height; i++)
        {
            for (int j = 0; j < _inTexture.width; j++)
            {
                if (_inTexture.GetPixel(j, i).a > 0f)
                    libreta += "1";
                else
                    libreta += "0";
            }
        }

        SaveLibretaFile();
    }

    // Writes the drawing kept in libreta to the file of saveSlot, as SaveObjects and SaveFlags do
    // for their tables.
    public static void SaveLibretaFile()
    {
        StreamWriter streamWriter = File.CreateText(Application.persistentDataPath + "/libreta" + saveSlot + ".dat");
        streamWriter.WriteLine(libreta);
        streamWriter.Close();
    }

    /// <summary>
    /// Returns the drawing as last loaded or saved; empty when there is none.
    /// </summary>
    public static string ReadLibreta()
    {
        return libreta;
    }

    /// <summary>
    /// Pairs comma-separated names and values like SetConfigStatus, but uses names as given,
    /// without CleanName. Travel sets two flags at once this way: "entry,location" with
    /// "puerta,dormitorio" gives entry=puerta and location=dormitorio.
    /// </summary>
    public static void SetFlagValue(string name, string _value)
    {
        string[] names = name.Split(","[0]);
        string[] values = _value.Split(","[0]);
        for (int i = 0; i < names.Length; i++)
        {
            for (int j = 0; j < flags.Length; j += 2)
            {
                if (names[i] == flags[j])
                    flags[j + 1] = values[i];
            }
        }
    }

    /// <summary>
    /// Changes the same memory as SetFlagValue. Neither method writes the flags file.
    /// </summary>
    public static void SetFlagValueNoSave(string name, string _value)
    {
        string[] names = name.Split(","[0]);
        string[] values = _value.Split(","[0]);
        for (int i = 0; i < names.Length; i++)
        {
            for (int j = 0; j < flags.Length; j += 2)
            {
                if (names[i] == flags[j])
                    flags[j + 1] = values[i];
            }
        }
    }

    /// <summary>
    /// Returns the value of the first matching name, or null when there is no such flag. Names are
    /// not passed through CleanName, so they must match exactly.
    /// </summary>
    public static string GetFlagValue(string name)
    {
        for (int i = 0; i < flags.Length; i += 2)
        {
            if (name == flags[i])
                return flags[i + 1];
        }

        return null;
    }

    /// <summary>
    /// As an iterator, nothing runs until a caller starts it as a coroutine. It hides the notebook
    /// (x scale zero, detached from its parent, not visible) and asks the main camera to fade out.
    /// After two seconds it records entry and location and loads the scene named by location. The
    /// flags change only in memory.
    /// </summary>
    public static IEnumerator Travel(string entry, string location)
    {
        Vector3 localScale = librObj.transform.localScale;
        localScale.x = 0F;
        librObj.transform.localScale = localScale;
        librObj.transform.parent = null;
        librObj.visible = false;
        // SendMessage expects a FadeOut receiver on the main camera's object; without one Unity
        // logs an error.
        Camera.main.SendMessage("FadeOut");
        yield return new WaitForSeconds(2F);
        // The flags are set after the wait and just before loading, so the new scene reads the
        // entry and location it was loaded for.
        SetFlagValue("entry,location", entry + "," + location);
        Application.LoadLevel(location);
    }

    /// <summary>
    /// Counts how many of four flags have reached their target values: libelulaEnvidia 5,
    /// libelulaArpa 4, libelulaAracne 3 and libelulaMonos 5. The result is 0 to 4. Example: Arpa at
    /// "4" and the others at "2" gives 1. Matching is exact, so a value past its target does not
    /// count.
    /// </summary>
    public static int CuantasLibelulas()
    {
        int count = 0;
        if (GetFlagValue("libelulaEnvidia") == "5")
            count++;
        if (GetFlagValue("libelulaArpa") == "4")
            count++;
        if (GetFlagValue("libelulaAracne") == "3")
            count++;
        if (GetFlagValue("libelulaMonos") == "5")
            count++;
        return count;
    }

    public static void PrintConversations()
    {
        string listing = "public static var pathsLibreta:String[] = [ \n";
        for (int i = 0; i < pathsLibreta.Length; i++)
            listing = listing + " \"" + pathsLibreta[i] + "\",\n";
        listing += "];";
    }

    /// <summary>
    /// Loads the page sprite for a notebook id. An id at or past the end of the list gives null, as
    /// does a path that holds no Sprite.
    /// </summary>
    public static Sprite GetPaginaLibreta(int _convId)
    {
        if (pathsLibreta.Length <= _convId) return null;
        return (Sprite)Resources.Load(pathsLibreta[_convId], typeof(Sprite));
    }

    public static void InitVibration()
    {
    }

    public static void Vibrate()
    {
    }

    /// <summary>
    /// Counts finished games in config, up to 3, using the randomId flag to tell saves apart. The
    /// first finish sets timesFinished to 1 and stores that randomId as firstSaveId. Later finishes
    /// raise the count only when randomId differs from firstSaveId. Example: finishing twice with
    /// id 7 leaves 1; finishing with id 9 then gives 2, and again with 9 gives 3. From 3 on,
    /// nothing changes.
    /// </summary>
    public static void SetFlagsFinJuego()
    {
        string flagValue = GetFlagValue("randomId");
        int timesFinished = UnityBuiltins.parseInt(GetConfigStatus("timesFinished"));
        if (timesFinished <= 2)
        {
            if (timesFinished == 0)
            {
                SetConfigStatus("timesFinished", "1");
                SetConfigStatus("firstSaveId", flagValue);
            }
            else if (timesFinished == 1)
            {
                if (GetConfigStatus("firstSaveId") == flagValue)
                    return;
                SetConfigStatus("timesFinished", "2");
            }
            else
            {
                if (GetConfigStatus("firstSaveId") == flagValue)
                    return;
                SetConfigStatus("timesFinished", "3");
            }
        }
    }

    /// <summary>
    /// Forwards the id by SendMessage to the scene object found by name.
    /// </summary>
    public static void GetAchievement(int _achId)
    {
        MonoBehaviour.print("GETTING ACHIEVEMENT " + _achId);
        // The object is looked up on first use and cached after that. A destroyed cached object
        // compares equal to null in Unity, so it is looked up again.
        if (achievementManager == null) achievementManager = GameObject.Find("SteamManager");
        achievementManager.SendMessage("UnlockAchievementByMessage", _achId);
    }

    public static void CheckCloudStorage()
    {
    }

    public static void SaveCloudStorage()
    {
    }

    public static bool PadEnabled()
    {
        return padEnabled;
    }

    /// <summary>
    /// Sets gamepad mode and links or releases the pointer on the GamePadController of the object
    /// named "camera". Unlike ChangePadMode, it leaves cursor visibility alone.
    /// </summary>
    public static void SetPadMode(bool _padEnabled)
    {
        padEnabled = _padEnabled;
        MonoBehaviour.print("PAD MODE STATUS : " + padEnabled);
        if (padEnabled) GameObject.Find("camera").GetComponent<GamePadController>().LinkPointer();
        else GameObject.Find("camera").GetComponent<GamePadController>().ReleasePointer();
    }

    /// <summary>
    /// Flips gamepad mode and relinks or releases the pointer to match.
    /// </summary>
    public static void ChangePadMode()
    {
        padEnabled = !padEnabled;
        MonoBehaviour.print("PAD MODE STATUS : " + padEnabled);
        if (padEnabled) GameObject.Find("camera").GetComponent<GamePadController>().LinkPointer();
        else GameObject.Find("camera").GetComponent<GamePadController>().ReleasePointer();
        // The system cursor is shown only while the pad is off.
        Screen.showCursor = !padEnabled;
    }

    /// <summary>
    /// Write partner of GetConversationFlag: puts the digit value at position convId of the
    /// talker's "conversaciones_N" string. Generico has no string, so nothing is written for it.
    /// </summary>
    public static void SetConversationFlag(TalkerId _tId, int convId, int value)
    {
        if (_tId == TalkerId.Generico)
            return;
        // TalkerId's order is the N of GetConversationFlag: Pereza 0 ... Mentira 5.
        string flagName = "conversaciones_" + (int)_tId;
        char[] digits = GetFlagValue(flagName).ToCharArray();
        // An id past the end of the talker's string names no conversation: nothing is written.
        if (convId >= digits.Length)
            return;
        // value is stored as its first character: 3 gives '3', but 12 gives '1' and -1 gives '-'.
        digits[convId] = ("" + value)[0];
        SetFlagValue(flagName, new string(digits));
    }

    /// <summary>
    /// Write partner of GetPerezaFlag: marks Pereza's conversation convId as read ("1") in
    /// "conversacionesPerezaLeidas". Unlike "conversaciones_0", this string is never reset.
    /// </summary>
    public static void SetPerezaFlag(int convId)
    {
        char[] digits = GetFlagValue("conversacionesPerezaLeidas").ToCharArray();
        // convId must be below the string's length, or the array index throws.
        digits[convId] = '1';
        SetFlagValue("conversacionesPerezaLeidas", new string(digits));
    }

    /// <summary>
    /// Run when the conversation panel closes: every option opened in it (2) is offered again
    /// (1) next time; locked (0) and finished (3) options stay as they are. codigo is the flag
    /// name "conversaciones_N"; the panel passes "0" for any other talker, which names no flag.
    /// </summary>
    public static void ResetConversationFlags(string codigo)
    {
        string flagValue = GetFlagValue(codigo);
        // A name that is no flag returns null, and the call does nothing.
        if (flagValue == null) return;
        // Example: "1210" becomes "1110"; the 0 and the 1s are untouched.
        SetFlagValue(codigo, flagValue.Replace("2", "1"));
    }

    /// <summary>
    /// Marks notebook page id as shown ("1" in "libretaConversaciones") and records codigo, the
    /// page's image path, as that page's entry in pathsLibreta, which PrintConversations lists.
    /// </summary>
    public static void showConversacion(int id, string codigo)
    {
        char[] digits = GetFlagValue("libretaConversaciones").ToCharArray();
        // id must be below the length of "libretaConversaciones", or the array index throws before
        // the path is recorded.
        digits[id] = '1';
        SetFlagValue("libretaConversaciones", new string(digits));
        // Ids past the end of pathsLibreta leave the list unchanged.
        if (id < pathsLibreta.Length) pathsLibreta[id] = codigo;
    }

    /// <summary>
    /// Config "canciones" holds one digit per song, "1" once unlocked; unlocking any song also
    /// sets "anysongunlocked", which shows the jukebox. Like SetConfigStatus, nothing is written to
    /// disk until the next SaveConfig.
    /// </summary>
    public static void UnlockSong(int id)
    {
        char[] digits = GetConfigStatus("canciones").ToCharArray();
        digits[id] = '1';
        SetConfigStatus("canciones", new string(digits));
        // "anysongunlocked" is set to "true" on every unlock and never cleared here.
        SetConfigStatus("anysongunlocked", "true");
    }

    /// <summary>
    /// True only when the song's digit in config "canciones" is "1".
    /// </summary>
    public static bool SongUnlocked(int id)
    {
        string configStatus = GetConfigStatus("canciones");
        // id must be below the length of "canciones", which starts with 20 digits.
        return "" + configStatus[id] == "1";
    }
}
