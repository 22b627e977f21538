// Pause, quit, restart, the bedroom, level select and achievements (J11-J15, J17). The builders
// below stand in for the scene: the few objects each job finds by name or tag, with the fields a
// scene would set.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Scene builders shared by the tests in this file; each returns the component it made, so a caller
/// can hand one object to another's fields before that one activates.
/// </summary>
static class PauseScene
{
    // Built inactive, so that Awake already sees the fields `set` gives it, then brought in.
    public static T Obj<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var g = new GameObject(name);
        g.SetActive(false);
        if (parent != null) g.transform.parent = parent;
        // The component is added while the object is inactive, so its activation waits until after
        // set has run; set may be null, and then the component keeps its defaults.
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    /// <summary>
    /// The MeshRenderer is added inside set, so it is on the object before the DTween activates;
    /// the DTween is what the call returns.
    /// </summary>
    public static DTween Tween(string name, Transform parent = null) =>
        Obj<DTween>(name, t => t.gameObject.AddComponent<MeshRenderer>(), parent);

    // One sprite-sheet animation with a one-frame clip per name.
    public static animation Anim(string name, Transform parent = null, params string[] clips) => Obj<animation>(name, a =>
    {
        // The dummy is its own root object with a SpriteRenderer, not a child of the animation.
        a.dummy = Obj<SpriteRenderer>(name + "Dummy").gameObject;
        // The sheet texture sits on the MeshRenderer's material, and the mesh gets four vertices
        // and four UVs.
        a.gameObject.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(64, 64);
        Mesh m = a.gameObject.AddComponent<MeshFilter>().mesh;
        m.vertices = new Vector3[4];
        m.uv = new Vector2[4];
        a.sheetData = "0,0,64,64,0,0";
        // Each clip name gets the same exposure suffix: Anim("puerta", null, "abrir") yields {
        // "abrir,false,500,1" }, and a call with no clips gets a single "idle" entry.
        a.sheetExposure = (clips.Length > 0 ? clips : new[] { "idle" }).Select(c => c + ",false,500,1").ToArray();
    }, parent);

    public static AnimationSecuence Secuence(string name, params string[] clips)
    {
        animation a = Anim(name, null, clips);
        var s = a.gameObject.AddComponent<AnimationSecuence>();
        s.animController = a;
        // Each sequence is the index of its clip as text, so clips "walk" and "relax" give { "0",
        // "1" }; with no clips this list is empty although the animation itself has an idle clip.
        s.secuences = clips.Select((c, i) => "" + i).ToArray();
        return s;
    }

    public static void Base()
    {
        Obj<statsManager>("StatsManager");
        Obj<fxPlayer>("_fxPlayer", f =>
        {
            // The sixteen channels are made as children while the player is still inactive, so
            // they are in place when it activates; each channel carries an AudioSource and an
            // fxPlayerCanal.
            for (int i = 0; i < 16; i++) Obj<AudioSource>("canal" + i, a => a.gameObject.AddComponent<fxPlayerCanal>(), f.transform);
        });
    }

    // One pixel is one unit: world = screen - (512, 384).
    public static Camera Cam(bool script = false) => Obj<Camera>("camera", c =>
    {
        // Unity's Camera.main finds its camera by this tag.
        c.tag = "MainCamera";
        // Orthographic size is half the view height, so the view spans 768 units, matching the 384
        // in the comment above.
        c.orthographicSize = 384;
        // In this file only Level passes true; the camera script then gets a separate object named
        // "music" as its music manager.
        if (script) c.gameObject.AddComponent<camera>().musicManager = Obj<_Music>("music").gameObject;
    });

    public static cursorPointer Cursor(params string[] items) => Obj<cursorPointer>("cursorPointer", c =>
    {
        c.tag = "cursorPointer";
        // The pointer list starts with "hand" and goes on with the given names, each a new empty
        // object; with no arguments it holds "hand" alone.
        c.pointers = new[] { "hand" }.Concat(items).Select(n => new GameObject(n)).ToArray();
    });

