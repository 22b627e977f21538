/*
 * Drives the options and save menus through hand-built scene objects. Make fills every null public
 * GameObject or Transform field with a sprite object, and it does so before the component's object
 * is switched on. Click sends MyOnMouseUp and steps the engine once. Each test begins with
 * Host.Fresh, which gives it a new data folder and the first values of the game's static state.
 * Tests that need the started program call BootToBedroom, and Reboot starts again on the same
 * folder to prove what was written. The checks read on-screen texts, _Flags, statsManager, and the
 * .dat and aliceConfig.bin files in the data folder. NoErrors then requires an empty error log.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs J2-J10: options and saves, from the bedroom menu and the pause menu.
public class OptionsAndSavesTests
{
    // ---- The scene: the objects these jobs find by name or tag, with the fields a scene sets ----

    // An object whose component fields are set before it wakes, as a scene loads it.
    static T Make<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var g = new GameObject(name);
        // The object stays inactive while its component is added and filled, so the component only
        // starts up at the SetActive(true) below, with its fields already set.
        g.SetActive(false);
        if (parent != null) g.transform.parent = parent;
        T c = g.AddComponent<T>();
        // Only public instance fields are covered. A field that is already non-null is kept; each
        // null GameObject or Transform field gets its own unparented object named after the field.
        foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform)))
            {
                var part = new GameObject(f.Name, typeof(SpriteRenderer));
                f.SetValue(c, f.FieldType == typeof(GameObject) ? part : part.transform);
            }
        // The caller's set-up runs after the automatic filling, so it can replace any of those
        // parts.
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    static T Part<T>(string name) where T : Component =>
        new GameObject(name, typeof(MeshRenderer), typeof(T)).GetComponent<T>();

    /// <summary>
    /// An animation with a dummy, a 4×4 texture, and a four-vertex mesh. It has five sequence
    /// entries and eight exposure entries built from names, such as "abrir,false,500,1".
    /// </summary>
    static animation Anim(string name, Transform parent = null) => Make<animation>(name, a =>
    {
        a.dummy = new GameObject(name + "Dummy", typeof(SpriteRenderer));
        a.gameObject.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(4, 4);
        a.gameObject.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[4], uv = new Vector2[4] };
        a.gameObject.AddComponent<AnimationSecuence>().secuences = new[] { "0", "0", "0", "0", "0" };
        a.sheetData = "0,0,4,4,0,0";
        a.sheetExposure = new[] { "abrir", "cerrar", "a", "b", "c", "d", "e", "f" }.Select(n => n + ",false,500,1").ToArray();
    }, parent);

    // The objects every menu finds: the sound channels and the stats.
    static statsManager Menus()
    {
        var fx = Make<fxPlayer>("_fxPlayer");
        // The sixteen channels become children of _fxPlayer after Make has already switched that
        // object on.
        for (int i = 0; i < 16; i++)
            new GameObject("canal" + i, typeof(AudioSource), typeof(fxPlayerCanal)).transform.parent = fx.transform;
        return Make<statsManager>("StatsManager");
    }

    // A level's camera with its notice, the loading screen, and Alice.
    static Alice Level()
    {
        // The loading screen is parented under a new Background object and has no cameras.
        Make<loadingScreen>("loadingScreen", l =>
        {
            l.gameObject.AddComponent<SpriteRenderer>();
            l.gameObject.AddComponent<DTween>();
            l.cat = Part<DTween>("cat");
            l.tipText = Part<TextMesh>("tip");
            l.tipText.gameObject.AddComponent<DTween>();
            l.cameras = new Camera[0];
        }, new GameObject("Background").transform);
        Make<camera>("camera", c =>
        {
            c.tag = "MainCamera";
            c.gameObject.AddComponent<Camera>();
            c.avisoObj = Part<DTween>("aviso");
            c.avisoTxt = Part<TextMesh>("avisoTxt");
            // The music object is built inside the camera's set-up, so it exists before the camera
            // starts; its clip list and unlockable ids are empty.
            c.musicManager = Make<_Music>("music", m => { m.mix = new AudioClip[0]; m.unlockableMusicIds = new int[0]; }).gameObject;
        });
        Make<cursorPointer>("cursorPointer", c => { c.tag = "cursorPointer"; c.pointers = new[] { new GameObject("mano") }; });
        Make<libretaController>("libreta", l =>
        {
            l.objsPagina0 = new DTween[0];
            l.textBox = Part<TextMesh>("paginas");
            l.bloqueadorLibreta = new GameObject("bloqueador", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
            l.btnSalir = new GameObject("salir", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        });
        // Alice is placed at (400, -400). Her mask is 50 × 50 = 2500 white pixels, and she has
        // five empty footstep clips.
        return Make<Alice>("Alice", a =>
        {
            a.tag = "Alice";
            a.transform.position = new Vector3(400, -400, 0);
            a.mask = new Texture2D(50, 50);
            a.mask.SetPixels(Enumerable.Repeat(Color.white, 2500).ToArray());
            a.fxPasos = new AudioClip[5];
            var anims = a.gameObject.AddComponent<AliceGenAnims>();
            anims.dummy = new GameObject("dummy");
            anims.exceptionalDummie = new GameObject("exceptional").AddComponent<SpriteRenderer>();
            // The nineteen animations are made, and started, as Alice's children while Alice
            // herself is still inactive.
            anims.animations = Enumerable.Range(0, 19).Select(i => Anim("anim" + i, a.transform)).ToArray();
        });
    }

    // The bedroom: its controller, the wardrobe menu with its slot list, and Alice.
    static void Bedroom()
    {
        Level();
        // A bare object named object_jukebox is created, with no components.
        new GameObject("object_jukebox");
        Make<controladorDormitorio>("Controller", c =>
        {
            c.fx = new AudioClip[8];
            c.mix = new AudioClip[0];
            c.events = new eventSecuence[0];
            c.cartelesIntro = new DTween[0];
            c.padreCartelesIntro = Part<DTween>("carteles");
            c.libsFake = new GameObject[0];
            c.libsParts = new ParticleSystem[0];
            c.armario = Anim("armario");
            c.aliceCama = Anim("aliceCama").gameObject;
            c.aliceBrazo = Anim("aliceBrazo").gameObject;
            c.collar_1 = Anim("collar_1", new GameObject("collar1").transform);
            c.collar_2 = Anim("collar_2", new GameObject("collar2", typeof(DTween)).transform);
        });
        Make<actionsWheel>("ActionsWheel");
        Slots();
    }

    // The slot list (bedroom wardrobe or pause menu): btn_slot_1..3 hold slots 0..2.
    static slotManager Slots()
    {
        var main = Part<DTween>("menuMain");
        var slots = Part<DTween>("SlotsPanel");
        for (int i = 0; i < 3; i++)
        {
            // Holds this pass's index for the three closures below.
            int id = i;
            Make<statButton>("progreso_" + id, b => { b.gameObject.AddComponent<TextMesh>(); b.id = id; b.tipo = _tipo.progreso; });
            Make<statButton>("tiempoJuego_" + id, b => { b.gameObject.AddComponent<TextMesh>(); b.id = id; b.tipo = _tipo.tiempo; });
            // Buttons are numbered one higher than the stat texts: slot 2 is btn_slot_3, while its
            // texts are tiempoJuego_2 and progreso_2.
            Make<gameSlot>("btn_slot_" + (id + 1), s => { s.slotId = id; s.image = s.gameObject.AddComponent<SpriteRenderer>(); });
        }
        return Make<slotManager>("SlotController", s =>
        {
            s.gameObject.AddComponent<AudioSource>();
            s.mainPannel = main;
            s.slotsPannel = slots;
            s._slotText = Part<TextMesh>("slotText");
            s.fx = new AudioClip[2];
            // The delete panel starts closed at x scale 0. J8 expects 0.8 after a delete click,
            // and the empty-slot test expects it still at 0.
            s.deletePanel.localScale = new Vector3(0, 1, 1);
        });
    }

    /// <summary>
    /// A menu button is named after its behaviour, and its label is a child TextMesh that the tests
    /// read with GetComponentInChildren. delGameId picks the slot that a delete button targets.
    /// </summary>
    static mainMenu Button(behaviourButton b, int delGameId = 0)
    {
        var label = Part<TextMesh>("label");
        return Make<mainMenu>(b.ToString(), m => { m.comportamiento = b; m.delGameId = delGameId; label.transform.parent = m.transform; });
    }

    static confirmPanel Confirm(YesNo beh) => Make<confirmPanel>(beh.ToString(), c => { c.beh = beh; c.gameObject.AddComponent<TextMesh>(); });

    static void Click(Component c)
    {
        // Runs the button's mouse-up handler directly, then steps once so its effects land.
        c.SendMessage("MyOnMouseUp");
        Engine.Step();
    }

    // The program's start, up to the bedroom it asks for.
    static void BootToBedroom()
    {
        // The language is set before the intro starts; the intro must load the bedroom within a
        // limit of 10.
        Environment.SetEnvironmentVariable("LANG", "en_GB.UTF-8");
        Host.Add<IntroController>("IntroController").chetoMode = false;
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "dormitorio", 10));
    }

    // A second start of the program on the same saved data.
    static void Reboot(string data)
    {
        Host.Fresh();
        // Fresh points the program at a new folder, so the old folder is set back afterwards; the
        // new start then reads what the first start saved.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        BootToBedroom();
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
    static gameSlot Slot(int id) => GameObject.Find("btn_slot_" + (id + 1)).GetComponent<gameSlot>();
    static string Notice() => GameObject.Find("camera").GetComponent<camera>().avisoTxt.text;
    /// <summary>
    /// kind and id form the file name, so ("flags", 2) reads flags2.dat.
    /// </summary>
    static string SlotFile(string data, string kind, int id) => File.ReadAllText(Path.Combine(data, kind + id + ".dat"));
    static string ConfigFile(string data) => File.ReadAllText(Path.Combine(data, "aliceConfig.bin"));

    /// <summary>
    /// On failure, the message lists each distinct logged error once.
    /// </summary>
    static void NoErrors() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors.Distinct()));

    // ---- J2 ----
    [Fact]
    public void Language_button_cycles_the_seven_names_saves_the_language_and_resets_the_labels()
    {
        string data = Host.Fresh();
        BootToBedroom();
        Menus();
        // The label shows the gameSaved text. It is cleared below, so its Spanish text afterwards
        // can only come from the language change.
        var label = Make<TextObject>("etiqueta", t => { t.gameObject.AddComponent<TextMesh>(); t.codigoTexto = CodigoTexto.gameSaved; });
        var button = Button(behaviourButton.language);
        Engine.Step();
        Assert.Equal("English", button.GetComponentInChildren<TextMesh>().text);

        label.GetComponent<TextMesh>().text = "";
        Click(button);
        Assert.Equal("Castellano", button.GetComponentInChildren<TextMesh>().text);
        Assert.Equal("ES", _Flags.GetConfigStatus("language"));
        Assert.Contains("language=ES", ConfigFile(data));
        Assert.Equal("Juego guardado", label.GetComponent<TextMesh>().text);
        Assert.Equal("Wiimote activado", LangManager.avisoWiimoteOn);
        Assert.Equal("Wiimote desactivado", LangManager.avisoWiimoteOff);

        // Select is lazy: the six clicks happen in order when ToArray runs on the next line, and
        // each one records the label it leaves. Six clicks after Castellano bring the cycle back
        // to English.
        var names = Enumerable.Range(0, 6).Select(_ => { Click(button); return button.GetComponentInChildren<TextMesh>().text; });
        Assert.Equal(new[] { "Français", "Deutsch", "Italiano", "Português", "Euskara", "English" }, names.ToArray());
        Assert.Contains("language=EN", ConfigFile(data));
        NoErrors();
    }

    // ---- J3 ----
    [Fact]
    public void Control_button_switches_wiimote_on_and_off_and_saves_it()
    {
        string data = Host.Fresh();
        BootToBedroom();
        Menus();
        var button = Button(behaviourButton.control);
        Engine.Step();
        // The expected labels include a trailing space.
        Assert.Equal("Wiimote No ", button.GetComponentInChildren<TextMesh>().text);

        Click(button);
        Assert.Equal("Wiimote Sí ", button.GetComponentInChildren<TextMesh>().text);
        Assert.True(_Flags.wiimoteEnabled);
        Assert.Contains("control=wiimote", ConfigFile(data));

        Click(button);
        Assert.Equal("Wiimote No ", button.GetComponentInChildren<TextMesh>().text);
        Assert.False(_Flags.wiimoteEnabled);
        Assert.Contains("control=pad", ConfigFile(data));
        NoErrors();
    }

    // ---- J4 ----
    [Fact]
    public void New_game_runs_the_bedroom_sequence_resets_the_flags_and_travels_to_the_tree()
    {
        Host.Fresh();
        BootToBedroom();
        var stats = Menus();
        Bedroom();
        Engine.Step();
        _Flags.SetFlagValue("perezaDespierta", "true");
        _Flags.SetObjectLocation("palo", "Alice");
        // Slot 3 holds the current play time and progress. These values, and the flags set above,
        // should all be reset by the new game.
        stats.SetStats(3, 500, 40);

        Click(Button(behaviourButton.newGame));
        // The bedroom sequence plays before the travel, hence the long limit of 6000.
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Contains("arbol"), 6000));
        Assert.Equal("cama", _Flags.GetFlagValue("entry"));
        Assert.Equal("arbol", _Flags.GetFlagValue("location"));
        Assert.Equal("false", _Flags.GetFlagValue("perezaDespierta"));
        Assert.Equal("arbol", _Flags.GetObjectLocation("palo"));
        Assert.Equal("true", _Flags.GetFlagValue("newGame"));
        Assert.True(stats.recording);
        Assert.Equal("00:00:", stats.GetTiempoJuego(3).Substring(0, 6));
        NoErrors();
    }

    // ---- J5 ----
    [Fact]
    public void Continue_loads_slot_3_and_sends_Alice_to_the_saved_level()
    {
        string data = Host.Fresh();
        BootToBedroom();
        var stats = Menus();
        Engine.Step();
        // 120 seconds are recorded in slot 3. The level's arrival on the next step writes slot 3
        // for the continue after the reboot.
        stats.SetStats(3, 120, 0);
        _Flags.SetConfigStatus("gameToContinue", "true");
        _Flags.SetFlagValue("entry,location,perezaDespierta", "cueva,laberintoEntrada,true");
        Level();
        Engine.Step();

        Reboot(data);
        stats = Menus();
        Bedroom();
        var button = Button(behaviourButton.continueGame);
        Engine.Step();
        Click(button);
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Contains("laberintoEntrada"), 600));
        Assert.Equal("cueva", _Flags.GetFlagValue("entry"));
        Assert.Equal("true", _Flags.GetFlagValue("perezaDespierta"));
        // 120 seconds reads 00:02:00. Fifteen more make 135, which is 00:02:15, so the text then
        // starts with 00:02:1.
        Assert.StartsWith("00:02:0", stats.GetTiempoJuego(3));
        Engine.RunSeconds(15);
        Assert.StartsWith("00:02:1", stats.GetTiempoJuego(3));
        NoErrors();
    }

    // ---- J6 ----
    [Fact]
    public void Loading_a_slot_in_a_new_start_gives_back_its_flags_objects_time_and_progress()
    {
        string data = Host.Fresh();
        BootToBedroom();
        var stats = Menus();
        Engine.Step();
        _Flags.SetFlagValue("entry,location,perezaDespierta", "cama,arbol,true");
        _Flags.SetObjectLocation("palo", "Alice");
        // 3725 seconds is 1 h 2 min 5 s, shown as 01:02:05. Progress flag 25 reads 05%.
        stats.SetStats(3, 3725, 0);
        stats.SetProgressFlag(25);
        _Flags.libreta = "0110";
        _Flags.SaveSlot(1);

        Reboot(data);
        stats = Menus();
        Bedroom();
        var load = Button(behaviourButton.loadGame);
        Engine.Step();
        // Right after the reboot, the current flags are back at their starting values until a slot
        // is loaded.
        Assert.Equal("false", _Flags.GetFlagValue("perezaDespierta"));
        Assert.Equal("01:02:05", Text("tiempoJuego_1"));
        Click(load);
        Engine.RunSeconds(1);
        Click(Slot(1));
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Contains("arbol"), 600));
        Assert.Equal("cama", _Flags.GetFlagValue("entry"));
        Assert.Equal("true", _Flags.GetFlagValue("perezaDespierta"));
        Assert.Equal("Alice", _Flags.GetObjectLocation("palo"));
        // Loading slot 1 copies its time and progress into slot 3, the one the stats keep
        // recording.
        Assert.StartsWith("01:02:0", stats.GetTiempoJuego(3));
        Assert.Equal("05%", stats.GetProgreso(3));
        Assert.Equal("0110", _Flags.ReadLibreta());
        Assert.True(stats.recording);
        Assert.Equal("1", _Flags.GetConfigStatus("actSlot"));
        NoErrors();
    }

    // ---- J7 ----
    [Fact]
    public void Saving_to_a_slot_writes_its_files_and_shows_its_place_time_progress_and_notice()
    {
        string data = Host.Fresh();
        BootToBedroom();
        var stats = Menus();
        _Flags.SetFlagValue("entry,location", "cama,arbol");
        Level();
        Slots();
        var save = Button(behaviourButton.saveGame);
        Engine.Step();
        stats.StartRecording();
        Make<ProgressFlag>("progreso", p => p.progId = 25);
        // The 64 seconds here, the click's step and the second after it add up to the 65 written
        // as gameTime2.
        Engine.RunSeconds(64);
        _Flags.SetObjectLocation("palo", "Alice");

        Click(save);
        Engine.RunSeconds(1);
        Click(Slot(2));
        Engine.RunSeconds(1.5f);
        Assert.Contains("palo=Alice", SlotFile(data, "objects", 2));
        Assert.Contains("location=arbol", SlotFile(data, "flags", 2));
        Assert.Contains("gameTime2=65", ConfigFile(data));
        // The slot's picture is named after the saved location.
        Assert.Equal("arbol", Slot(2).image.sprite.name);
        Assert.Equal("00:01:05", Text("tiempoJuego_2"));
        Assert.Equal("05%", Text("progreso_2"));
        Assert.Equal("Juego guardado", Notice());
        NoErrors();
    }

    // ---- J8 ----
    [Fact]
    public void Deleting_a_slot_empties_it_only_when_confirmed()
    {
        string data = Host.Fresh();
        BootToBedroom();
        var stats = Menus();
        Engine.Step();
        _Flags.SetFlagValue("entry,location", "cama,arbol");
        stats.SetStats(3, 3725, 0);
        stats.SetProgressFlag(25);
        _Flags.SaveSlot(0);
        _Flags.SetFlagValue("entry,location", "puerta,dormitorio");
        Bedroom();
        var delete = Button(behaviourButton.deleteGame, 0);
        var no = Confirm(YesNo.noborrar);
        var yes = Confirm(YesNo.yesborrar);
        Engine.Step();
        // Slot 0 shows its saved 3725 seconds before anything is deleted.
        Assert.Equal("01:02:05", Text("tiempoJuego_0"));

        Click(delete);
        Assert.Equal(0.8f, GameObject.Find("SlotController").GetComponent<slotManager>().deletePanel.localScale.x);
        // Answering no leaves the slot saved, with its status still the location arbol.
        Click(no);
        Engine.RunSeconds(2);
        Assert.False(Slot(0).isNew);
        Assert.Equal("arbol", _Flags.GetSlotStatus(0));

        Click(delete);
        Click(yes);
        Engine.RunSeconds(2);
        Assert.True(Slot(0).isNew);
        Assert.Equal("noSave", Slot(0).image.sprite.name);
        Assert.Equal("00:00:00", Text("tiempoJuego_0"));
        Assert.Equal("00%", Text("progreso_0"));
        Assert.Equal("", _Flags.GetSlotStatus(0));
        // The trailing line break makes the check match only a value of exactly 0.
        Assert.Contains("gameTime0=0" + Environment.NewLine, ConfigFile(data));
        Assert.Contains("progreso0=0" + Environment.NewLine, ConfigFile(data));
        Assert.Equal("Juego borrado", Notice());
        // Deleting does not touch the current flags; the location set before the bedroom was built
        // stays.
        Assert.Equal("dormitorio", _Flags.GetFlagValue("location"));
        NoErrors();
    }

    // ---- J9 ----
    [Fact]
    public void Play_time_and_progress_show_on_the_stat_buttons()
    {
        Host.Fresh();
        var stats = Menus();
        Engine.Step();
        stats.StartRecording();
        Make<ProgressFlag>("progreso", p => p.progId = 25);
        Engine.RunSeconds(65.5f);
        // The stat buttons are made after the 65.5 seconds, so their first step shows 00:01:05
        // (the half second is dropped) and 05%.
        var time = Make<statButton>("tiempoJuego_3", b => { b.gameObject.AddComponent<TextMesh>(); b.id = 3; b.tipo = _tipo.tiempo; });
        var progress = Make<statButton>("progreso_3", b => { b.gameObject.AddComponent<TextMesh>(); b.id = 3; b.tipo = _tipo.progreso; });
        Engine.Step();
        Assert.Equal("00:01:05", time.GetComponent<TextMesh>().text);
        Assert.Equal("05%", progress.GetComponent<TextMesh>().text);
        NoErrors();
    }

    // ---- J10 ----
    [Fact]
    public void Alice_arriving_in_a_level_saves_slot_3_but_not_in_the_bedroom()
    {
        string data = Host.Fresh();
        Menus();
        _Flags.SetFlagValue("entry,location", "cama,arbol");
        Level();
        Engine.Step();
        // With the location arbol, the level's arrival writes slot 3's flags and objects,
        // including the stick at arbol.
        Assert.Contains("location=arbol", SlotFile(data, "flags", 3));
        Assert.Contains("palo=arbol", SlotFile(data, "objects", 3));
        NoErrors();

        // On a fresh start, with the flags back at their starting values, the same arrival writes
        // no flags3.dat.
        data = Host.Fresh();
        Menus();
        Level();
        Engine.Step();
        Assert.False(File.Exists(Path.Combine(data, "flags3.dat")));
        NoErrors();
    }

    // ---- The rules these jobs rest on ----
    [Fact]
    public void Start_new_game_button_resets_the_flags_and_travels_at_once()
    {
        Host.Fresh();
        BootToBedroom();
        var stats = Menus();
        Bedroom();
        var button = Button(behaviourButton.startNewGame);
        Engine.Step();
        _Flags.SetFlagValue("perezaDespierta", "true");
        stats.SetStats(3, 39, 6);
        Click(button);
        // The short limit of 180, against 6000 for newGame, shows there is no bedroom sequence
        // first.
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Contains("arbol"), 180));
        Assert.Equal("cama", _Flags.GetFlagValue("entry"));
        Assert.Equal("false", _Flags.GetFlagValue("perezaDespierta"));
        Assert.StartsWith("00:00:0", stats.GetTiempoJuego(3));
        Assert.Equal("00%", stats.GetProgreso(3));
        NoErrors();
    }

    [Fact]
    public void Empty_slots_neither_load_nor_open_the_delete_panel()
    {
        Host.Fresh();
        BootToBedroom();
        Menus();
        Level();
        var slots = Slots();
        var load = Button(behaviourButton.loadGame);
        var delete = Button(behaviourButton.deleteGame, 1);
        Engine.Step();
        Click(load);
        Engine.RunSeconds(1);
        Click(Slot(0));
        Click(delete);
        Engine.RunSeconds(3);
        // Only the boot's own bedroom request appears, so clicking an empty slot loaded nothing.
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        // A delete button aimed at the empty slot 1 leaves the panel closed.
        Assert.Equal(0, slots.deletePanel.localScale.x);
        NoErrors();
    }

    [Fact]
    public void Nothing_is_saved_in_a_labyrinth()
    {
        Host.Fresh();
        Menus();
        Engine.Step();
        _Flags.SetFlagValue("location", "laberinto3");
        // With the location laberinto3, neither Save nor SaveSlot writes any .dat file.
        _Flags.Save();
        _Flags.SaveSlot(1);
        Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "*.dat"));
        NoErrors();
    }

    [Fact]
    public void Progress_weighs_each_flag_by_its_part_of_the_game_and_stops_at_100()
    {
        Host.Fresh();
        var stats = Menus();
        Engine.Step();
        stats.SetProgressFlag(0);
        Assert.Equal("01%", stats.GetProgreso(3));
        // Flag 22 set twice takes the total from 01% to 07%, and flag 30 then brings it to 12%.
        stats.SetProgressFlag(22);
        stats.SetProgressFlag(22);
        Assert.Equal("07%", stats.GetProgreso(3));
        stats.SetProgressFlag(30);
        Assert.Equal("12%", stats.GetProgreso(3));
        // Setting flags 0 to 37, on top of those already set, reads exactly 100%.
        for (int i = 0; i < 38; i++) stats.SetProgressFlag(i);
        Assert.Equal("100%", stats.GetProgreso(3));
    }
}
