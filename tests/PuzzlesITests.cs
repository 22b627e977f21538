/*
 * Plays six puzzle minigames end to end through a test host. Scene builds the objects every
 * minigame needs, with Alice holding the given prefabs. Open sends Alice an action message and
 * waits for the minigame's manager to appear. Input is simulated in two ways: by setting the mouse
 * position in world units through the camera and pressing or releasing button 0, or by sending
 * MyOnMouseDown and MyOnMouseUp directly, with Engine stepping frames in between. Results are read
 * from flags, progress strings, the SteamManager's unlocked list and whether the manager has been
 * destroyed, and each test ends by requiring Engine.Errors to be empty.
 */
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// Puzzles I (J39–J44): each minigame is opened the way the game opens it and played by its input.
public class PuzzlesITests
{
    // A prefab: an object tree outside the scene until Alice instantiates it.
    static GameObject Asset(string name, GameObject parent = null) =>
        Resources.Build(name, JsonDocument.Parse("{}").RootElement, parent?.transform);

    /// <summary>
    /// Builds the named asset under parent and adds T to it, so a prefab's manager and parts can be
    /// wired field by field through the returned component.
    /// </summary>
    static T Asset<T>(string name, GameObject parent) where T : Component => Asset(name, parent).AddComponent<T>();

    /// <summary>
    /// Every Scene call reassigns this, so Steam.unlocked always refers to the scene built last in
    /// the running test.
    /// </summary>
    static SteamManager Steam;

    // What every minigame scene holds: stats, achievements, sound channels, the camera, the
    // pointer and Alice with her minigame prefabs.
    static Alice Scene(params GameObject[] miniGame)
    {
        // Resets the host before any of the scene's objects are created.
        Host.Fresh();
        Host.Add<statsManager>("StatsManager");
        Steam = Host.Add<SteamManager>("SteamManager");
        var fx = new GameObject("_fxPlayer");
        // Sixteen channel children, each with an AudioSource and an fxPlayerCanal, exist under
        // _fxPlayer before fxPlayer is added to it.
        for (int i = 0; i < 16; i++)
        {
            var canal = new GameObject("canal" + i);
            canal.AddComponent<AudioSource>();
            canal.AddComponent<fxPlayerCanal>();
            canal.transform.parent = fx.transform;
        }
        fx.AddComponent<fxPlayer>();
        // One screen pixel is one world unit: screen (x, y) is world (x, y - 768).
        var cam = new GameObject("camera") { tag = "MainCamera" };
        // Centred at (512, -384) with orthographicSize 384, the camera sees y from 0 down to -768,
        // so world (70, -70) is screen (70, 698).
        cam.transform.position = new Vector3(512, -384, -10);
        cam.AddComponent<Camera>().orthographicSize = 384;
        // The camera component stays disabled while the Camera keeps the fixed view above.
        cam.AddComponent<camera>().enabled = false; // its follow and fades are not these jobs
        var cursor = Host.Add<cursorPointer>("cursorPointer");
        cursor.tag = "cursorPointer";
        // The pointer gets a single pointer object, named mano.
        cursor.pointers = new[] { new GameObject("mano") };

        // Every animation slot of Alice plays one short clip.
        var anim = Host.Add<animation>("anims");
        // This disabled animation component, with its three sheet entries and five sequence
        // entries, fills all 19 slots of AliceGenAnims below.
        anim.enabled = false;
        anim.sheetExposure = new[] { "a,false,100,1", "b,false,100,1", "c,false,100,1" };
        var sec = anim.gameObject.AddComponent<AnimationSecuence>();
        sec.secuences = new[] { "0", "0", "0", "0", "0" };
        sec.animController = anim;
        var go = new GameObject("Alice") { tag = "Alice" };
        // Alice stays inactive until every field is set, so her components wake with mask, pivots,
        // clips and minigames already in place.
        go.SetActive(false);
        var gen = go.AddComponent<AliceGenAnims>();
        gen.dummy = new GameObject("dummy");
        gen.animations = Enumerable.Repeat(anim, 19).ToArray();
        gen.exceptionalDummie = go.AddComponent<SpriteRenderer>();
        var alice = go.AddComponent<Alice>();
        // A 20 by 20 mask; the 400 colours are one white per pixel.
        alice.mask = new Texture2D(20, 20);
        alice.mask.SetPixels(Enumerable.Repeat(Color.white, 400).ToArray());
        alice.freezeRectangle = new GameObject("freeze");
        alice.pivotLR = new GameObject("pivotLR");
        // fx and fxPasos share one array of eight empty clips.
        alice.fx = alice.fxPasos = Enumerable.Range(0, 8).Select(i => new AudioClip()).ToArray();
        // Alice picks prefabs from this array by slot: cables, wheels and shells go in slot 0,
        // while the padlock is passed with null in slot 0.
        alice.miniGame = miniGame;
        go.transform.position = new Vector3(200, -200, 0);
        go.SetActive(true);
        // One frame lets the new objects start before the test sends any message.
        Engine.Step();
        return alice;
    }