    // Alice on an all-walkable mask of 40x40 cells (x 20..760, y -760..20).
    public static Alice MakeAlice(float x = 200, float y = -400)
    {
        var mask = new Texture2D(40, 40);
        // 1600 is 40 × 40, so every pixel of the mask is set.
        mask.SetPixels(Enumerable.Repeat(Color.white, 1600).ToArray());
        // The movement animation is built first so that all 19 slots of AliceGenAnims below can
        // point at its controller.
        AnimationSecuence moves = Secuence("aliceMoves", "walk", "relax");
        return Obj<Alice>("Alice", a =>
        {
            a.tag = "Alice";
            a.transform.position = new Vector3(x, y, 0);
            a.mask = mask;
            a.freezeRectangle = new GameObject("freezeRectangle");
            a.pivotLR = new GameObject("pivotLR");
            a.fxPasos = new AudioClip[5];
            var g = a.gameObject.AddComponent<AliceGenAnims>();
            g.dummy = new GameObject("aliceDummy");
            // Enumerable.Repeat repeats one reference, so all 19 entries are the same animation
            // object.
            g.animations = Enumerable.Repeat(moves.animController, 19).ToArray();
            g.exceptionalDummie = Obj<SpriteRenderer>("aliceExceptional");
        });
    }

    // What locationEntry does when she comes in: walk in, then Alice takes input.
    public static void Arrive(Alice alice)
    {
        // One frame runs before the entry message; with Alice at (200, -400) the message reads
        // "200/-400/210/-400/", a walk of 10 units to the right at the same height.
        Engine.Step();
        Vector3 p = alice.transform.position;
        alice.SendMessage("MSGEntry", p.x + "/" + p.y + "/" + (p.x + 10) + "/" + p.y + "/");
        // The assertion fails if Alice is still in a minigame or frozen when the limit of 600 runs
        // out.
        Assert.True(Engine.RunUntil(() => !alice.inMiniGame && !alice.freeze, 600));
    }

    // The loading screen with its tips, which the boot loaded.
    public static loadingScreen Loading()
    {
        // Texts are preloaded and the Spanish set loaded before the screen is built; the restart
        // test later checks that the tip is not empty.
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        // The loading screen is parented to a new object named "Background".
        return Obj<loadingScreen>("loadingScreen", l =>
        {
            l.gameObject.AddComponent<MeshRenderer>();
            l.gameObject.AddComponent<DTween>();
            l.cat = Tween("cat", l.transform);
            l.tipText = Obj<TextMesh>("tip", t => { t.gameObject.AddComponent<MeshRenderer>(); t.gameObject.AddComponent<DTween>(); }, l.transform);
            l.cameras = new Camera[0];
        }, new GameObject("Background").transform);
    }

    public static libretaController Libreta() => Obj<libretaController>("libreta", l =>
    {
        // The top sheet is a SpriteRenderer object with a DTween; the page text, drawing, blocker
        // and exit collider below are separate root objects.
        l.hojaSuperior = Obj<SpriteRenderer>("hoja", s => s.gameObject.AddComponent<DTween>()).gameObject;
        l.textBox = Obj<TextMesh>("paginas");
        l.drawObj = new GameObject("dibujo").transform;
        l.bloqueadorLibreta = Obj<BoxCollider2D>("bloqueador");
        l.btnSalir = Obj<BoxCollider2D>("btnSalir");
        l.objsPagina0 = new DTween[0];
        // The single tab is built inside the notebook's set, so it points back at the notebook and
        // is selected before the notebook activates.
        l.pestanyas = new[] { Obj<libretaButton>("tab0", b =>
        {
            b.gameObject.AddComponent<SpriteRenderer>();
            b.gameObject.AddComponent<DTween>();
            b.controller = l;
            b.selected = true;
        }) };
    });

    // The pause panel and the watch that opens it.
    public static panel_pause Pause()
    {
        // The panel is built first because the watch's set needs the panel's DTween.
        var panel = Obj<panel_pause>("panel_pause", p => p.gameObject.AddComponent<DTween>());
        Obj<openPause>("watch", w => w.pausePanel = panel.GetComponent<DTween>());
        return panel;
    }

    // What a level needs for Alice to travel out of it.
    public static Alice Level()
    {
        // The stats, sound channels and texts are made first, then the scripted camera, cursor and
        // notebook; Alice comes last and is the object returned.
        Base();
        Loading();
        Cam(script: true);
        Cursor();
        Libreta();
        return MakeAlice();
    }
}

public class PauseQuitBedroomTests
{
    /// <summary>
    /// Shorthand for PauseScene.Obj with no parent; set may be null, as the loader button in a
    /// later test uses.
    /// </summary>
    static T Button<T>(string name, Action<T> set) where T : Component => PauseScene.Obj(name, set);

