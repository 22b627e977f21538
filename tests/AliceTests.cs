/*
 * Builds small Unity scenes in code and drives them frame by frame to check how Alice walks,
 * travels, arrives, takes, looks, talks and uses things, and how the camera, wheel, inventory and
 * intro respond. Each test first calls Level, which resets the host and builds the shared
 * furniture. It then adds its own objects with the helpers below and calls Run to activate every
 * root at once. Input goes through Click and Drag, which move the mouse in the screen space of
 * Camera.main. Wait, Act and Leaves step the engine until a condition holds, or else fail the
 * test. The static roots, cam and talk fields are rebuilt by each Level or Box call, so they
 * belong to the latest scene only.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Alice moves and acts: walking, doors, arrivals, lift, mirror, the action wheel, take, look, talk,
// use, the new-game intro, idle and camera.
public class AliceTests
{
    // ---- the scene: the objects the jobs find by name or tag, with the fields a scene sets ----
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// The camera of the current level, set by Level and read by Box and by the camera assertions.
    /// </summary>
    static GameObject cam;
    /// <summary>
    /// The conversation panel built last by Box; the talk test reads it after Alice speaks.
    /// </summary>
    static talkPanel talk;

    // Roots wait inactive until Run, so each Awake finds the fields already set.
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        else { g.SetActive(false); roots.Add(g); }
        // The position is set after parenting, so x and y are world coordinates even for children.
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component =>
        Obj(name, parent, x, y).AddComponent<T>();

    // A faded or slid piece: a renderer and a tween.
    static GameObject Tw(string name, GameObject parent = null)
    {
        var g = Obj(name, parent);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<DTween>();
        return g;
    }

    // Gives each empty object or transform field of c a child object of its name.
    static T Fill<T>(T c) where T : Component
    {
        // GetFields with no flags lists public fields only, and only fields still null get a
        // child, so Fill is called after the fields a test sets by hand.
        foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.gameObject).transform);
        return c;
    }

    /// <summary>
    /// Puts a square 2D collider of the given side on g, for anything the pointer must hit.
    /// </summary>
    static GameObject Hit(GameObject g, float size)
    {
        g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return g;
    }

    // A sprite-sheet animation of one-second clips, with its sequences.
    static animation Anim(string name, GameObject parent, Alice alice = null)
    {
        var g = Obj(name, parent);
        // The renderer gets a 64 by 64 texture and the filter a four-vertex mesh with four UVs, so
        // the animation has texture and mesh data to work on.
        g.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(64, 64);
        g.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[4], uv = new Vector2[4] };
        var a = g.AddComponent<animation>();
        // A child with its own MeshRenderer serves as the animation's dummy.
        a.dummy = Add<MeshRenderer>("dummy", g).gameObject;
        a.sheetData = "0,0,32,32,0,0";
        a.sheetExposure = new[] { "a,true,1000,1", "b,false,1000,1", "c,false,1000,1" };
        var s = g.AddComponent<AnimationSecuence>();
        s.animController = a;
        s.alice = alice;
        // The sequence strings are passed as they stand; alice stays null for animations that
        // don't belong to her.
        s.secuences = new[] { "1", "2", "1,2", "1", "1", "1", "1" };
        return a;
    }

    /// <summary>
    /// Makes n clips named name plus index, each 0.3 seconds long; Clips(10, "paso") gives paso0 to
    /// paso9.
    /// </summary>
    static AudioClip[] Clips(int n, string name) => Enumerable.Range(0, n).Select(i => new AudioClip { name = name + i, length = 0.3f }).ToArray();

    // A white (walkable) mask of cells of 20 units: x runs 20..760, y -560..20.
    static Texture2D Mask()
    {
        // 40 by 30 pixels, each pixel a 20-unit cell, so pixel column 15 covers x 300 to 320 and
        // column 22 covers x 440 to 460, as the wall tests rely on.
        var t = new Texture2D(40, 30);
        for (int x = 0; x < 40; x++) for (int y = 0; y < 30; y++) t.SetPixel(x, y, Color.white);
        return t;
    }

    // The level loaded: stats, sound channels, cursor, loading screen, camera, notebook, pause panel,
    // Alice with her animations, and the entry "door" she walks in by, from (40,-300) to (100,-300).
    static Alice Level(string location, Texture2D mask = null)
    {
        // The host is reset and roots cleared before anything is built, so no object of an earlier
        // test stays in the list.
        Host.Fresh();
        roots.Clear();
        // The level is loaded and stepped once, and the request list is then cleared, so Leaves
        // sees only the levels the test itself asks for.
        Application.LoadLevel(location);
        Engine.Step();
        Engine.LevelsRequested.Clear();
        // Names and values are comma-separated and matched by position: entry becomes "door", the
        // name of the entry built at the end, and location becomes the level's name.
        _Flags.SetFlagValue("entry,location", "door," + location);
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        Add<statsManager>("StatsManager");
        var fx = Add<fxPlayer>("_fxPlayer").gameObject;
        // Sixteen channels, canal0 to canal15, each with an AudioSource; tests read the clips they
        // hold through fxPlayer.sCanal.
        for (int i = 0; i < 16; i++) Add<AudioSource>("canal" + i, fx).gameObject.AddComponent<fxPlayerCanal>();
        var cursor = Obj("cursorPointer", tag: "cursorPointer");
        // The cursor gets two pointer children, hand and icon_palo.
        cursor.AddComponent<cursorPointer>().pointers = new[] { Obj("hand", cursor), Obj("icon_palo", cursor) };
        var load = Tw("loadingScreen", Obj("Background")).AddComponent<loadingScreen>();
        load.cat = Tw("cat", load.gameObject).GetComponent<DTween>();
        load.tipText = Tw("tip", load.gameObject).AddComponent<TextMesh>();
        // The loading screen gets an empty camera list.
        load.cameras = new Camera[0];

        // The camera starts at (400, -300) and is pulled back to z -1000; the arrival test expects
        // it still at z -1000 after it moves.
        cam = Obj("camera", null, 400, -300, "MainCamera");
        cam.transform.position += new Vector3(0, 0, -1000);
        cam.AddComponent<Camera>().orthographicSize = 384;
        cam.AddComponent<DTween>();
        var c = cam.AddComponent<camera>();
        c.cine_up = Tw("cine_up", cam);
        c.cine_down = Tw("cine_down", cam);
        c.musicManager = Add<_Music>("musicManager").gameObject;
        c.musicManager.GetComponent<_Music>().mix = new AudioClip[0];
        // Scroll bounds span x 300 to 700 and y -400 to -200; the arrival and idle tests expect
        // the camera to stay inside them.
        c.scrollMin = new Vector2(300, -400);
        c.scrollMax = new Vector2(700, -200);

        var l = Add<libretaController>("libreta");
        l.objsPagina0 = new DTween[0];
        l.hojaSuperior = Add<SpriteRenderer>("hoja", l.gameObject).gameObject;
        l.textBox = Add<TextMesh>("pag", l.gameObject);
        // One collider serves as both the exit button and the notebook blocker.
        l.btnSalir = l.bloqueadorLibreta = Add<BoxCollider2D>("salir", l.gameObject);
        Fill(l);
        Add<panel_pause>("panel_pause").visible = false;

        var a = Obj("Alice", tag: "Alice");
        var alice = a.AddComponent<Alice>();
        var gen = a.AddComponent<AliceGenAnims>();
        a.AddComponent<DTween>();
        gen.dummy = Obj("dummyAlice", a);
        gen.exceptionalDummie = Add<SpriteRenderer>("exceptional", a);
        // Nineteen generic animations, all linked to Alice; the idle test treats index 6 as the
        // waiting one.
        gen.animations = Enumerable.Range(0, 19).Select(i => Anim("anim" + i, a, alice)).ToArray();
        var local = alice.especificAnimationManager = Add<AliceLocalAnims>("localAnims");
        local.aliceAnims = gen;
        local.animations = Enumerable.Range(0, 8).Select(i => Anim("local" + i, local.gameObject, alice)).ToArray();
        // A mask passed by the caller replaces the all-white one.
        alice.mask = mask ?? Mask();
        alice.pivotLR = Obj("pivotLR", a);
        alice.freezeRectangle = Obj("freeze", a);
        // Ten step clips, eight effect clips and one take clip; tests compare played clips against
        // these arrays, for example fx[0] when Alice refuses.
        alice.fxPasos = Clips(10, "paso");
        alice.fx = Clips(8, "fx");
        alice.fxCoger = Clips(1, "coger")[0];
        // The default entry is clicked at (100, -300) and starts Alice at (40, -300); the arrival
        // test expects her to end at (100, -300).
        Door<locationEntry>("entry", null, "door", new Vector2(40, -300), new Vector2(100, -300));
        return alice;
    }

    static void Run(float seconds = 3)
    {
        // ToList iterates over a copy of roots; activating each root runs its Awake with the
        // fields already set.
        foreach (var r in roots.ToList()) r.SetActive(true);
        // The engine then runs for the given seconds, so Run(0) only activates the scene.
        Engine.RunSeconds(seconds);
    }

    // The walk area behind everything and the input code that hit-tests the pointer.
    static void WalkArea(Alice alice)
    {
        // The collider is a 2000-unit square centred on (400, -300), so every point the tests
        // click lies on it; z 10 puts it behind the objects at z 0.
        var g = Hit(Obj("walkArea", null, 400, -300), 2000);
        g.transform.position += new Vector3(0, 0, 10);
        // The walk rectangle is given Alice's object.
        g.AddComponent<aliceWalkRectangle>().Alice = alice.gameObject;
        Add<OnTouchDown>("touch");
    }

    // Press at one point, move the pointer (held) to another and release there.
    static void Drag(Vector2 from, Vector2 to, float hold = 0)
    {
        // Points are world positions converted through Camera.main, so they still land on the same
        // objects after the camera scrolls.
        Input.mousePosition = Camera.main.WorldToScreenPoint(from);
        Input.SetMouseButton(0, true);
        // The button is held for two frames at the start point before the pointer moves, then for
        // hold seconds at the end point; one step after release lets the release be seen.
        Engine.Run(2);
        Input.mousePosition = Camera.main.WorldToScreenPoint(to);
        Engine.RunSeconds(hold);
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    /// <summary>
    /// A click is a drag that doesn't move and holds for zero seconds.
    /// </summary>
    static void Click(Vector2 at) => Drag(at, at);

    /// <summary>
    /// Steps up to frames times (600 by default) and fails the test unless done became true.
    /// </summary>
    static void Wait(System.Func<bool> done, int frames = 600) => Assert.True(Engine.RunUntil(done, frames));

    static void Leaves(string level)
    {
        // Waits for any level request, then requires exactly one request, for the named level.
        Wait(() => Engine.LevelsRequested.Count > 0);
        Assert.Equal(new[] { level }, Engine.LevelsRequested);
    }

    // Sends Alice what the input code sends and waits until she has done it.
    static void Act(Alice alice, string message, string par)
    {
        alice.SendMessage(message, par);
        // Done means no pending action, not walking and not frozen, within 1800 frames.
        Wait(() => alice.action == "" && !alice.going && !alice.Frozen(), 1800);
    }

    // A door, lift, mirror or entry: where it is clicked, the point Alice walks to and the one she
    // leaves by (or comes from and goes to).
    static T Door<T>(string name, string location, string entry, Vector2 from, Vector2 to) where T : Component
    {
        // The 40-unit collider sits on the to point, which is where door tests click.
        var g = Hit(Obj(name, null, to.x, to.y), 40);
        g.AddComponent<AudioSource>();
        var d = g.AddComponent<T>();
        var f = Add<MeshRenderer>("from", g, from.x, from.y).gameObject;
        var t = Add<MeshRenderer>("to", g, to.x, to.y).gameObject;
        // Only those of location, entryName, from and to that T declares as public fields are set;
        // GetField returns null for the rest and ?. skips them, so one helper serves actionTravel,
        // actionAscensor, actionEspejo and both entry types.
        foreach (var n in new[] { "location", "entryName", "from", "to" })
            typeof(T).GetField(n)?.SetValue(d, n == "location" ? location : n == "entryName" ? entry : n == "from" ? f : (object)t);
        return d;
    }

    // The wheel: eye, mouth and hand on "actions", each with its enabled and disabled sprite, over
    // a blocker that closes it.
    static actionsWheel Wheel()
    {
        // The wheel is tagged ActionsWheel.
        var w = Obj("ActionsWheel", tag: "ActionsWheel");
        var wheel = w.AddComponent<actionsWheel>();
        wheel.actions = Obj("actions", w);
        wheel.block = Hit(Obj("block", w), 2000);
        // The block sits at local z 5, behind the icons, and covers 2000 units, so a click off the
        // icons lands on it; its actionsWheelClose gets the wheel.
        wheel.block.transform.localPosition = new Vector3(0, 0, 5);
        wheel.block.AddComponent<actionsWheelClose>().actionsWheel = w;
        // Builds one icon with a 60-unit collider and a component T whose public actionsWheel
        // field is set to the wheel by reflection; its On and Off sprite children are returned
        // through out.
        GameObject Icon<T>(string name, out GameObject on, out GameObject off) where T : Component
        {
            var g = Hit(Obj(name, wheel.actions), 60);
            typeof(T).GetField("actionsWheel").SetValue(g.AddComponent<T>(), w);
            on = Add<MeshRenderer>(name + "On", g).gameObject;
            off = Add<MeshRenderer>(name + "Off", g).gameObject;
            return g;
        }
        wheel.actionEye = Icon<actionEye>("Eye", out wheel.actionEyeEnabled, out wheel.actionEyeDisabled);
        wheel.actionMouth = Icon<actionMouth>("Mouth", out wheel.actionMouthEnabled, out wheel.actionMouthDisabled);
        wheel.actionHand = Icon<actionHand>("Hand", out wheel.actionHandEnabled, out wheel.actionHandDisabled);
        return wheel;
    }

    // A scene object with its actions; Alice goes 60 left and 40 below it for each, facing left.
    static objectActions Thing(string name, float x, float y, bool eye, bool hand, bool mouth, bool inLevelTable = true)
    {
        var o = Hit(Obj(name, null, x, y), 60).AddComponent<objectActions>();
        // checkLocation takes inLevelTable; the carried-off test expects such a thing to be gone
        // when its object is recorded as Alice's.
        o.actionEye = eye; o.actionHand = hand; o.actionMouth = mouth; o.checkLocation = inLevelTable;
        // Each point sits at (x - 60, y - 40) with x scale -1; for a thing at (500, -250) the
        // wheel test expects Alice at (440, -290) with pivotLR x scale -1.
        GameObject Point(string n) { var p = Obj(n, o.gameObject, x - 60, y - 40); p.transform.localScale = new Vector3(-1, 1, 1); return p; }
        o.actionEyePosition = Point("eyePos");
        o.actionHandPosition = Point("handPos");
        o.actionMouthPosition = Point("mouthPos");
        o.actionUsePosition = Point("usePos");
        return o;
    }

    // The inventory box on the camera, its panel of item icons, and the conversation panel (the
    // inventory checks it) with a node for Arpa and the exit node.
    static inventory Box(params string[] icons)
    {
        // The box hangs on the camera at local (450, 300, 400), so it scrolls with the view.
        var inv = Hit(Obj("box", cam), 60).AddComponent<inventory>();
        inv.transform.localPosition = new Vector3(450, 300, 400);
        var hud = Obj("hud", cam);
        hud.transform.localPosition = new Vector3(700, 0, 500);
        inv.panel = Obj("panel", hud);
        // The panel's collider is 2000 by 150, behind its icons.
        inv.panel.AddComponent<BoxCollider2D>().size = new Vector2(2000, 150);
        inv.panel.AddComponent<inventoryPanel>();
        inv.bgLeft = Tw("bgLeft", inv.panel);
        inv.bgCenter = Tw("bgCenter", inv.panel);
        inv.bgRight = Tw("bgRight", inv.panel);
        inv.objects = icons.Select(n =>
        {
            var io = Hit(Tw(n, inv.panel), 80).AddComponent<inventoryObject>();
            // Each icon sits at local z -10, in front of the panel, and carries an 80-unit
            // collider and a glow child.
            io.transform.localPosition = new Vector3(0, 0, -10);
            io.panel = inv.panel;
            io.glow = Add<MeshRenderer>("glow", io.gameObject).gameObject;
            return io.gameObject;
        }).ToArray();
        // The panel is tagged panelCamara and has a one-unit collider.
        talk = Hit(Obj("panelConv", cam, tag: "panelCamara"), 1).AddComponent<talkPanel>();
        talk.fondoI = Tw("fondoI", talk.gameObject).transform;
        talk.fondoD = Tw("fondoD", talk.gameObject).transform;
        talk.fondoC = Tw("fondoC", talk.gameObject).transform;
        // The panel starts with no active nodes.
        talk.nodosActivos = new talkNodo[0];
        talk.nodosIniciales = new[] { TalkerId.Arpa, TalkerId.Generico }.Select(who =>
        {
            var n = Hit(Tw("nodo" + who, talk.gameObject), 1).AddComponent<talkNodo>();
            n.gameObject.AddComponent<SpriteRenderer>();
            // Only the Generico node exits; the Arpa node doesn't.
            n.talkerId = who; n.exits = who == TalkerId.Generico; n.panel = talk;
            return n;
        }).ToArray();
        return inv;
    }

    static atril Lectern(string name, int id)
    {
        var l = Hit(Tw(name), 60).AddComponent<atril>();
        l.atrilId = id;
        // The lectern's text time is one second.
        l.tiempoTexto = 1;
        l.texto = Tw("texto", l.gameObject).AddComponent<TextObject>();
        l.texto.gameObject.AddComponent<TextMesh>();
        return l;
    }

    // A tutorial pop-up that a tap hides.
    static TutoText Tuto(string name)
    {
        var t = Tw(name).AddComponent<TutoText>();
        // The pop-up's hide time is one second.
        t.hideTime = 1;
        return t;
    }

    // ---- the jobs ----

    [Fact]
    public void Walk_follows_the_mask_around_a_wall_and_stops_at_the_click()
    {
        var mask = Mask();
        // Black pixels fill rows 5 to 28 of column 15.
        for (int y = 5; y < 29; y++) mask.SetPixel(15, y, Color.black);   // a wall at x 300..320 above y -500
        var alice = Level("pasillos", mask);
        WalkArea(alice);
        // The step zone runs from (-100, 100) to (1000, -1000), enclosing the whole walkable area,
        // so every step falls inside it.
        var zone = Add<SetFXPasos>("pasosArena");
        zone._Alice = alice.gameObject;
        zone._min = Obj("min", zone.gameObject, -100, 100).transform;
        zone._max = Obj("max", zone.gameObject, 1000, -1000).transform;
        var mirror = Add<aliceReflejo>("reflejo");
        mirror.alice = alice.gameObject;
        mirror.animations = Obj("anims", mirror.gameObject);
        // Five mirror animations, N, NE, E, SE and S, go into the reflection's five slots in that
        // order.
        var anims = new[] { "N", "NE", "E", "SE", "S" }.Select(n => Anim(n, mirror.animations).gameObject).ToArray();
        (mirror.anim_N, mirror.anim_NE_NO, mirror.anim_E_O, mirror.anim_SE_SO, mirror.anim_S) = (anims[0], anims[1], anims[2], anims[3], anims[4]);
        Run();

        var path = new List<Vector3>();
        Click(new Vector2(500, -300));
        Assert.True(alice.going);
        // Records Alice's position each frame until she stops, within 1200 frames.
        Wait(() => { path.Add(alice.transform.position); return !alice.going; }, 1200);
        Assert.Equal(new Vector3(500, -300, 0), alice.transform.position);
        // No recorded point lies in the wall band, x 300 to 320 above y -500.
        Assert.DoesNotContain(path, p => p.x >= 300 && p.x < 320 && p.y > -500);
        var steps = fxPlayer.sCanal.Select(c => c.audio.clip).Where(c => c != null).ToList();
        Assert.NotEmpty(steps);
        // Every step clip played is one of the last five of the ten, paso5 to paso9.
        Assert.All(steps, c => Assert.Contains(c, alice.fxPasos.Skip(5)));
        // Once Alice stands at (500, -300), the reflection is expected at (520, -600) with z 1005.
        Assert.Equal(new Vector3(520, -600, 1005), mirror.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Door_walks_Alice_there_then_sets_entry_and_location_and_asks_for_the_level()
    {
        var alice = Level("pasillos");
        WalkArea(alice);
        Door<actionTravel>("puertaSalaMaquinas", "salaMaquinas", "pasillo", new Vector2(600, -300), new Vector2(700, -300));
        Run();
        Click(new Vector2(700, -300));
        Leaves("salaMaquinas");
        Assert.Equal("pasillo", _Flags.GetFlagValue("entry"));
        Assert.Equal("salaMaquinas", _Flags.GetFlagValue("location"));
        // Alice ends on the door's to point.
        Assert.Equal(new Vector3(700, -300, 0), alice.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Arrival_walks_Alice_in_by_the_entry_named_by_the_flag_and_places_the_camera()
    {
        var alice = Level("pasillos");
        // A second entry named otherDoor is built, but the entry flag still names "door".
        Door<locationEntry>("entryOther", null, "otherDoor", new Vector2(600, -200), new Vector2(650, -200));
        Run();
        Assert.Equal(new Vector3(100, -300, 0), alice.transform.position);
        Assert.False(alice.Frozen() || alice.inMiniGame);
        // Alice stands at x 100, left of scrollMin.x 300, and the camera is expected at that
        // bound; y -300 lies inside the y bounds.
        Assert.Equal(new Vector3(300, -300, -1000), cam.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Arrival_after_a_start_on_a_machine_with_a_decimal_comma_reads_the_entry_points()
    {
        // it-IT uses a comma as its decimal separator, and it is set before the intro and the
        // level are built.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
        Host.Fresh();
        // An IntroController is added and stepped before Level builds the scene.
        Host.Add<IntroController>("IntroController");
        Engine.Step();
        var alice = Level("pasillos");
        // The entry flag is set after Level, so Alice arrives by the entry named coma.
        _Flags.SetFlagValue("entry", "coma");
        // Half-unit coordinates, so the expected 150.5 holds only if the fraction survives the
        // trip through the entry.
        Door<locationEntry>("entryComa", null, "coma", new Vector2(40.5f, -380.5f), new Vector2(150.5f, -380.5f));
        Run();
        Assert.Equal(new Vector3(150.5f, -380.5f, 0), alice.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Flying_arrival_carries_Alice_with_the_lift()
    {
        var alice = Level("atalayaInterior");
        _Flags.SetFlagValue("entry", "ascensor");
        var lift = Tw("elevador");
        lift.transform.position = new Vector3(500, -500, 0);
        var entry = Door<locationEntryFlying>("entryAscensor", null, "ascensor", new Vector2(0, -400), new Vector2(0, -200));
        entry.linkedObj = lift;
        entry.time = 2;
        entry.aliceOffset = new Vector3(10, 40, 0);
        // Run(0) activates without stepping; Wait then steps until Alice is frozen, within 60
        // frames.
        Run(0);
        Wait(() => alice.Frozen(), 60);
        // While the lift rides, Alice sits at the lift's position plus the offset (10, 40).
        Assert.Equal(lift.transform.position + entry.aliceOffset, alice.transform.position);
        Engine.RunSeconds(3);
        // The lift rose from y -500 to -300, the same 200 as the gap from y -400 to y -200.
        Assert.Equal(new Vector3(500, -300, 0), lift.transform.position);
        // Alice ends at the lift's (500, -300) plus (10, 40), which is (510, -260).
        Assert.Equal(new Vector3(510, -260, 0), alice.transform.position);
        Assert.False(alice.Frozen() || alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Lift_takes_Alice_down_with_it_and_travels()
    {
        var alice = Level("gigante");
        WalkArea(alice);
        var c = Add<controladorBuitres>("Controller");
        c.buitreMalo = Anim("buitreMalo", c.gameObject);
        Fill(c);
        // Sixteen starting inputs of -1.
        c.inicioInput = Enumerable.Repeat(-1, 16).ToArray();
        c.solucionInput[0] = 1;
        c.sonidos = Clips(2, "buitres");
        c.ascensor = Tw("plataforma", c.gameObject).GetComponent<DTween>();
        // The platform's target is (-300, -500), reached in one second.
        c.posAscensor = new Vector2(-300, -500);
        c.ascensorTiempo = 1;
        Door<actionAscensor>("ascensor", "atalayaInterior", "ascensor", new Vector2(600, -300), new Vector2(650, -300));
        Run();
        Click(new Vector2(650, -300));
        Leaves("atalayaInterior");
        Assert.Equal("ascensor", _Flags.GetFlagValue("entry"));
        // Alice is expected at the lift's from x, 600, and at the platform target's y, -500.
        Assert.Equal(new Vector3(600, -500, 0), alice.transform.position);
        Assert.Equal(-500, c.ascensor.transform.position.y);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Mirror_fades_to_white_and_sends_Alice_back_to_bed()
    {
        var alice = Level("espejos");
        WalkArea(alice);
        // The fade renderer is read after the level request.
        var fade = Tw("whiteFade").GetComponent<Renderer>();
        Door<actionEspejo>("espejoSalida", "dormitorio", "cama", new Vector2(600, -300), new Vector2(650, -300));
        Run();
        Click(new Vector2(650, -300));
        Leaves("dormitorio");
        Assert.Equal("cama", _Flags.GetFlagValue("entry"));
        // PlayerPrefs, the Pereza conversation flag and flagsProgreso3 position 29 are checked
        // against the values the mirror leaves.
        Assert.Equal(3, PlayerPrefs.GetInt("DormitorioOrigen"));
        Assert.Equal(1f, fade.material.color.a);
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 43));
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[29]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Wheel_opens_with_the_actions_the_object_allows_and_the_eye_sends_Alice_to_look()
    {
        var alice = Level("pasillos");
        WalkArea(alice);
        var wheel = Wheel();
        // checkLocation is off for this thing.
        var thing = Thing("object_cajon", 500, -250, eye: true, hand: true, mouth: false, inLevelTable: false);
        Run();
        Click(thing.transform.position);
        // Waits up to 120 frames for the wheel to open and wait.
        Wait(() => wheel.state == "wait", 120);
        Assert.True(wheel.CanEye() && wheel.CanHand() && !wheel.CanMouth());
        // The mouth icon shows its disabled sprite and hides its enabled one.
        Assert.True(wheel.actionMouthDisabled.renderer.enabled && !wheel.actionMouthEnabled.renderer.enabled);
        Click(wheel.actionEye.transform.position);
        // The click on the eye has already closed the wheel when Click returns.
        Assert.Equal("close", wheel.state);
        Wait(() => alice.action == "seeGo", 60);
        Wait(() => alice.action == "" && !alice.going, 300);
        // Alice stands on eyePos, 60 left and 40 below the thing, facing left.
        Assert.Equal(new Vector3(440, -290, 0), alice.transform.position);
        Assert.Equal(-1, alice.pivotLR.transform.localScale.x);
        Engine.RunSeconds(1);
        // Once closed, the wheel is parked at x -1000000.
        Assert.Equal(-1000000, wheel.transform.position.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Take_removes_the_object_and_the_inventory_shows_it_with_Alice()
    {
        var alice = Level("laberintoEntrada");
        WalkArea(alice);
        var wheel = Wheel();
        // objects[0] is the candle icon and objects[1] the stone icon.
        var inv = Box("icon_vela", "icon_piedra");
        var stone = Thing("object_piedra", 500, -250, eye: true, hand: true, mouth: false);
        Run();
        Click(stone.transform.position);
        Wait(() => wheel.state == "wait", 120);
        Click(wheel.actionHand.transform.position);
        // !stone uses Unity's overloaded null check, true once the object is destroyed.
        Wait(() => !stone);
        Wait(() => _Flags.GetObjectLocation("piedra") == "Alice", 300);
        // Only the taken object's icon shows in the open box.
        Assert.True(inv.IsOpen() && inv.objects[1].activeSelf && !inv.objects[0].activeSelf);
        Engine.RunSeconds(5);
        // Five seconds later the box has closed and Alice is free again.
        Assert.False(inv.IsOpen() || alice.Frozen());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Operated_objects_run_their_case_computer_switch_and_pendant_tree()
    {
        var alice = Level("arbol");
        Box("icon_collar");
        var amiga = Fill(Add<a500>("amiga500"));
        var celda = Fill(Add<controladorCelda>("Controller"));
        var dancer = Fill(Add<bailarina>("bailarina"));
        Lectern("atril_obj", 0);
        var rama = Tw("Rama_07").AddComponent<rama_colgante>();
        rama.ramaColg = Add<ramas_arbol>("ramas");
        rama.ramaColg.ramas = new Transform[0];
        Tuto("tuto_6");
        Run();

        // The parameter is slash-separated, with the object name first and a trailing slash; every
        // message in these tests uses this form.
        Act(alice, "MSGCatch", "object_ordenador/300/-300/1/");
        // The computer's disk is expected at local z 1.
        Assert.Equal(1, amiga.disco.transform.localPosition.z);

        Act(alice, "MSGCatch", "object_interruptor/300/-300/1/");
        // The first switch press leaves the light at scale one.
        Assert.Equal(Vector3.one, celda.luz.localScale);
        // SwitchSwitch true lets the second press finish the cell minigame, after which the light
        // is at scale zero and the dancer is active.
        celda.gameObject.SendMessage("SwitchSwitch", true);
        Act(alice, "MSGCatch", "object_interruptor/300/-300/1/");
        Wait(() => _Flags.GetFlagValue("miniGameCeldaTerminado") == "true", 120);
        Assert.Equal(Vector3.zero, celda.luz.localScale);
        Assert.True(dancer.activa);

        // Sent without Act because the wait is on the collar's location, within 1200 frames.
        alice.SendMessage("MSGCatch", "object_collar_obj/300/-300/1/");
        Wait(() => _Flags.GetObjectLocation("collar") == "Alice", 1200);
        Assert.Equal("true", _Flags.GetFlagValue("haCogidoCollar"));
        Assert.Equal("true", _Flags.GetFlagValue("atril_0"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Look_shows_the_lectern_text_and_opens_the_minigame()
    {
        var alice = Level("atalayaInterior");
        _Flags.SetFlagValue("atril_3", "true");
        var lectern = Lectern("atril_obj", 3);
        // The minigame prefab is built from an empty JSON object.
        alice.miniGame = new[] { Resources.Build("ruedas", System.Text.Json.JsonDocument.Parse("{}").RootElement, null) };
        Run();
        alice.SendMessage("MSGSee", "atril_obj/300/-300/1/");
        // Waits until the lectern's text is fully opaque.
        Wait(() => lectern.texto.renderer.material.color.a == 1, 300);
        Act(alice, "MSGSee", "object_ruedaDummy/300/-300/1/");
        // Looking at the wheel dummy is expected to spawn the ruedas clone and put Alice in a
        // minigame.
        Wait(() => GameObject.Find("ruedas(Clone)") != null, 60);
        Assert.True(alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Talk_opens_the_panel_for_the_talker_or_Alice_refuses_with_the_hint()
    {
        var alice = Level("arbol");
        Box();
        var tree = Add<ArbolController>("Controller");
        var stick = Hit(Tw("palito", tree.gameObject), 40);
        // The stick's collider starts disabled; the end of the test expects it enabled.
        stick.GetComponent<Collider2D>().enabled = false;
        tree.palito = stick.GetComponent<DTween>();
        tree.palitoDestino = Obj("palitoDestino", tree.gameObject, 200, -200).transform;
        tree.flecha = Tw("flecha", tree.gameObject);
        tree.tutoPereza = Tuto("tuto_pereza");
        Fill(tree);
        Run();

        Act(alice, "MSGTalk", "psi_arpa/300/-300/1/");
        Wait(() => talk.IsVisible(), 60);
        Assert.Equal(TalkerId.Arpa, talk.GetLastTalker());
        // Every initial node's renderer is shown.
        Assert.All(talk.nodosIniciales, n => Assert.True(n.renderer.enabled));
        // Talking to Arpa is expected to set position 18 of flagsProgreso3.
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[18]);
        talk.gameObject.SendMessage("Close");
        Engine.RunSeconds(2);

        // Pereza is expected to refuse: no panel, the fx[0] clip played and Alice frozen.
        alice.SendMessage("MSGTalk", "psi_pereza/300/-300/1/");
        Engine.RunSeconds(7);
        Assert.False(talk.IsVisible());
        Assert.Contains(fxPlayer.sCanal, c => c.audio.clip == alice.fx[0]);
        Assert.True(alice.Frozen());
        Engine.RunSeconds(10);
        // Ten seconds on, the stick is expected at palitoDestino, (200, -200), and clickable.
        Assert.Equal(new Vector3(200, -200, 0), stick.transform.position);
        Assert.True(stick.GetComponent<Collider2D>().enabled);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Use_the_stick_from_the_box_on_Pereza_wakes_her_and_a_wrong_pair_is_refused()
    {
        var alice = Level("arbol");
        WalkArea(alice);
        var inv = Box("icon_palo");
        // The stick is recorded as Alice's, so its icon shows in the box.
        _Flags.SetObjectLocation("palo", "Alice");
        var pereza = Thing("psi_pereza", 600, -200, eye: true, hand: false, mouth: true, inLevelTable: false);
        var sloth = pereza.gameObject.AddComponent<Pereza>();
        sloth.animationController = Anim("perezaAnim", pereza.gameObject);
        sloth.fx = Clips(2, "pereza");
        var trunk = Thing("object_tronco", 300, -150, eye: true, hand: false, mouth: false, inLevelTable: false);
        Tuto("tuto_3");
        var sign = Tw("rotulo").AddComponent<rotulo>();
        sign.texto = Tw("textoRotulo", sign.gameObject).AddComponent<TextObject>();
        sign.texto.gameObject.AddComponent<TextMesh>();
        Run();

        var stick = inv.objects[0];
        Click(inv.transform.position);
        // The box is open once its panel sits below local y -95.
        Wait(() => inv.IsOpen() && inv.panel.transform.localPosition.y < -95, 120);
        Assert.True(stick.activeSelf);
        // Drags the stick icon onto the trunk and holds there for 0.2 seconds.
        Drag(stick.transform.position, trunk.transform.position, 0.2f);
        Wait(() => alice.action == "useGo", 60);
        Wait(() => alice.action == "" && !alice.going, 300);
        Engine.RunSeconds(0.5f);
        // The wrong pair is refused with fx[0]; the stick stays Alice's and Pereza stays asleep.
        Assert.Contains(fxPlayer.sCanal, c => c.audio.clip == alice.fx[0]);
        Assert.Equal("Alice", _Flags.GetObjectLocation("palo"));
        Assert.Equal("false", _Flags.GetFlagValue("perezaDespierta"));
        Wait(() => !alice.Frozen(), 300);

        Click(inv.transform.position);
        Wait(() => inv.panel.transform.localPosition.y < -95, 120);
        Drag(stick.transform.position, pereza.transform.position, 0.2f);
        // The stick on Pereza moves her to despertar, sets perezaDespierta, shows the sign and
        // ends in despierto.
        Wait(() => sloth.estado == perezaFSB.despertar);
        Assert.Equal("true", _Flags.GetFlagValue("perezaDespierta"));
        Wait(() => sign.renderer.material.color.a == 1);
        Wait(() => sloth.estado == perezaFSB.despierto);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Alice_without_her_animations_says_so_and_the_level_runs_on()
    {
        var alice = Level("pasillos");
        // The component is destroyed and one step lets the destroy take effect before the scene
        // runs.
        Object.Destroy(alice.GetComponent<AliceGenAnims>());
        Engine.Step();
        var said = new System.IO.StringWriter();
        var stdout = System.Console.Out;
        // Console output is captured so the test can check Alice's message.
        System.Console.SetOut(said);
        // The run goes on its own thread so a Start that keeps waiting can't block the test; Join
        // gives it five seconds.
        var run = new System.Threading.Thread(() => Run(1));
        run.Start();
        bool ended = run.Join(5000);
        if (!ended) alice.gameObject.AddComponent<AliceGenAnims>();   // ends a Start that waits for it
        // The second Join waits for the thread in either case.
        run.Join();
        // The console is restored before the asserts.
        System.Console.SetOut(stdout);
        Assert.True(ended);
        Assert.Contains("CONTROLADOR DE ANIMACIONES NO ENCONTRADO", said.ToString());
    }

    [Fact]
    public void Digging_the_sand_gives_the_disk_once_even_after_it_went_into_the_computer()
    {
        var alice = Level("playa");
        Box("icon_palo", "icon_disquette");
        _Flags.SetObjectLocation("palo", "Alice");
        Run();
        // For MSGUse the item's icon name follows the last slash.
        Act(alice, "MSGUse", "object_arenaDummy/300/-300/1/icon_palo");
        Engine.RunSeconds(3);
        Assert.Equal("Alice", _Flags.GetObjectLocation("disquette"));
        Act(alice, "MSGUse", "object_ordenador/300/-300/1/icon_disquette");
        // Putting the disk in sets disquetteMetido and clears the disk's location.
        Assert.Equal(("true", ""), (_Flags.GetFlagValue("disquetteMetido"), _Flags.GetObjectLocation("disquette")));
        Act(alice, "MSGUse", "object_arenaDummy/300/-300/1/icon_palo");
        Engine.RunSeconds(3);
        // A second dig leaves the disk's location empty.
        Assert.Equal("", _Flags.GetObjectLocation("disquette"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void New_game_intro_draws_the_title_and_a_tap_once_it_is_drawn_ends_it()
    {
        var alice = Level("arbol");
        // Sets entry to cama and newGame to true.
        _Flags.SetFlagValue("entry,newGame", "cama,true");
        // The bed entry's from and to points are both (1200, -600), and enterWalking is off.
        Door<locationEntry>("entryCama", null, "cama", new Vector2(1200, -600), new Vector2(1200, -600)).enterWalking = false;
        Fill(Add<ArbolController>("Controller"));
        Obj("posicionTituloIntro", null, 1500, -300);
        // The watch starts at y 80; the end of the intro is expected to bring it to 0.
        Obj("watch", null, 0, 80);
        Tuto("tuto_5");
        var art = new Texture2D(16, 16);
        // One red pixel at (8, 7) marks the art, so the test can tell when _actualTexture holds
        // it.
        art.SetPixel(8, 7, Color.red);
        var t = Obj("titulo");
        var shown = t.AddComponent<MeshRenderer>();
        var title = t.AddComponent<titulo>();
        title.textures = Enumerable.Repeat<Texture>(art, 7).ToArray();
        title.subSprites = new Sprite[7];
        title.subtitulo = Add<SpriteRenderer>("subtitulo", t);
        var reveal = t.AddComponent<TextAppear>();
        reveal.alphaTexture = new Texture2D(4, 4);
        reveal.subtituloTween = Tw("subtitulo", t).GetComponent<DTween>();
        reveal.tutoTocar = Tuto("tuto_tocar");
        reveal.hojas = new GameObject[0];
        reveal.ramasArbol = Add<ramas_arbol>("ramas");
        reveal.ramasArbol.ramas = new Transform[0];
        // Five seconds in, a click comes before the title has been drawn.
        Run(5);
        Click(new Vector2(600, -300));

        // Waits up to 40 seconds at 60 frames each for the drawn title.
        Wait(() => reveal._actualTexture.width == 16 && reveal._actualTexture.GetPixel(8, 7) == Color.red, 60 * 40);
        Assert.Equal(new Vector3(1410, -627, 0), alice.transform.position);
        Engine.RunSeconds(6);
        // The early tap didn't end the intro: Alice is still frozen and the title still shown.
        Assert.True(alice.Frozen() && shown.enabled);
        // A tap now hides the title within five seconds and brings the watch to y 0.
        Click(new Vector2(600, -300));
        Engine.RunSeconds(5);
        Assert.False(shown.enabled);
        Assert.Equal(0, GameObject.Find("watch").transform.localPosition.y);
        // A third tap frees Alice and sets the camera following her.
        Click(new Vector2(600, -300));
        Engine.RunSeconds(1);
        Assert.False(alice.Frozen());
        Assert.True(cam.GetComponent<camera>().follow);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Idle_Alice_waits_after_50_seconds_and_the_camera_follows_her_within_its_bounds()
    {
        var alice = Level("pasillos");
        WalkArea(alice);
        var waiting = alice.GetComponent<AliceGenAnims>().animations[6];
        Run();
        // (740, -100) lies beyond both scroll maxima.
        Click(new Vector2(740, -100));
        var seen = new List<Vector3>();
        // Records the camera each frame until Alice stops.
        Wait(() => { seen.Add(cam.transform.position); return !alice.going; });
        Assert.True(Vector3.Distance(new Vector3(740, -100, 0), alice.transform.position) < 0.01f);
        float stopped = Time.time;
        Wait(() => { seen.Add(cam.transform.position); return waiting.IsPlaying(); }, 60 * 60);
        // The waiting animation starts 50 to 51 seconds after she stops.
        Assert.InRange(Time.time - stopped, 50, 51);
        // Every recorded camera position stays inside the scroll bounds.
        Assert.All(seen, p => Assert.True(p.x >= 300 && p.x <= 700 && p.y >= -400 && p.y <= -200));
        // With Alice beyond both maxima, the camera ends at scrollMax, (700, -200).
        Assert.Equal(700, cam.transform.position.x, 0.5);
        Assert.Equal(-200, cam.transform.position.y, 0.5);
        // A camera that follows nobody does not scroll, and neither does its ol layer.
        var ol = cam.GetComponent<camera>().ol = new GameObject("ol").transform;
        cam.GetComponent<camera>().follow = false;
        Engine.RunSeconds(1);
        // The ol layer, made at the origin, hasn't moved after a second.
        Assert.Equal(0, ol.position.x);
        Assert.Empty(Engine.Errors);
    }

    // ---- the rules these jobs rest on ----

    [Fact]
    public void A_cos_tween_eases_in_from_where_it_starts()
    {
        Host.Fresh();
        var t = new GameObject("t").AddComponent<DTween>();
        // Moves x from 0 to 100 over one second on the cos curve.
        t.PositionX(0, 100, 1, CurveType.cos);
        Engine.RunSeconds(0.5f);
        // At the halfway time x lies between 25 and 35, below the linear 50.
        Assert.InRange(t.transform.position.x, 25, 35);
        Engine.RunSeconds(0.6f);
        // At 1.1 seconds, past the end, x sits exactly at 100.
        Assert.Equal(100, t.transform.position.x);
    }

    [Fact]
    public void A_hovered_object_pulses_keeping_its_proportions()
    {
        Host.Fresh();
        Host.Add<cursorPointer>("cursorPointer").tag = "cursorPointer";
        var b = new GameObject("button");
        // Starts at scale (2, 3, 1).
        b.transform.localScale = new Vector3(2, 3, 1);
        b.AddComponent<scaleInOutMouseOver>();
        Engine.Step();
        // The hover message is sent directly, with no pointer.
        b.SendMessage("MyOnMouseEnter");
        Engine.RunSeconds(0.5f);
        // After half a second the scale has grown a little, and y over x still equals 1.5, the
        // starting 3 over 2.
        Assert.InRange(b.transform.localScale.x, 2.01f, 2.1f);
        Assert.Equal(1.5f, b.transform.localScale.y / b.transform.localScale.x, 3);
    }

    [Fact]
    public void Walk_pushes_a_click_off_coloured_cells_and_stays_put_when_the_point_is_walled_off()
    {
        var mask = Mask();
        // Columns 20 to 22 cover x 400 to 460.
        for (int x = 20; x < 23; x++) for (int y = 13; y < 18; y++) mask.SetPixel(x, y, Color.red);   // pushes right
        // Columns 29 to 35 and rows 10 to 19 form a black-bordered box with white inside, x 580 to
        // 720.
        for (int x = 29; x < 36; x++) for (int y = 10; y < 20; y++) mask.SetPixel(x, y, x == 29 || x == 35 || y == 10 || y == 19 ? Color.black : Color.white);
        var alice = Level("pasillos", mask);
        WalkArea(alice);
        Run();
        Click(new Vector2(405, -300));
        Wait(() => !alice.going);
        // The click at 405 lands in the red block, and Alice ends at 465, five past its right edge
        // at 460.
        Assert.Equal(465, alice.transform.position.x, 0.01);
        Engine.RunSeconds(1);
        // 640 lies inside the walled box, and after two seconds Alice is still at 465.
        Click(new Vector2(640, -300));
        Engine.RunSeconds(2);
        Assert.Equal(465, alice.transform.position.x, 0.01);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Clicks_do_nothing_in_a_minigame_and_a_click_cancels_a_pending_action()
    {
        var alice = Level("pasillos");
        WalkArea(alice);
        Door<actionTravel>("puerta", "salaMaquinas", "pasillo", new Vector2(600, -300), new Vector2(700, -300));
        Run();
        alice.FreezeMiniGame();
        Click(new Vector2(300, -300));
        Click(new Vector2(700, -300));
        Engine.RunSeconds(2);
        // Both clicks during the minigame leave Alice at the entry's (100, -300).
        Assert.Equal(new Vector3(100, -300, 0), alice.transform.position);
        alice.UnFreezeMiniGame();

        Click(new Vector2(700, -300));
        // After the minigame ends, the door click sets the travel action.
        Wait(() => alice.action == "travel", 60);
        Engine.RunSeconds(0.6f);
        // A click elsewhere 0.6 seconds later clears the action at once, and no level is requested
        // in the next three seconds.
        Click(new Vector2(300, -300));
        Assert.Equal("", alice.action);
        Engine.RunSeconds(3);
        Assert.Empty(Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Objects_carried_off_stay_out_of_their_level_and_one_without_actions_opens_no_wheel()
    {
        var alice = Level("arbol");
        WalkArea(alice);
        var wheel = Wheel();
        // The glass is recorded as Alice's before the scene starts.
        _Flags.SetObjectLocation("vaso", "Alice");
        var glass = Thing("object_vaso", 500, -250, true, true, false);
        var stick = Thing("object_palo", 300, -250, true, true, false);
        var rock = Thing("object_roca", 400, -150, false, false, false, inLevelTable: false);
        Run();
        // The glass is gone once the scene runs; the stick, not recorded anywhere, stays.
        Assert.False(glass);
        Assert.True(stick);
        Click(rock.transform.position);
        Engine.RunSeconds(1);
        // A thing with no actions leaves the wheel's state empty.
        Assert.Equal("", wheel.state);
        Click(stick.transform.position);
        // Three frames after the stick click, a click on the block still lets the wheel reach
        // wait; a click once it waits closes it.
        Engine.Run(3);
        Click(new Vector2(400, -400));
        Wait(() => wheel.state == "wait", 120);
        Click(new Vector2(400, -400));
        Assert.Equal("close", wheel.state);
        Assert.Empty(Engine.Errors);
    }
}