    // The input code's message for an action of the wheel on an object: object/x/y/facing.
    static T Open<T>(Alice alice, string msg, string obj) where T : Component
    {
        // For example, object_cajaCables becomes object_cajaCables/300/-300/1, which is position
        // (300, -300) and facing 1.
        alice.SendMessage(msg, obj + "/300/-300/1");
        // Fails with the object's name if no T exists within RunUntil's limit of 600.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType(typeof(T)), 600), obj + " opened nothing");
        // Steps once more after T appears, before the test reads or drives it.
        Engine.Step();
        return (T)Object.FindObjectOfType(typeof(T));
    }

    /// <summary>
    /// Converts through the main camera, so callers give world coordinates, and the board and wheel
    /// layouts below are written in world units.
    /// </summary>
    static void Mouse(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

    // ---- J39 cables ----

    static GameObject CablesPrefab()
    {
        var root = Asset("cables");
        var m = Asset<cablesManager>("manager", root);
        // The 25 tiles are built with no parent. Row later reads the manager's children by name
        // with ficha and (Clone) stripped, so tiles placed on the board must keep these names.
        m.ficha = Enumerable.Range(1, 25).Select(n => Asset("ficha" + n)).ToArray();
        // Four rueda children sit under the root beside the manager.
        m.rueda = Enumerable.Range(0, 4).Select(n => Asset("rueda" + n, root)).ToArray();
        m.fx = new[] { new AudioClip(), new AudioClip() };
        return root;
    }

    // One drag over the 140-unit tiles of the board at (0, 0): row r left/right or column c
    // up/down by n tiles.
    static void Drag(char dir, int line, int n)
    {
        // Tile centres lie at x = 70 + 140k and y = -70 - 140k. L starts at the rightmost centre x
        // 630 and U at the bottom centre y -630, so those drags move inward. For example, L21 goes
        // from (630, -350) to (490, -350).
        float x0 = 70, y0 = -70, x1, y1;
        switch (dir)
        {
            case 'L': x0 = 630; y0 = -70 - 140 * line; x1 = x0 - 140 * n; y1 = y0; break;
            // R keeps x0 at 70, the leftmost column.
            case 'R': y0 = -70 - 140 * line; x1 = x0 + 140 * n; y1 = y0; break;
            case 'U': x0 = 70 + 140 * line; y0 = -630; x1 = x0; y1 = y0 + 140 * n; break;
            // D starts at the top row, y -70, and moves down by 140n.
            default: x0 = 70 + 140 * line; x1 = x0; y1 = y0 - 140 * n; break;
        }
        Mouse(x0, y0);
        // Press, step, move, then step again while the button is still held. A release in the same
        // frame as the move does nothing, as the flick test shows, so that second step is what
        // makes the drag count.
        Input.SetMouseButton(0, true);
        Engine.Step();
        Mouse(x1, y1);
        Engine.Step();
        Input.SetMouseButton(0, false);
        // After release, 0.6 seconds pass before the board is read.
        Engine.RunSeconds(0.6f);
    }

    /// <summary>
    /// Row r is children 5r to 5r+4 in sibling order, so ficha22(Clone) reads as 22. The board
    /// order the assertions see is therefore the manager's child order.
    /// </summary>
    static string Row(GameObject manager, int r) =>
        string.Join(",", manager.transform.Cast<Transform>().Skip(r * 5).Take(5).Select(t => t.name.Replace("ficha", "").Replace("(Clone)", "")));

    // Drags (row L/R or column U/D, line, tiles) that bring the game's starting board to its
    // solution on the "normal" level, where a column holding tile 18 (19) pulls the column to its
    // right (left) along.
    const string Solution = "L21 D21 L21 U11 R01 U11 L01 D12 R21 D11 D21 L01 U21 R02 U21 L01 U31 R01 D31 D21 L01 U41 L12 U31 R11 D31 R11 D11 R21 U11 L21 U21 L11 D21 R11 D41 R21 U41 L21 U11 R21 U11 L21 D12 R21 D11 R41 U11 R41 U11 L41 D11 L41 U11 R42 D11 U21 R31 U41 R31 D41 L32 D21";

    /// <summary>
    /// Plays the full solution and checks board 1..25 in reading order, the finish flag, the
    /// character at index 23 of flagsProgreso3, the cables achievement, two Pereza conversation
    /// flags and the destroyed manager.
    /// </summary>
    [Fact]
    public void J39_cables_take_the_box_and_slide_the_board_to_its_solution()
    {
        var alice = Scene(CablesPrefab());
        var cables = Open<cablesManager>(alice, "MSGCatch", "object_cajaCables");
        // Solution assumes this starting board, which begins 22,13,14,9,21.
        Assert.Equal("22,13,14,9,21", Row(cables.gameObject, 0));
        // Each token is a letter, a line digit and a count digit, so a line or count above 9 can't
        // be written.
        foreach (var d in Solution.Split(' ')) Drag(d[0], d[1] - '0', d[2] - '0');
        Assert.Equal(string.Join(",", Enumerable.Range(1, 25)), string.Join(",", Enumerable.Range(0, 5).Select(r => Row(cables.gameObject, r))));
        // The finish flag is already set after the last drag; progress, achievement and
        // conversation flags are checked after one more second.
        Assert.Equal("true", _Flags.GetFlagValue("miniGameCablesTerminado"));
        Engine.RunSeconds(1);
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[23]);
        Assert.Contains(_Flags.ACH_CABLES, Steam.unlocked);
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 4));
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 35));
        // A Unity Object converts to false once destroyed, so this checks that the minigame
        // closed.
        Assert.False(cables);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// GoOut closes the box unsolved; Pereza flag 35 becomes 1 here, against 3 after a solve.
    /// </summary>
    [Fact]
    public void J39_cables_left_unsolved_offer_their_hint()
    {
        var alice = Scene(CablesPrefab());
        var cables = Open<cablesManager>(alice, "MSGCatch", "object_cajaCables");
        cables.SendMessage("GoOut");
        Engine.RunSeconds(1);
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 35));
        Assert.False(cables);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Pressing at (630, -70), the rightmost tile of row 0, then moving 200 units left and
    /// releasing in that same frame leaves the board unchanged. A full Drag afterwards still works.
    /// </summary>
    [Fact]
    public void J39_cables_a_flick_released_in_the_frame_it_moves_changes_nothing()
    {
        var alice = Scene(CablesPrefab());
        var cables = Open<cablesManager>(alice, "MSGCatch", "object_cajaCables");
        string Board() => string.Join("/", Enumerable.Range(0, 5).Select(r => Row(cables.gameObject, r)));
        string start = Board();
        Mouse(630, -70);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Mouse(430, -70);
        Input.SetMouseButton(0, false);
        Engine.RunSeconds(0.6f);
        Assert.Equal(start, Board());
        Drag('D', 3, 1);
        // Column 3 holds tile 18, so column 4 goes down with it.
        Assert.Equal("22,13,14,25,20/10,6,1,9,21/11,7,23,4,5/16,12,3,18,19/17,2,8,24,15", Board());
        Assert.Empty(Engine.Errors);
    }

    // ---- J40 cable solution card ----

    [Fact]
    public void J40_looking_at_the_box_zooms_the_solution_card_and_a_click_returns_it()
    {
        // The card is posed small, rotated 30 degrees at (100, -600) before activation, and the
        // zoom later returns it to exactly this pose.
        var alice = Scene();
        var card = new GameObject("solucion_cables");
        card.SetActive(false);
        card.AddComponent<BoxCollider2D>();
        var zoom = card.AddComponent<solucionCajaCables>();
        card.transform.position = new Vector3(100, -600, 0);
        card.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        card.transform.eulerAngles = new Vector3(0, 0, 30);
        card.SetActive(true);

        // Looking at the box, rather than catching it, is what turns zoom.on.
        alice.SendMessage("MSGSee", "object_cajaCables/300/-300/1");
        Assert.True(Engine.RunUntil(() => zoom.on, 600));
        Engine.RunSeconds(2);
        // Zoomed, the card sits at (684, -385) with z -3000 at unit scale, and its collider is on
        // so a click can reach it.
        Assert.True(Vector3.Distance(card.transform.position, new Vector3(684, -385, -3000)) < 0.01f);
        Assert.True(Vector3.Distance(card.transform.localScale, Vector3.one) < 0.01f);
        Assert.True(card.GetComponent<BoxCollider2D>().enabled);
        // The click sends the card back to its starting position and 30 degrees, and switches the
        // collider off again.
        card.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(2);
        Assert.True(Vector3.Distance(card.transform.position, new Vector3(100, -600, 0)) < 0.01f);
        Assert.Equal(30, card.transform.eulerAngles.z, 2);
        Assert.False(card.GetComponent<BoxCollider2D>().enabled);
        Assert.Empty(Engine.Errors);
    }

    // ---- J41 padlock ----

    static GameObject PadlockPrefab()
    {
        var root = Asset("candado");
        var m = Asset<candadoManager>("manager", root);
        m.fx = new[] { new AudioClip(), new AudioClip() };
        // Four symbols under the manager, 150 units apart along x from local x 100, each sharing
        // the manager's two clips.
        m.simbolos = Enumerable.Range(0, 4).Select(i =>
        {
            var s = Asset<simbolo>("simbolo" + i, m.gameObject);
            s.gameObject.AddComponent<SpriteRenderer>();
            s.transform.localPosition = new Vector3(100 + 150 * i, 0, 0);
            s.fx = m.fx;
            return s.gameObject;
        }).ToArray();
        root.transform.position = new Vector3(0, -700, 0);
        return root;
    }

    // Drags a symbol one slot up (over 40 units), as the pointer does.
    static void StepUp(simbolo s)
    {
        // Presses at the symbol, moves 60 units up in the next frame and releases. That is past
        // the 40-unit threshold, so each call moves pos one slot; pos runs 0 to 4 and wraps from 4
        // to 0.
        Mouse(s.transform.position.x, s.transform.position.y);
        s.SendMessage("MyOnMouseDown");
        Engine.Step();
        Mouse(s.transform.position.x, s.transform.position.y + 60);
        Engine.Step();
        s.SendMessage("MyOnMouseUp");
        Engine.Step();
    }

    /// <summary>
    /// The loop steps each symbol until pos matches 3, 2, 0, 4, whatever pos it starts at.
    /// </summary>
    [Fact]
    public void J41_padlock_the_symbols_dragged_to_the_code_open_it()
    {
        // The padlock prefab is in miniGame slot 1, behind a null slot 0.
        var alice = Scene(null, PadlockPrefab());
        var lockManager = Open<candadoManager>(alice, "MSGSee", "object_puertaPlayaDummy");
        var symbols = lockManager.GetComponentsInChildren<simbolo>();
        int[] code = { 3, 2, 0, 4 };
        for (int i = 0; i < 4; i++)
            while (symbols[i].pos != code[i]) StepUp(symbols[i]);
        Engine.RunSeconds(5);
        Assert.Equal("true", _Flags.GetFlagValue("miniGameCandadoTerminado"));
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[26]);
        Assert.Contains(_Flags.ACH_CANDADO, Steam.unlocked);
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 37));
        Assert.False(lockManager);
        // Alice is unfrozen again once the padlock has closed.
        Assert.False(alice.freeze);
        Assert.Empty(Engine.Errors);
    }

    // ---- J44 wheels ----

    static GameObject WheelsPrefab()
    {
        var root = Asset("ruedas");
        var manager = root.AddComponent<ruedaManager>();
        manager.colgante = Asset("colgante", root).transform;
        var viruta = Asset("viruta");
        // Wheels G, M and P stand at x 200, 450 and 700, y -400, each with radius 100, one shared
        // viruta object, and libelulaArpa expected at 4.
        var wheels = new[] { "G", "M", "P" }.Select((n, i) =>
        {
            var w = Asset<rueda>("rueda" + n, root);
            w.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
            w.transform.position = new Vector3(200 + 250 * i, -400, 0);
            w.libelulaFlag = "libelulaArpa";
            w.libelulaFlagValue = "4";
            w.radio = 100;
            w.viruta = viruta;
            return w;
        }).ToArray();
        // Each wheel links to the other two: wheel i gets wheel i+1 as otraA and wheel i+2 as
        // otraB, modulo 3, so wheel 2 gets wheels 0 and 1.
        for (int i = 0; i < 3; i++)
        {
            wheels[i].otraA = wheels[(i + 1) % 3].gameObject;
            wheels[i].otraB = wheels[(i + 2) % 3].gameObject;
        }
        // One turn of the big wheel back solves it: it and the small one +1, the middle one -1.
        wheels[0].initPosition = 1;
        wheels[1].initPosition = 7;
        wheels[2].initPosition = 1;
        // The pendant hangs under colgante and holds all three wheels; clicking it puts them back
        // at 1, 7, 1.
        var pendant = Asset<colganteRueda>("colganteRueda", manager.colgante.gameObject);
        pendant.gameObject.AddComponent<SpriteRenderer>();
        pendant.sounds = new[] { new AudioClip(), new AudioClip() };
        pendant.ruedaG = wheels[0].gameObject;
        pendant.ruedaM = wheels[1].gameObject;
        pendant.ruedaP = wheels[2].gameObject;
        // The back button's manager is the root itself.
        Asset<minigameBackButton>("atras", root).minigameManager = root.transform;
        return root;
    }

    // A drag to the right above the wheel's centre turns it one step back.
    static void TurnBack(rueda w)
    {
        // Presses 50 units above the centre, moves 30 units right in the next frame, releases,
        // then waits 1.2 seconds.
        Mouse(w.transform.position.x, w.transform.position.y + 50);
        w.SendMessage("MyOnMouseDown");
        Engine.Step();
        Mouse(w.transform.position.x + 30, w.transform.position.y + 50);
        Engine.Step();
        w.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1.2f);
    }

    static Alice WheelsScene()
    {
        var alice = Scene(WheelsPrefab());
        // Set after Scene but before Open. The no-pendant test overrides this to false, and the
        // wheels then stay put with no colganteRueda present.
        _Flags.SetFlagValue("colganteColocadoRueda", "true");
        // Matches libelulaFlagValue 4 on every wheel.
        _Flags.SetFlagValue("libelulaArpa", "4");
        // A loaderFinal with a renderer and tween is present for the ending that solved wheels
        // request.
        var fader = new GameObject("loaderFinal");
        fader.AddComponent<MeshRenderer>();
        fader.AddComponent<DTween>();
        fader.AddComponent<loaderFinal>();
        return alice;
    }

    [Fact]
    public void J44_wheels_turned_to_zero_load_the_ending()
    {
        var alice = WheelsScene();
        var manager = Open<ruedaManager>(alice, "MSGSee", "object_ruedaDummy");
        var wheels = manager.GetComponentsInChildren<rueda>();
        // Positions go from 1, 7, 1 to 0, 0, 0: wheel 0 goes 1 to 0, wheel 2 goes 1 to 0, and
        // wheel 1 wraps from 7 to 0.
        TurnBack(wheels[0]);
        Assert.Equal(new[] { 0, 0, 0 }, wheels.Select(w => w.position));
        // Waits for Engine to record a level request; final must come first.
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600));
        Assert.Equal("final", Engine.LevelsRequested[0]);
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[24]);
        Assert.Contains(_Flags.ACH_RUEDAS, Steam.unlocked);
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 7));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J44_the_pendant_resets_the_wheels_and_the_back_button_leaves()
    {
        var alice = WheelsScene();
        var manager = Open<ruedaManager>(alice, "MSGSee", "object_ruedaDummy");
        Assert.True(alice.inMiniGame);
        var wheels = manager.GetComponentsInChildren<rueda>();
        // In numbers: wheel 0 goes 1 to 0, wheel 1 goes 7 to 6 and wheel 2 goes 1 to 2.
        TurnBack(wheels[1]);
        Assert.Equal(new[] { 0, 6, 2 }, wheels.Select(w => w.position));
        manager.GetComponentInChildren<colganteRueda>().SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1);
        Assert.Equal(new[] { 1, 7, 1 }, wheels.Select(w => w.position));
        // Each position step is 45 degrees of z rotation, so 1 gives 45 and 7 gives 315, and eight
        // steps make a full turn.
        Assert.Equal(new[] { 45f, 315f, 45f }, wheels.Select(w => Mathf.Round(w.transform.eulerAngles.z)));
        manager.GetComponentInChildren<minigameBackButton>().SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1);
        Assert.False(manager);
        Assert.False(alice.inMiniGame);
        // Leaving unsolved sets Pereza flag 7 to 1, against 3 after a solve, and requests no
        // level.
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 7));
        Assert.Empty(Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }

    // ---- J43 flowers ----

    static GameObject Tweened(string name)
    {
        // Fading objects carry a MeshRenderer beside the DTween, and Alpha reads that renderer's
        // material colour.
        var g = new GameObject(name);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<DTween>();
        return g;
    }

    static TextObject Text(string name)
    {
        var g = Tweened(name);
        g.AddComponent<TextMesh>();
        return g.AddComponent<TextObject>();
    }

    // The hint lectern and the dragonfly that a solved puzzle brings out.
    static void Hints()
    {
        var lectern = Tweened("atril_obj");
        lectern.AddComponent<BoxCollider2D>();
        // The lectern's text is a TextObject on its own tweened object.
        lectern.AddComponent<atril>().texto = Text("atril_texto");
        var fly = new GameObject("libelula");
        fly.AddComponent<BoxCollider2D>();
        var l = fly.AddComponent<libelula>();
        l.libelulaFlag = "libelulaArpa";
        // The dragonfly's route and timing arrays are empty rather than null.
        l.rutas = new GameObject[0];
        l.tiemposRutas = new float[0];
    }

    static flor[] FlowersScene()
    {
        Scene();
        Hints();
        var sign = Tweened("rotulo").AddComponent<rotulo>();
        sign.texto = Text("rotulo_texto");
        var anim = Host.Add<animation>("flor_anim");
        anim.enabled = false;
        anim.sheetExposure = new[] { "valanceo,true,100,1", "toca,false,100,1" };
        // The flowers are built under an inactive manager, which is activated only after all five
        // are wired.
        var manager = new GameObject("flores");
        manager.SetActive(false);
        manager.AddComponent<floresManager>().rotuloFondo = sign;
        Host.Add<OnTouchDown>("touch");
        // Flower 5 wakes withered: the withered plant lies over it and its own collider is off.
        var volcan = Host.Add<BoxCollider2D>("object_florVolcan");
        volcan.size = new Vector2(60, 60);
        volcan.transform.position = new Vector3(500, -600, -1);
        Host.Add<SpriteRenderer>("flor5_dummy").enabled = false;
        var flowers = Enumerable.Range(1, 5).Select(n =>
        {
            // Flower 5 is named flor5 and the others ig_flor1 to ig_flor4; only flower 5 starts
            // with its collider off.
            var g = new GameObject(n == 5 ? "flor5" : "ig_flor" + n);
            g.SetActive(false);
            g.transform.parent = manager.transform;
            // Flower n sits at x 100n, so flower 5 at (500, -600) lies under the plant's 60-unit
            // collider, which is nearer the camera at z -1.
            g.transform.position = new Vector3(100 * n, -600, 0);
            var box = g.AddComponent<BoxCollider2D>();
            box.size = new Vector2(60, 60);
            box.enabled = n < 5;
            var grow = g.AddComponent<animation>();
            grow.enabled = false;
            grow.sheetExposure = new[] { "crece,false,100,1" };
            var f = g.AddComponent<flor>();
            // nota is the flower's number 1 to 5, and the winning tune in these tests is 1, 2, 3,
            // 4, 5.
            f.nota = n;
            f.fxNota = new AudioClip();
            f.piezaPuente = new GameObject("puente" + n);
            f.piezaPuente.AddComponent<MeshRenderer>();
            f.piezaPuente.AddComponent<puente>();
            // All flowers share the one flor_anim transform.
            f.ani = anim.transform;
            f.effect = new GameObject("efecto" + n, typeof(AudioSource)).transform;
            f.effect.gameObject.AddComponent<efectoObjetos>().tweeners = new DTween[0];
            g.SetActive(true);
            return f;
        }).ToArray();
        manager.SetActive(true);
        return flowers;
    }

    static float Alpha(GameObject g) => g.GetComponent<Renderer>().material.color.a;

    [Fact]
    public void J43_water_wakes_the_withered_flower_and_the_flowers_played_in_order_power_the_bridge()
    {
        var flowers = FlowersScene();
        var alice = GameObject.Find("Alice").GetComponent<Alice>();
        // Wires Alice's local animation manager to her general animations, and the sequence to
        // Alice, before she is asked to use an object.
        var local = alice.especificAnimationManager = alice.gameObject.AddComponent<AliceLocalAnims>();
        local.aliceAnims = alice.GetComponent<AliceGenAnims>();
        local.animations = alice.GetComponent<AliceGenAnims>().animations;
        GameObject.Find("anims").GetComponent<AnimationSecuence>().alice = alice;
        Host.Add<MeshRenderer>("box").gameObject.AddComponent<inventory>().objects = new GameObject[0];
        Engine.Step();
        // Puts the water glass with Alice; the message's fifth part names its icon.
        _Flags.SetObjectLocation("vaso_agua", "Alice");
        alice.SendMessage("MSGUse", "object_florVolcan/300/-300/1/icon_vaso_agua");
        // Waits, within a limit of 900, until Alice has no action and is not frozen.
        Assert.True(Engine.RunUntil(() => alice.action == "" && !alice.freeze, 900));
        Assert.Equal("true", _Flags.GetFlagValue("florDespierta"));
        Assert.Null(GameObject.Find("object_florVolcan"));
        foreach (var f in flowers)
        {
            // Each flower is clicked through the mouse: pressed for one frame, released, then half
            // a second before the next note.
            Mouse(f.transform.position.x, f.transform.position.y);
            Input.SetMouseButton(0, true);
            Engine.Step();
            Input.SetMouseButton(0, false);
            Engine.RunSeconds(0.5f);
        }
        // Alice is frozen right after the fifth note and free again six seconds later.
        Assert.True(alice.freeze);
        Engine.RunSeconds(6);
        Assert.Equal("true", _Flags.GetFlagValue("miniGameFloresTerminado"));
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[30]);
        Assert.Contains(_Flags.ACH_FLORES, Steam.unlocked);
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 1));
        Assert.Equal("true", _Flags.GetFlagValue("atril_0"));
        // Every bridge piece ends fully opaque.
        Assert.All(flowers, f => Assert.True(Alpha(f.piezaPuente) > 0.99f));
        Assert.False(alice.freeze);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J43_a_visit_after_the_water_finds_flower_5_awake()
    {
        var flowers = FlowersScene();
        // Setting florDespierta without the water still wakes flower 5 after one step: its
        // collider is on, flor5_dummy is shown and the plant is gone.
        _Flags.SetFlagValue("florDespierta", "true");
        Engine.Step();
        Assert.True(flowers[4].GetComponent<Collider2D>().enabled);
        Assert.True(GameObject.Find("flor5_dummy").GetComponent<Renderer>().enabled);
        Assert.Null(GameObject.Find("object_florVolcan"));
        Assert.Empty(Engine.Errors);
    }

    // ---- J42 shells ----

    // The inventory box and the panels its theatre looks at.
    static void Hud()
    {
        // The conversation and pause panels exist but are disabled.
        Host.Add<talkPanel>("panelConv").enabled = false;
        Host.Add<panel_pause>("panel_pause").enabled = false;
        var notebook = new GameObject("libreta");
        notebook.SetActive(false);
        var l = notebook.AddComponent<libretaController>();
        l.objsPagina0 = new DTween[0];
        l.hojaSuperior = Host.Add<SpriteRenderer>("hoja").gameObject;
        l.textBox = Host.Add<TextMesh>("paginas");
        // btnSalir and bloqueadorLibreta share the notebook's single collider.
        l.btnSalir = l.bloqueadorLibreta = notebook.AddComponent<BoxCollider2D>();
        l.drawObj = new GameObject("dibujo").transform;
        notebook.SetActive(true);
        var panel = Host.Add<BoxCollider2D>("panel");
        panel.gameObject.AddComponent<inventoryPanel>();
        var box = Host.Add<inventory>("box");
        box.panel = panel.gameObject;
        box.bgLeft = Tweened("bgLeft");
        box.bgCenter = Tweened("bgCenter");
        box.bgRight = Tweened("bgRight");
        // The box's only object icon is the complete necklace.
        box.objects = new[] { Tweened("icon_collar_conchas_completo") };
    }

    static GameObject Shell(string name, GameObject manager, int types)
    {
        // A shell is parented to the manager's parent, the prefab root, not to the manager.
        var c = Asset<concha>(name, manager.transform.parent.gameObject);
        c.manager = manager;
        c.sounds = new[] { new AudioClip(), new AudioClip() };
        c.fx = Asset("brillo", c.gameObject);
        // One image per type: ten for conchaArena and eleven for conchaCuerda.
        c.tipoImg = Enumerable.Range(0, types).Select(i => Asset("tipo" + i, c.gameObject)).ToArray();
        foreach (var img in c.tipoImg) img.AddComponent<MeshRenderer>();
        c.gameObject.AddComponent<AudioSource>();
        return c.gameObject;
    }

    static GameObject ShellsPrefab()
    {
        var root = Asset("conchas");
        var m = Asset<conchasManager>("manager", root);
        m.fx = new[] { new AudioClip(), new AudioClip() };
        m.conchaArena = Shell("conchaArena", m.gameObject, 10);
        m.conchaArena.AddComponent<CircleCollider2D>();
        m.conchaCuerda = Shell("conchaCuerda", m.gameObject, 11);
        // Ten sand zones and five hooks. Sand shells live under zona objects and picked shells
        // under gancho objects, which is how Sand and the wrong-necklace test tell them apart.
        m.zona = Enumerable.Range(0, 10).Select(i => Asset("zona" + i, root)).ToArray();
        m.gancho = Enumerable.Range(0, 5).Select(i => Asset("gancho" + i, root)).ToArray();
        m.arenaMojada = Asset<SpriteRenderer>("arenaMojada", root).gameObject;
        m.arena = Asset<MeshRenderer>("arena", root).gameObject;
        m.botonAtras = Asset<MeshRenderer>("atras", root).gameObject;
        m.botonAtras.AddComponent<minigameBackButton>().minigameManager = m.transform;
        var water = Asset<agua>("agua", root);
        water.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        water.manager = m.gameObject;
        water.espuma = Asset<MeshRenderer>("espuma", root).gameObject;
        m.agua = water.gameObject;
        return root;
    }

    /// <summary>
    /// Keeps only live shells whose parent's name starts with zona, so those still on the sand.
    /// </summary>
    static concha[] Sand() =>
        Object.FindObjectsOfType(typeof(concha)).Cast<concha>().Where(c => c.transform.parent.name.StartsWith("zona")).ToArray();

    static void Pick(int tipo)
    {
        // Picks the first sand shell of the given type; First throws, failing the test, if none is
        // left.
        var shell = Sand().First(c => c.tipo == tipo);
        shell.SendMessage("MyOnMouseDown");
        shell.SendMessage("MyOnMouseUp");
        Engine.Step();
    }

    static conchasManager ShellsScene()
    {
        var alice = Scene(ShellsPrefab());
        Hints();
        Hud();
        // Puts the incomplete necklace with Alice; a solve takes it away and gives her
        // collar_conchas_completo.
        _Flags.SetObjectLocation("collar_conchas", "Alice");
        var shells = Open<conchasManager>(alice, "MSGSee", "object_arenaDummy");
        // Waits until ten shells lie on the sand.
        Assert.True(Engine.RunUntil(() => Sand().Length == 10, 600));
        return shells;
    }

    [Fact]
    public void J42_shells_picked_in_order_complete_the_necklace()
    {
        var shells = ShellsScene();
        var alice = GameObject.Find("Alice").GetComponent<Alice>();
        Assert.True(alice.inMiniGame);
        // Types 0 to 4 in order, then 15 seconds pass before the checks.
        for (int t = 0; t < 5; t++) Pick(t);
        Engine.RunSeconds(15);
        Assert.Equal("true", _Flags.GetFlagValue("miniGameConchasTerminado"));
        Assert.Equal("", _Flags.GetObjectLocation("collar_conchas"));
        Assert.Equal("Alice", _Flags.GetObjectLocation("collar_conchas_completo"));
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[27]);
        Assert.Contains(_Flags.ACH_CONCHAS, Steam.unlocked);
        Assert.False(shells);
        Assert.False(alice.freeze || alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    // ---- rules the puzzles rest on ----

    [Fact]
    public void Cables_a_click_moves_nothing_and_a_column_holding_tile_18_pulls_its_right_neighbour()
    {
        var cables = Open<cablesManager>(Scene(CablesPrefab()), "MSGCatch", "object_cajaCables");
        // A press and release in place on row 0's first tile leaves the row unchanged.
        Mouse(70, -70);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.RunSeconds(0.6f);
        Assert.Equal("22,13,14,9,21", Row(cables.gameObject, 0));
        // Column 3 reads 9, 4, 18, 24, 25 and becomes 4, 18, 24, 25, 9. Because it holds 18,
        // column 4 also moves: 21, 5, 19, 15, 20 becomes 5, 19, 15, 20, 21.
        Drag('U', 3, 1);
        Assert.Equal("22,13,14,4,5", Row(cables.gameObject, 0));
        Assert.Equal("16,12,3,25,20", Row(cables.gameObject, 3));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Cables_a_board_placed_lower_slides_a_column_down_into_its_bottom_row()
    {
        var cables = Open<cablesManager>(Scene(CablesPrefab()), "MSGCatch", "object_cajaCables");
        // The board is moved 100 units down after opening, so the drag from row 3's centre to row
        // 4's is offset by -100 in y.
        cables.transform.position = new Vector3(0, -100, 0);
        Mouse(70, -100 - 70 - 140 * 3);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Mouse(70, -100 - 70 - 140 * 4);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.RunSeconds(0.6f);
        // Column 0, which reads 22, 10, 11, 16, 17, moves down one, so 17 wraps to the top.
        Assert.Equal("17,13,14,9,21", Row(cables.gameObject, 0));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Padlock_a_wrong_code_stays_closed_and_a_symbol_wraps_past_the_last_slot()
    {
        var alice = Scene(null, PadlockPrefab());
        var lockManager = Open<candadoManager>(alice, "MSGSee", "object_puertaPlayaDummy");
        var symbols = lockManager.GetComponentsInChildren<simbolo>();
        while (symbols[3].pos != 4) StepUp(symbols[3]);
        // The loop before brings symbol 3 to slot 4, and this step wraps it to 0.
        StepUp(symbols[3]);
        Assert.Equal(0, symbols[3].pos);
        // The first three symbols are set right while the last stays at 0, not 4.
        int[] code = { 3, 2, 0 };
        for (int i = 0; i < 3; i++)
            while (symbols[i].pos != code[i]) StepUp(symbols[i]);
        Engine.RunSeconds(5);
        Assert.Equal("false", _Flags.GetFlagValue("miniGameCandadoTerminado"));
        Assert.True(lockManager);
        Assert.Empty(Steam.unlocked);
        // Symbol 3 rests within one unit of local y 0 after its drags.
        Assert.True(Mathf.Abs(symbols[3].transform.localPosition.y) < 1);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Shells_a_wrong_necklace_brings_a_new_wave_and_the_back_button_leaves()
    {
        var shells = ShellsScene();
        var alice = GameObject.Find("Alice").GetComponent<Alice>();
        // Types 0 and 1 are swapped. All five shells still reach the hooks, then within three
        // seconds the hooks empty and ten new shells lie on the sand.
        foreach (int t in new[] { 1, 0, 2, 3, 4 }) Pick(t);
        Assert.Equal(5, Object.FindObjectsOfType(typeof(concha)).Count(c => ((concha)c).transform.parent.name.StartsWith("gancho")));
        Engine.RunSeconds(3);
        Assert.Equal(10, Sand().Length);
        Assert.DoesNotContain(Object.FindObjectsOfType(typeof(concha)), c => ((concha)c).transform.parent.name.StartsWith("gancho"));
        Assert.Equal("false", _Flags.GetFlagValue("miniGameConchasTerminado"));
        Assert.Equal("Alice", _Flags.GetObjectLocation("collar_conchas"));
        // Leaving unsolved keeps the necklace with Alice.
        shells.botonAtras.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(5);
        Assert.False(shells);
        Assert.False(alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Flowers_a_wrong_note_starts_over_and_the_first_note_restarts_the_tune()
    {
        var flowers = FlowersScene();
        Engine.Step();
        // Notes go straight to MyOnMouseUp, so flower 5 plays even with its collider off. In 1, 2,
        // 4 the 4 is wrong; 3 and 5 are also wrong. Then 1, 2, 3 starts over, and the second 1
        // restarts the tune, so 1, 2, 3, 4 is pending and only a 5 is missing.
        foreach (int n in new[] { 1, 2, 4, 3, 5, 1, 2, 3, 1, 2, 3, 4 })
        {
            flowers[n - 1].SendMessage("MyOnMouseUp");
            Engine.RunSeconds(0.5f);
        }
        Engine.RunSeconds(3);
        Assert.Equal("false", _Flags.GetFlagValue("miniGameFloresTerminado"));
        // Until the tune completes, every bridge piece stays almost fully transparent.
        Assert.All(flowers, f => Assert.True(Alpha(f.piezaPuente) < 0.05f));
        flowers[4].SendMessage("MyOnMouseUp");
        Engine.RunSeconds(6);
        Assert.Equal("true", _Flags.GetFlagValue("miniGameFloresTerminado"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Wheels_without_the_pendant_placed_do_not_turn()
    {
        var alice = WheelsScene();
        // Overrides the flag that WheelsScene set, before the minigame opens.
        _Flags.SetFlagValue("colganteColocadoRueda", "false");
        var manager = Open<ruedaManager>(alice, "MSGSee", "object_ruedaDummy");
        var wheels = manager.GetComponentsInChildren<rueda>();
        TurnBack(wheels[0]);
        Assert.Equal(new[] { 1, 7, 1 }, wheels.Select(w => w.position));
        Assert.Null(manager.GetComponentInChildren<colganteRueda>());
        Engine.RunSeconds(3);
        Assert.Empty(Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Exit_button_hides_the_box_while_shown_and_puts_it_back_where_it_was()
    {
        var alice = Scene();
        var box = new GameObject("box");
        // Both positions are local. After one step the exit button sits at y 1000; ShowMe brings
        // it to 350, lifts the box to 1000 and sets inMiniGame, and HideMe undoes all three.
        box.transform.localPosition = new Vector3(0, -300, 0);
        var exit = Host.Add<exitMinigameButton>("exitgamebutton");
        exit.transform.localPosition = new Vector3(900, 350, 0);
        exit.box = box;
        Engine.Step();
        Assert.Equal(1000, exit.transform.localPosition.y);
        exit.ShowMe();
        Assert.Equal(350, exit.transform.localPosition.y);
        Assert.Equal(1000, box.transform.localPosition.y);
        Assert.True(alice.inMiniGame);
        exit.HideMe();
        Assert.Equal(1000, exit.transform.localPosition.y);
        Assert.Equal(-300, box.transform.localPosition.y);
        Assert.False(alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }
}