    [Fact]
    public void Pause_opens_from_the_watch_closes_and_slides_the_options_in_and_back()
    {
        Host.Fresh();
        PauseScene.Base();
        panel_pause panel = PauseScene.Pause();
        DTween options = PauseScene.Tween("optionsPanel");
        // The close button is given the panel's object to close.
        var close = Button<closePanel>("btn_close", c => c.panel = panel.gameObject);
        // The options and back buttons share both panels and differ only in comportamiento.
        var toOptions = Button<mainMenu>("btn_options", m => { m.comportamiento = behaviourButton.inGameOptions; m.iGMainPannel = panel.GetComponent<DTween>(); m.iGOptPannel = options; });
        var back = Button<mainMenu>("btn_back", m => { m.comportamiento = behaviourButton.backFromIngameOptions; m.iGMainPannel = panel.GetComponent<DTween>(); m.iGOptPannel = options; });
        // The new components get a step of play before the first click.
        Engine.Step();

        // The watch is found by the name Pause gave it; a mouse-down on it opens the panel.
        GameObject.Find("watch").SendMessage("MyOnMouseDown");
        Engine.RunSeconds(0.5f);
        Assert.True(panel.IsVisible());
        // Open, the panel sits at y = -375.
        Assert.Equal(-375f, panel.transform.position.y, 2);

        toOptions.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1.1f);
        Assert.Equal(-375f, options.transform.position.y, 2);
        // While the options are shown the main panel is moved to y = 1200 with x scale 0, and the
        // options take its -375 spot.
        Assert.Equal(1200f, panel.transform.position.y, 2);
        Assert.Equal(0f, panel.transform.localScale.x);

        back.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1.1f);
        Assert.Equal(-375f, panel.transform.position.y, 2);
        Assert.Equal(1f, panel.transform.localScale.x);
        // Going back returns the main panel to -375 with scale 1 and sends the options to y =
        // -1950 with x scale 0.
        Assert.Equal(-1950f, options.transform.position.y, 2);
        Assert.Equal(0f, options.transform.localScale.x);

        close.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(0.3f);
        Assert.False(panel.IsVisible());
        // Closed, the panel is back at 1200, the place it also held while the options were shown.
        Assert.Equal(1200f, panel.transform.position.y, 2);
        // Each test in this file ends by requiring Engine.Errors to be empty.
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// The exit runs from a marker at (300, -400) to one at (400, -400); the quit test expects
    /// Alice to end exactly on the second.
    /// </summary>
    static actionSalir Exit() => PauseScene.Obj<actionSalir>("actionTravelSalir", s =>
    {
        s.from = PauseScene.Obj<SpriteRenderer>("exitFrom", r => r.transform.position = new Vector3(300, -400, 0)).gameObject;
        s.to = PauseScene.Obj<SpriteRenderer>("exitTo", r => r.transform.position = new Vector3(400, -400, 0)).gameObject;
        s.opcionesConfirmar = new GameObject("opcionesConfirmar").transform;
        // The door animation has the single clip "abrir", which the quit test expects to be
        // playing at the end.
        s.puerta = PauseScene.Anim("puerta", null, "abrir");
        s.gameObject.AddComponent<AudioSource>();
    });

    /// <summary>
    /// The object name comes from the enum value, for example "btn_yesQuit".
    /// </summary>
    static confirmPanel Confirm(YesNo beh) => Button<confirmPanel>("btn_" + beh, c => { c.beh = beh; c.gameObject.AddComponent<TextMesh>(); });

    [Fact]
    public void Quit_asks_and_yes_saves_the_config_walks_Alice_out_of_the_door_and_quits()
    {
        // Fresh returns the data folder, where the config file is read back at the end.
        string data = Host.Fresh();
        PauseScene.Base();
        PauseScene.Cam();
        PauseScene.Cursor();
        Alice alice = PauseScene.MakeAlice();
        actionSalir exit = Exit();
        confirmPanel yes = Confirm(YesNo.yesQuit);
        PauseScene.Arrive(alice);

        exit.SendMessage("MyOnMouseUp");
        // The prompt opens within the click itself, before any frame runs.
        Assert.Equal(1f, exit.opcionesConfirmar.localScale.x);
        // The language changes after the prompt opens, so finding "language=IT" in the config file
        // shows that yes saved the config.
        _Flags.SetConfigStatus("language", "IT");
        yes.SendMessage("MyOnMouseUp");
        // The run stops as soon as quitting is requested, or fails after a limit of 600.
        Assert.True(Engine.RunUntil(() => Engine.QuitRequested, 600));

        Assert.Equal(0f, exit.opcionesConfirmar.localScale.x);
        Assert.Contains("language=IT", File.ReadAllLines(Path.Combine(data, "aliceConfig.bin")));
        Assert.Equal(-1984.391f, exit.puerta.transform.position.z, 2);
        Assert.Equal("abrir", exit.puerta.GetAniName());
        Assert.Equal(exit.to.transform.position, alice.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Quit_prompt_opens_on_escape_too_and_no_closes_it_and_gives_Alice_back()
    {
        Host.Fresh();
        PauseScene.Base();
        PauseScene.Cam();
        PauseScene.Cursor();
        Alice alice = PauseScene.MakeAlice();
        actionSalir exit = Exit();
        confirmPanel no = Confirm(YesNo.noQuit);
        PauseScene.Arrive(alice);

        // With escape held for one step the prompt is still closed; it opens on the step after the
        // key is released.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step();
        Assert.Equal(0f, exit.opcionesConfirmar.localScale.x);
        Input.SetKey(KeyCode.Escape, false);
        Engine.Step();
        Assert.Equal(1f, exit.opcionesConfirmar.localScale.x);
        // While the prompt is open Alice counts as in a minigame; no clears this again.
        Assert.True(alice.inMiniGame);

        no.SendMessage("MyOnMouseUp");
        // Three seconds pass before checking that the prompt closed, Alice is free and no quit was
        // requested.
        Engine.RunSeconds(3);
        Assert.Equal(0f, exit.opcionesConfirmar.localScale.x);
        Assert.False(alice.inMiniGame);
        Assert.False(Engine.QuitRequested);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Restart_reloads_the_level_and_the_menu_exit_leaves_for_the_bedroom_door()
    {
        Host.Fresh();
        Alice alice = null;
        panel_pause panel = null;
        slotManager slots = null;
        confirmPanel restart = null;
        mainMenu exit = null;
        // The handler rebuilds the level's objects on every load and reassigns the locals, so
        // after the restart they refer to the new copies.
        Engine.LevelLoaded += level =>
        {
            PauseScene.Cam();
            PauseScene.Cursor();
            alice = PauseScene.MakeAlice();
            panel = PauseScene.Pause();
            slots = Button<slotManager>("SlotController", s => s.confirmPanel = new GameObject("confirm").transform);
            restart = Confirm(YesNo.yesreset);
            exit = Button<mainMenu>("btn_exit", m => { m.comportamiento = behaviourButton.exit; m.iGMainPannel = panel.GetComponent<DTween>(); });
        };
        // The stats, sound channels and loading screen are made once, before the first load and
        // outside the handler.
        PauseScene.Base();
        loadingScreen loading = PauseScene.Loading();
        // This first request, "playa", is entry 0 of LevelsRequested.
        Application.LoadLevel("playa");
        Engine.Step();
        Engine.Step();

        // The first slot manager is kept to compare with the one built after the restart.
        slotManager before = slots;
        restart.SendMessage("MyOnMouseUp");
        // Restart must add a second request, again "playa", within a limit of 120.
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 2, 120));
        Assert.Equal("playa", Engine.LevelsRequested[1]);
        Assert.NotEqual("", loading.tipText.text);
        // The old slot manager's confirm panel ends at zero scale.
        Assert.Equal(0f, before.confirmPanel.localScale.x);
        Engine.Step();
        // After one more step the handler has built a new slot manager.
        Assert.NotSame(before, slots);

        // An origin of 2 is stored so the exit can be seen to reset it to 0.
        PlayerPrefs.SetInt("DormitorioOrigen", 2);
        GameObject.Find("watch").SendMessage("MyOnMouseDown");
        Engine.RunSeconds(0.5f);
        exit.SendMessage("MyOnMouseUp");
        // Alice is frozen as soon as the exit click is handled.
        Assert.True(alice.freeze);
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 3, 300));
        Assert.Equal("dormitorio", Engine.LevelsRequested[2]);
        // Leaving sets the location to "dormitorio" and the entry to "puerta".
        Assert.Equal("dormitorio", _Flags.GetFlagValue("location"));
        Assert.Equal("puerta", _Flags.GetFlagValue("entry"));
        Assert.Equal(0, PlayerPrefs.GetInt("DormitorioOrigen"));
        Assert.False(panel.IsVisible());
        Assert.Empty(Engine.Errors);
    }

    static controladorDormitorio Bedroom() => Button<controladorDormitorio>("Controller", c =>
    {
        // Seven sound slots, all empty.
        c.fx = new AudioClip[7];
        c.continueBtn = new GameObject("btn_continue");
        c.opciones = new GameObject("opciones").transform;
        c.objDia = new GameObject("dia").transform;
        c.cartelesIntro = new DTween[0];
        // Each collar animation is a child of its own new parent object.
        c.collar_1 = PauseScene.Anim("collar_1", new GameObject("collar1").transform);
        c.collar_2 = PauseScene.Anim("collar_2", new GameObject("collar2").transform);
        // Both night sequences have the clips "duerme" and "despierta", which the test reads back
        // through GetAniName.
        c.AliceNoche = PauseScene.Secuence("aliceNoche", "duerme", "despierta");
        c.AliceBrazoNoche = PauseScene.Secuence("aliceBrazoNoche", "duerme", "despierta");
        c.tutoTocar = PauseScene.Obj<TutoText>("tutoTocar", t => t.gameObject.AddComponent<DTween>());
    });

    [Theory]
    [InlineData(1, "atalayaAzotea", "precipicio")]
    [InlineData(2, "cueva", "laberintoEntrada")]
    [InlineData(3, "playa", "espejos")]
    public void Bedroom_wakes_Alice_as_she_came_and_a_tap_sends_her_back(int origin, string entry, string level)
    {
        Host.Fresh();
        // The origin picks where the tap sends Alice: 1 gives level "precipicio" with entry
        // "atalayaAzotea", 2 gives "laberintoEntrada" with "cueva", 3 gives "espejos" with
        // "playa".
        PlayerPrefs.SetInt("DormitorioOrigen", origin);
        // Keys and values are comma-separated lists in the same order, so entry becomes "puerta"
        // and location "dormitorio".
        _Flags.SetFlagValueNoSave("entry,location", "puerta,dormitorio");
        Alice alice = PauseScene.Level();
        // The jukebox is a bare object found by name; the test expects it at zero scale once Alice
        // is awake.
        new GameObject("object_jukebox");
        controladorDormitorio bedroom = Bedroom();

        // Waking ends with Alice frozen, within a limit of 900.
        Assert.True(Engine.RunUntil(() => alice.freeze, 900));
        Assert.Equal("despierta", bedroom.AliceNoche.animController.GetAniName());
        Assert.Equal(0f, bedroom.objDia.localScale.x);
        Assert.Equal(0f, GameObject.Find("object_jukebox").transform.localScale.x);
        // Half a second passes, then the tap is pressed on one step and released after it.
        Engine.RunSeconds(0.5f);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 900));

        Assert.Equal(level, Engine.LevelsRequested[0]);
        Assert.Equal(entry, _Flags.GetFlagValue("entry"));
        Assert.Equal(level, _Flags.GetFlagValue("location"));
        // Only the first origin sets caidaPrecipicio to "true".
        Assert.Equal(origin == 1 ? "true" : "false", _Flags.GetFlagValue("caidaPrecipicio"));
        Assert.Equal("duerme", bedroom.AliceNoche.animController.GetAniName());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Level_select_writes_its_preset_to_the_flags_and_sends_Alice_there()
    {
        Host.Fresh();
        PlayerPrefs.SetInt("DormitorioOrigen", 3);
        PauseScene.Level();
        // The fields below are the preset that the test reads back from the flags.
        var preset = Button<gameLoader>("Playa con gafas", g =>
        {
            g.location = Escenas.playa;
            g.entry = "espejos";
            g.miniGameCelda = 9;
            g.haCogidoVela = true;
            // Escenas.alice as the glasses' place shows up as the object location "Alice".
            g.objeto_gafas = Escenas.alice;
        });
        Engine.Step();

        // A full click is a mouse-down followed by a mouse-up.
        preset.SendMessage("MyOnMouseDown");
        preset.SendMessage("MyOnMouseUp");
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600));

        Assert.Equal("playa", Engine.LevelsRequested[0]);
        Assert.Equal("playa", _Flags.GetFlagValue("location"));
        Assert.Equal("espejos", _Flags.GetFlagValue("entry"));
        Assert.Equal("6", _Flags.GetFlagValue("miniGameCelda"));
        Assert.Equal("true", _Flags.GetFlagValue("haCogidoVela"));
        Assert.Equal("false", _Flags.GetFlagValue("newGame"));
        Assert.Equal("Alice", _Flags.GetObjectLocation("gafas"));
        // Choosing a preset resets the stored bedroom origin from 3 to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("DormitorioOrigen"));
        // After the click the button's scale is back to 1.
        Assert.Equal(1f, preset.transform.localScale.x, 4);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Level_select_without_preset_loads_the_stored_game_and_the_loader_button_goes_back_to_level_0()
    {
        // First start: the data folder is kept and the stats manager given one step before the
        // flags are set.
        string data = Host.Fresh();
        Host.Add<statsManager>("StatsManager");
        Engine.Step();
        _Flags.SetFlagValueNoSave("entry,location", "laberintoEntrada,cueva");
        _Flags.SetObjectLocationNoSave("vela", "Alice");
        // Save runs once after the NoSave calls, before the second start reads the folder.
        _Flags.Save();

        // A new start on that data: the boot asks for the level select.
        Host.Fresh();
        // The second start is pointed at the first start's folder through PERSISTENT_DATA_PATH.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        gameLoader stored = null;
        loaderButton back = null;
        // The handler gives "cueva" a loader button, "loader" the level select and any other level
        // an IntroController; the stored == null check keeps the second visit to "loader" from
        // building the select again.
        Engine.LevelLoaded += level =>
        {
            if (level == "cueva") back = Button<loaderButton>("btn_loader", null);
            else if (level != "loader") Host.Add<IntroController>("IntroController");
            else if (stored == null)
            {
                PauseScene.Level();
                // loadFlags is off, and the test still expects the saved entry "laberintoEntrada",
                // not this button's "puerta", once "cueva" loads.
                stored = Button<gameLoader>("Partida guardada", g => { g.loadFlags = false; g.entry = "puerta"; });
            }
        };
        // The IntroController starts the boot, whose first request is "loader".
        Host.Add<IntroController>("IntroController");
        Engine.Run(2);

        stored.SendMessage("MyOnMouseUp");
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 1, 600));
        Assert.Equal("cueva", Engine.LevelsRequested[1]);
        Assert.Equal("laberintoEntrada", _Flags.GetFlagValue("entry"));
        Assert.Equal("Alice", _Flags.GetObjectLocation("vela"));

        back.SendMessage("MyOnMouseUp");
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 4, 300));
        // The back button requests the first level, whose IntroController from the handler leads
        // on to "loader" again.
        Assert.Equal(new[] { "loader", "cueva", Engine.Levels[0], "loader" }, Engine.LevelsRequested);
        Assert.Equal("loader", _Flags.GetFlagValue("location"));
        // Back at the loader the flags hold location "loader" and entry "puerta".
        Assert.Equal("puerta", _Flags.GetFlagValue("entry"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Achievements_reach_the_SteamManager_of_each_level_with_their_ids()
    {
        Host.Fresh();
        PauseScene.Base();
        SteamManager steam = null;
        // Each load adds a new SteamManager and reassigns steam, so each check sees only that
        // load's unlocks.
        Engine.LevelLoaded += level =>
        {
            steam = Host.Add<SteamManager>("SteamManager");
            Button<SecretController>("Secret", s =>
            {
                s.perchero = new GameObject("perchero");
                s.colg_1 = new GameObject("colgante1");
                s.colg_2 = new GameObject("colgante2");
                s.backCollider = new GameObject("back");
                s.img_1 = PauseScene.Tween("img1");
                s.img_2 = PauseScene.Tween("img2");
            });
        };
        // One finish unlocks ACH_FINAL1 alone; at the second load, two finishes unlock ACH_FINAL2
        // alone.
        _Flags.SetConfigStatus("timesFinished", "1");
        Application.LoadLevel("secret");
        Engine.Run(2);
        Assert.Equal(new[] { _Flags.ACH_FINAL1 }, steam.unlocked);

        _Flags.SetConfigStatus("timesFinished", "2");
        Application.LoadLevel("secret");
        Engine.Run(2);
        Assert.Equal(new[] { _Flags.ACH_FINAL2 }, steam.unlocked);
        Assert.Empty(Engine.Errors);
    }
}
