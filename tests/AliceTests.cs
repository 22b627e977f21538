using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AliceTests
{
    // ---- scene: the objects the jobs find by name or tag, with the fields a scene sets ----
    static readonly List<GameObject> roots = new List<GameObject>();

    static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.parent = parent.transform;
        else { g.SetActive(false); roots.Add(g); }
        return g;
    }

    // An object with a renderer and a tween, as the faded and slid pieces are.
    static DTween Tw(string name, GameObject parent = null)
    {
        var g = Obj(name, parent);
        g.AddComponent<MeshRenderer>();
        return g.AddComponent<DTween>();
    }

    static T Col<T>(GameObject g, float w, float h) where T : Component
    {
        g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return g.GetComponent<T>();
    }

    static animation Anim(string name, GameObject parent, Alice alice = null)
    {
        var g = Obj(name, parent);
        g.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(64, 64);
        g.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[4], uv = new Vector2[4] };
        var a = g.AddComponent<animation>();
        a.dummy = Obj("dummy", g);
        a.dummy.AddComponent<MeshRenderer>();
        a.sheetData = "0,0,32,32,0,0";
        a.sheetExposure = new[] { "a,true,1000,1", "b,false,1000,1", "c,false,1000,1" };
        var s = g.AddComponent<AnimationSecuence>();
        s.animController = a;
        s.alice = alice;
        s.secuences = new[] { "1", "2", "1,2", "1", "1", "1", "1" };
        return a;
    }

    static AudioClip[] Clips(int n, string name) => Enumerable.Range(0, n).Select(i => new AudioClip { name = name + i, length = 0.3f }).ToArray();

    // A white (walkable) mask of w x h cells of 20 units; Alice's world spans x 20..(w-2)*20 and
    // y -(h-2)*20..20.
    static Texture2D Mask(int w, int h)
    {
        var t = new Texture2D(w, h);
        for (int x = 0; x < w; x++) for (int y = 0; y < h; y++) t.SetPixel(x, y, Color.white);
        return t;
    }

    static GameObject cam;
    static talkPanel talk;

    static Alice Level(string location, Texture2D mask = null)
    {
        Host.Fresh();
        roots.Clear();
        Application.LoadLevel(location);
        Engine.Step();
        Engine.LevelsRequested.Clear();
        _Flags.SetFlagValue("entry,location", "door," + location);
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        Obj("StatsManager").AddComponent<statsManager>();

        var fx = Obj("_fxPlayer");
        fx.AddComponent<fxPlayer>();
        for (int i = 0; i < 16; i++) { var c = Obj("canal" + i, fx); c.AddComponent<AudioSource>(); c.AddComponent<fxPlayerCanal>(); }

        var cursor = Obj("cursorPointer", null, "cursorPointer");
        cursor.AddComponent<cursorPointer>().pointers = new[] { Obj("hand", cursor), Obj("icon_palo", cursor), Obj("icon_collar", cursor) };

        var bg = Obj("Background");
        var load = Tw("loadingScreen", bg).gameObject.AddComponent<loadingScreen>();
        load.cat = Tw("cat", bg);
        load.tipText = Tw("tip", bg).gameObject.AddComponent<TextMesh>();
        load.cameras = new Camera[0];

        cam = Obj("camera", null, "MainCamera");
        cam.transform.position = new Vector3(400, -300, -1000);
        cam.AddComponent<Camera>().orthographicSize = 384;
        cam.AddComponent<DTween>();
        var c2 = cam.AddComponent<camera>();
        c2.cine_up = Tw("cine_up", cam).gameObject;
        c2.cine_down = Tw("cine_down", cam).gameObject;
        c2.musicManager = Obj("musicManager");
        c2.musicManager.AddComponent<_Music>().mix = new AudioClip[0];
        c2.scrollMin = new Vector2(300, -400);
        c2.scrollMax = new Vector2(700, -200);

        var lib = Obj("libreta");
        var l = lib.AddComponent<libretaController>();
        l.objsPagina0 = new DTween[0];
        l.hojaSuperior = Obj("hoja", lib);
        l.hojaSuperior.AddComponent<SpriteRenderer>();
        l.textBox = Obj("pag", lib).AddComponent<TextMesh>();
        l.btnSalir = Col<Collider2D>(Obj("salir", lib), 1, 1);
        l.drawObj = Obj("draw", lib).transform;
        l.bloqueadorLibreta = Col<Collider2D>(Obj("bloqueador", lib), 1, 1);
        Obj("panel_pause").AddComponent<panel_pause>().visible = false;

        var a = Obj("Alice", null, "Alice");
        var alice = a.AddComponent<Alice>();
        var gen = a.AddComponent<AliceGenAnims>();
        a.AddComponent<DTween>();
        gen.dummy = Obj("dummyAlice", a);
        gen.exceptionalDummie = Obj("exceptional", a).AddComponent<SpriteRenderer>();
        gen.animations = Enumerable.Range(0, 19).Select(i => Anim("anim" + i, a, alice)).ToArray();
        var loc = Obj("localAnims");
        alice.especificAnimationManager = loc.AddComponent<AliceLocalAnims>();
        alice.especificAnimationManager.aliceAnims = gen;
        alice.especificAnimationManager.animations = Enumerable.Range(0, 8).Select(i => Anim("local" + i, loc, alice)).ToArray();
        alice.mask = mask ?? Mask(40, 30);
        alice.pivotLR = Obj("pivotLR", a);
        alice.freezeRectangle = Obj("freeze", a);
        alice.fxPasos = Clips(10, "paso");
        alice.fx = Clips(8, "fx");
        alice.fxCoger = Clips(1, "coger")[0];
        var entry = Obj("entry").AddComponent<locationEntry>();
        entry.entryName = "door";
        entry.from = Obj("from", entry.gameObject);
        entry.to = Obj("to", entry.gameObject);
        entry.from.AddComponent<MeshRenderer>();
        entry.to.AddComponent<MeshRenderer>();
        entry.from.transform.position = new Vector3(40, -300, 0);
        entry.to.transform.position = new Vector3(100, -300, 0);
        return alice;
    }

    static void Start()
    {
        foreach (var r in roots.ToList()) r.SetActive(true);
        Engine.RunSeconds(3);
    }

    // The click: the pointer over a screen point, pressed one frame and released the next.
    static void Click(Vector2 world)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    static GameObject WalkArea(Alice alice)
    {
        var g = Obj("walkArea");
        g.transform.position = new Vector3(400, -300, 10);
        g.AddComponent<BoxCollider2D>().size = new Vector2(2000, 2000);
        g.AddComponent<aliceWalkRectangle>().Alice = alice.gameObject;
        Obj("touch").AddComponent<OnTouchDown>();
        return g;
    }

    [Fact]
    public void Walk_follows_the_mask_around_a_wall_and_stops_at_the_click()
    {
        var mask = Mask(40, 30);
        for (int y = 5; y < 29; y++) mask.SetPixel(15, y, Color.black);   // a wall at x 300..320 down to y -500
        var alice = Level("pasillos", mask);
        WalkArea(alice);
        var zone = Obj("pasosArena").AddComponent<SetFXPasos>();
        zone._Alice = alice.gameObject;
        zone._min = Obj("min", zone.gameObject).transform;
        zone._max = Obj("max", zone.gameObject).transform;
        zone._min.position = new Vector3(-100, 100, 0);
        zone._max.position = new Vector3(1000, -1000, 0);
        var mirror = Obj("reflejo").AddComponent<aliceReflejo>();
        mirror.alice = alice.gameObject;
        mirror.animations = Obj("anims", mirror.gameObject);
        mirror.anim_N = Anim("N", mirror.animations).gameObject;
        mirror.anim_NE_NO = Anim("NE", mirror.animations).gameObject;
        mirror.anim_E_O = Anim("E", mirror.animations).gameObject;
        mirror.anim_SE_SO = Anim("SE", mirror.animations).gameObject;
        mirror.anim_S = Anim("S", mirror.animations).gameObject;
        Start();

        var path = new List<Vector3>();
        Click(new Vector2(500, -300));
        Assert.True(alice.going);
        Assert.True(Engine.RunUntil(() => { path.Add(alice.transform.position); return !alice.going; }, 1200));
        Assert.Equal(new Vector3(500, -300, 0), alice.transform.position);
        Assert.DoesNotContain(path, p => p.x >= 300 && p.x < 320 && p.y > -500);
        var steps = fxPlayer.sCanal.Select(c => c.audio.clip).Where(c => c != null).Select(c => c.name).ToList();
        Assert.NotEmpty(steps);
        Assert.All(steps, n => Assert.Contains(n, new[] { "paso5", "paso6", "paso7", "paso8", "paso9" }));
        Assert.Equal(new Vector3(520, -600, 1005), mirror.transform.position);
        Assert.Empty(Engine.Errors);
    }

    // A door, a lift or a mirror: the object clicked, with the point Alice walks to and the one she
    // leaves by.
    static T Door<T>(string name, string location, string entry, Vector2 from, Vector2 to) where T : Component
    {
        var g = Obj(name);
        g.transform.position = new Vector3(to.x, to.y, 0);
        g.AddComponent<BoxCollider2D>().size = new Vector2(40, 40);
        g.AddComponent<AudioSource>();
        var d = g.AddComponent<T>();
        var f = Obj("from", g); f.AddComponent<MeshRenderer>(); f.transform.position = from;
        var t = Obj("to", g); t.AddComponent<MeshRenderer>(); t.transform.position = to;
        foreach (var n in new[] { "location", "entryName", "from", "to" })
            typeof(T).GetField(n)?.SetValue(d, n == "location" ? location : n == "entryName" ? entry : n == "from" ? f : (object)t);
        return d;
    }

    [Fact]
    public void Door_walks_Alice_there_then_sets_entry_and_location_and_asks_for_the_level()
    {
        var alice = Level("pasillos");
        WalkArea(alice);
        Door<actionTravel>("puertaSalaMaquinas", "salaMaquinas", "pasillo", new Vector2(600, -300), new Vector2(700, -300));
        Start();
        Click(new Vector2(700, -300));
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600));
        Assert.Equal(new[] { "salaMaquinas" }, Engine.LevelsRequested);
        Assert.Equal("pasillo", _Flags.GetFlagValue("entry"));
        Assert.Equal("salaMaquinas", _Flags.GetFlagValue("location"));
        Assert.Equal(new Vector3(700, -300, 0), alice.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Arrival_walks_Alice_in_from_the_entry_named_by_the_flag_and_places_the_camera()
    {
        var alice = Level("pasillos");
        Door<locationEntry>("entryOther", null, "otherDoor", new Vector2(600, -200), new Vector2(650, -200));
        Start();
        Assert.Equal(new Vector3(100, -300, 0), alice.transform.position);
        Assert.False(alice.Frozen());
        Assert.False(alice.inMiniGame);
        Assert.Equal(new Vector3(300, -300, -1000), Camera.main.transform.position);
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
        entry.linkedObj = lift.gameObject;
        entry.time = 2;
        entry.aliceOffset = new Vector3(10, 40, 0);
        foreach (var r in roots.ToList()) r.SetActive(true);
        Assert.True(Engine.RunUntil(() => alice.Frozen(), 60));
        Assert.Equal(lift.transform.position + new Vector3(10, 40, 0), alice.transform.position);
        Engine.RunSeconds(3);
        Assert.Equal(new Vector3(510, -260, 0), alice.transform.position);
        Assert.Equal(new Vector3(500, -300, 0), lift.transform.position);
        Assert.False(alice.Frozen());
        Assert.False(alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Lift_takes_Alice_down_with_it_and_travels()
    {
        var alice = Level("gigante");
        WalkArea(alice);
        var c = Obj("Controller").AddComponent<controladorBuitres>();
        c.buitreMalo = Anim("buitreMalo", c.gameObject);
        c.caminoCuerda = Obj("caminoCuerda", c.gameObject);
        c.caminoGigante = Obj("caminoGigante", c.gameObject);
        c.comida = Obj("comida", c.gameObject);
        c.inicioInput = Enumerable.Repeat(-1, 16).ToArray();
        c.solucionInput[0] = 1;
        c.sonidos = Clips(2, "buitres");
        c.ascensor = Tw("plataforma", c.gameObject);
        c.posAscensor = new Vector2(-300, -500);
        c.ascensorTiempo = 1;
        Door<actionAscensor>("ascensor", "atalayaInterior", "ascensor", new Vector2(600, -300), new Vector2(650, -300));
        Start();
        Click(new Vector2(650, -300));
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600));
        Assert.Equal(new[] { "atalayaInterior" }, Engine.LevelsRequested);
        Assert.Equal("ascensor", _Flags.GetFlagValue("entry"));
        Assert.Equal(new Vector3(600, -500, 0), alice.transform.position);
        Assert.Equal(-500, c.ascensor.transform.position.y);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Mirror_fades_to_white_and_sends_Alice_back_to_bed()
    {
        var alice = Level("espejos");
        WalkArea(alice);
        var fade = Tw("whiteFade").renderer;
        Door<actionEspejo>("espejoSalida", "dormitorio", "cama", new Vector2(600, -300), new Vector2(650, -300));
        Start();
        Click(new Vector2(650, -300));
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600));
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Equal("cama", _Flags.GetFlagValue("entry"));
        Assert.Equal(3, PlayerPrefs.GetInt("DormitorioOrigen"));
        Assert.Equal(1f, fade.material.color.a);
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 43));
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[29]);
        Assert.Empty(Engine.Errors);
    }

    // The wheel: eye, mouth and hand on "actions", each with its enabled and disabled sprite, over
    // a blocker that closes it.
    static actionsWheel Wheel()
    {
        var w = Obj("ActionsWheel", null, "ActionsWheel");
        var wheel = w.AddComponent<actionsWheel>();
        wheel.actions = Obj("actions", w);
        wheel.block = Obj("block", w);
        wheel.block.transform.localPosition = new Vector3(0, 0, 5);
        wheel.block.AddComponent<BoxCollider2D>().size = new Vector2(2000, 2000);
        wheel.block.AddComponent<actionsWheelClose>().actionsWheel = w;
        GameObject Icon<T>(string name, out GameObject on, out GameObject off) where T : Component
        {
            var g = Obj(name, wheel.actions);
            g.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
            typeof(T).GetField("actionsWheel").SetValue(g.AddComponent<T>(), w);
            (on = Obj(name + "On", g)).AddComponent<MeshRenderer>();
            (off = Obj(name + "Off", g)).AddComponent<MeshRenderer>();
            return g;
        }
        wheel.actionEye = Icon<actionEye>("Eye", out wheel.actionEyeEnabled, out wheel.actionEyeDisabled);
        wheel.actionMouth = Icon<actionMouth>("Mouth", out wheel.actionMouthEnabled, out wheel.actionMouthDisabled);
        wheel.actionHand = Icon<actionHand>("Hand", out wheel.actionHandEnabled, out wheel.actionHandDisabled);
        return wheel;
    }

    // A scene object with its actions and the points Alice goes to for each (facing left).
    static objectActions Thing(string name, Vector2 at, bool eye, bool hand, bool mouth)
    {
        var g = Obj(name);
        g.transform.position = at;
        g.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
        var o = g.AddComponent<objectActions>();
        o.actionEye = eye; o.actionHand = hand; o.actionMouth = mouth;
        GameObject Point(string n) { var p = Obj(n, g); p.transform.position = at + new Vector2(-60, -40); p.transform.localScale = new Vector3(-1, 1, 1); return p; }
        o.actionEyePosition = Point("eyePos");
        o.actionHandPosition = Point("handPos");
        o.actionMouthPosition = Point("mouthPos");
        o.actionUsePosition = Point("usePos");
        return o;
    }

    [Fact]
    public void Wheel_opens_with_the_actions_the_object_allows_and_the_eye_sends_Alice_to_look()
    {
        var alice = Level("pasillos");
        WalkArea(alice);
        var wheel = Wheel();
        var thing = Thing("object_cajon", new Vector2(500, -250), eye: true, hand: true, mouth: false);
        thing.checkLocation = false;
        Start();
        Click(thing.transform.position);
        Assert.True(Engine.RunUntil(() => wheel.state == "wait", 120));
        Assert.True(wheel.CanEye() && wheel.CanHand());
        Assert.False(wheel.CanMouth());
        Assert.True(wheel.actionMouthDisabled.renderer.enabled && !wheel.actionMouthEnabled.renderer.enabled);
        Click(wheel.actionEye.transform.position);
        Assert.Equal("close", wheel.state);
        Assert.True(Engine.RunUntil(() => alice.action == "seeGo", 60));
        Assert.True(Engine.RunUntil(() => alice.action == "" && !alice.going, 300));
        Assert.Equal(new Vector3(440, -290, 0), alice.transform.position);
        Assert.Equal(-1, alice.pivotLR.transform.localScale.x);
        Engine.RunSeconds(1);
        Assert.Equal(-1000000, wheel.transform.position.x);
        Assert.Empty(Engine.Errors);
    }

    // The inventory box on the camera, its panel with the item icons, and the conversation panel
    // that the inventory checks.
    static inventory Box(params string[] icons)
    {
        var box = Obj("box", cam);
        box.transform.localPosition = new Vector3(450, 300, 400);
        box.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
        var inv = box.AddComponent<inventory>();
        var hud = Obj("hud", cam);
        hud.transform.localPosition = new Vector3(700, 0, 500);
        inv.panel = Obj("panel", hud);
        inv.panel.AddComponent<BoxCollider2D>().size = new Vector2(2000, 150);
        inv.panel.AddComponent<inventoryPanel>();
        inv.bgLeft = Tw("bgLeft", inv.panel).gameObject;
        inv.bgCenter = Tw("bgCenter", inv.panel).gameObject;
        inv.bgRight = Tw("bgRight", inv.panel).gameObject;
        inv.objects = icons.Select(n =>
        {
            var o = Tw(n, inv.panel).gameObject;
            o.transform.localPosition = new Vector3(0, 0, -10);
            o.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
            var io = o.AddComponent<inventoryObject>();
            io.panel = inv.panel;
            io.glow = Obj("glow", o);
            io.glow.AddComponent<MeshRenderer>();
            return o;
        }).ToArray();
        var conv = Obj("panelConv", cam, "panelCamara");
        conv.AddComponent<BoxCollider2D>();
        talk = conv.AddComponent<talkPanel>();
        talk.fondoI = Tw("fondoI", conv).transform;
        talk.fondoD = Tw("fondoD", conv).transform;
        talk.fondoC = Tw("fondoC", conv).transform;
        talk.nodosActivos = new talkNodo[0];
        talk.nodosIniciales = new[] { Node("nodoArpa", 0, TalkerId.Arpa, false), Node("salir", 0, TalkerId.Generico, true) };
        return inv;
    }

    [Fact]
    public void Take_removes_the_object_and_the_inventory_shows_it_with_Alice()
    {
        var alice = Level("laberintoEntrada");
        WalkArea(alice);
        var wheel = Wheel();
        var inv = Box("icon_vela", "icon_piedra");
        var stone = Thing("object_piedra", new Vector2(500, -250), eye: true, hand: true, mouth: false);
        Start();
        Click(stone.transform.position);
        Assert.True(Engine.RunUntil(() => wheel.state == "wait", 120));
        Click(wheel.actionHand.transform.position);
        Assert.True(Engine.RunUntil(() => alice.action == "catchGo", 60));
        Assert.True(Engine.RunUntil(() => !stone, 600));
        Assert.True(Engine.RunUntil(() => _Flags.GetObjectLocation("piedra") == "Alice", 300));
        Assert.True(inv.IsOpen());
        Assert.True(inv.objects[1].activeSelf);
        Assert.False(inv.objects[0].activeSelf);
        Engine.RunSeconds(5);
        Assert.False(inv.IsOpen());
        Assert.False(alice.Frozen());
        Assert.Empty(Engine.Errors);
    }

    static talkNodo Node(string name, int id, TalkerId who, bool exits)
    {
        var n = Tw(name, talk.gameObject).gameObject.AddComponent<talkNodo>();
        n.gameObject.AddComponent<SpriteRenderer>();
        n.gameObject.AddComponent<BoxCollider2D>();
        n.id = id; n.talkerId = who; n.exits = exits; n.panel = talk;
        return n;
    }

    static atril Lectern(string name, int id)
    {
        var a = Tw(name);
        a.gameObject.AddComponent<BoxCollider2D>();
        var l = a.gameObject.AddComponent<atril>();
        l.atrilId = id;
        l.tiempoTexto = 1;
        l.texto = Tw("texto", a.gameObject).gameObject.AddComponent<TextObject>();
        l.texto.gameObject.AddComponent<TextMesh>();
        l.texto.codigoTexto = CodigoTexto.atril;
        return l;
    }

    static TutoText Tuto(string name)
    {
        var t = Tw(name).gameObject.AddComponent<TutoText>();
        t.hideTime = 1;
        return t;
    }

    // Waits for Alice to take up the action sent and to finish it.
    static void Act(Alice alice, string message, string par)
    {
        alice.SendMessage(message, par);
        Assert.True(Engine.RunUntil(() => alice.action == "" && !alice.going, 600));
        Assert.True(Engine.RunUntil(() => !alice.Frozen(), 1200));
    }

    [Fact]
    public void Operated_objects_run_their_case_computer_switch_and_pendant_tree()
    {
        var alice = Level("arbol");
        Box("icon_collar");
        var amiga = Obj("amiga500").AddComponent<a500>();
        foreach (var f in new[] { "disco", "amigaDos", "portada", "gameover", "puntos" }) typeof(a500).GetField(f).SetValue(amiga, Obj(f, amiga.gameObject));
        foreach (var f in new[] { "afro", "carro", "sombra", "suelo", "scroll" }) typeof(a500).GetField(f).SetValue(amiga, Obj(f, amiga.gameObject).transform);
        var celda = Obj("Controller").AddComponent<controladorCelda>();
        celda.luz = Obj("luz", celda.gameObject).transform;
        var dancer = Obj("bailarina").AddComponent<bailarina>();
        dancer.manivelaOn = Obj("on", dancer.gameObject).transform;
        dancer.manivelaOff = Obj("off", dancer.gameObject).transform;
        var lectern = Lectern("atril_obj", 0);
        var rama = Tw("Rama_07").gameObject.AddComponent<rama_colgante>();
        rama.ramaColg = Obj("ramas").AddComponent<ramas_arbol>();
        rama.ramaColg.ramas = new Transform[0];
        Tuto("tuto_6");
        Start();

        Act(alice, "MSGCatch", "object_ordenador/300/-300/1/");
        Assert.Equal(1, amiga.disco.transform.localPosition.z);

        Act(alice, "MSGCatch", "object_interruptor/300/-300/1/");
        Assert.Equal(Vector3.one, celda.luz.localScale);
        celda.gameObject.SendMessage("SwitchSwitch", true);
        Act(alice, "MSGCatch", "object_interruptor/300/-300/1/");
        Assert.True(Engine.RunUntil(() => _Flags.GetFlagValue("miniGameCeldaTerminado") == "true", 120));
        Assert.Equal(Vector3.zero, celda.luz.localScale);
        Assert.True(dancer.activa);

        alice.SendMessage("MSGCatch", "object_collar_obj/300/-300/1/");
        Assert.True(Engine.RunUntil(() => _Flags.GetObjectLocation("collar") == "Alice", 1200));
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
        alice.miniGame = new[] { Resources.Build("ruedas", System.Text.Json.JsonDocument.Parse("{}").RootElement, null) };
        Start();
        alice.SendMessage("MSGSee", "atril_obj/300/-300/1/");
        Assert.True(Engine.RunUntil(() => lectern.texto.renderer.material.color.a == 1, 300));
        Act(alice, "MSGSee", "object_ruedaDummy/300/-300/1/");
        Assert.True(Engine.RunUntil(() => GameObject.Find("ruedas(Clone)") != null, 60));
        Assert.True(alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Talk_opens_the_panel_for_the_talker_or_Alice_refuses_with_the_hint()
    {
        var alice = Level("arbol");
        Box();
        var tree = Obj("Controller").AddComponent<ArbolController>();
        tree.btnSavegame = Obj("btnSavegame", tree.gameObject);
        tree.btnSavegame_B = Obj("btnSavegame_B", tree.gameObject);
        tree.palito = Tw("palito", tree.gameObject);
        tree.palito.gameObject.AddComponent<BoxCollider2D>().enabled = false;
        tree.palitoDestino = Obj("palitoDestino", tree.gameObject).transform;
        tree.palitoDestino.position = new Vector3(200, -200, 0);
        tree.flecha = Tw("flecha", tree.gameObject).gameObject;
        tree.tutoPereza = Tuto("tuto_pereza");
        Start();

        Act(alice, "MSGTalk", "psi_arpa/300/-300/1/");
        Assert.True(Engine.RunUntil(() => talk.IsVisible(), 60));
        Assert.Equal(TalkerId.Arpa, talk.GetLastTalker());
        Assert.All(talk.nodosIniciales, n => Assert.True(n.renderer.enabled));
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[18]);
        talk.gameObject.SendMessage("Close");
        Engine.RunSeconds(2);

        alice.SendMessage("MSGTalk", "psi_pereza/300/-300/1/");
        Engine.RunSeconds(7);
        Assert.False(talk.IsVisible());
        Assert.Contains(fxPlayer.sCanal, c => c.audio.clip == alice.fx[0]);
        Assert.True(alice.Frozen());
        Engine.RunSeconds(10);
        Assert.Equal(new Vector3(200, -200, 0), tree.palito.transform.position);
        Assert.True(tree.palito.GetComponent<Collider2D>().enabled);
        Assert.Empty(Engine.Errors);
    }

    // Press on one point, drag to another and release there.
    static void Drag(Vector2 from, Vector2 to)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(from);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Engine.Step();
        Input.mousePosition = Camera.main.WorldToScreenPoint(to);
        Engine.RunSeconds(0.2f);
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    [Fact]
    public void Use_the_stick_from_the_box_on_Pereza_wakes_her_and_a_wrong_pair_is_refused()
    {
        var alice = Level("arbol");
        WalkArea(alice);
        var inv = Box("icon_palo");
        _Flags.SetObjectLocation("palo", "Alice");
        var pereza = Thing("psi_pereza", new Vector2(600, -200), eye: true, hand: false, mouth: true);
        pereza.checkLocation = false;
        var sloth = pereza.gameObject.AddComponent<Pereza>();
        sloth.animationController = Anim("perezaAnim", pereza.gameObject);
        sloth.fx = Clips(2, "pereza");
        var trunk = Thing("object_tronco", new Vector2(300, -150), eye: true, hand: false, mouth: false);
        trunk.checkLocation = false;
        Tuto("tuto_3");
        var sign = Tw("rotulo").gameObject.AddComponent<rotulo>();
        sign.texto = Tw("textoRotulo", sign.gameObject).gameObject.AddComponent<TextObject>();
        sign.texto.gameObject.AddComponent<TextMesh>();
        Start();

        Click(inv.transform.position);
        Assert.True(Engine.RunUntil(() => inv.IsOpen() && inv.panel.transform.localPosition.y < -95, 120));
        var stick = inv.objects[0];
        Assert.True(stick.activeSelf);
        Drag(stick.transform.position, trunk.transform.position);
        Assert.True(Engine.RunUntil(() => alice.action == "useGo", 60));
        Assert.True(Engine.RunUntil(() => alice.action == "" && !alice.going, 300));
        Engine.RunSeconds(0.5f);
        Assert.Contains(fxPlayer.sCanal, c => c.audio.clip == alice.fx[0]);
        Assert.Equal("Alice", _Flags.GetObjectLocation("palo"));
        Assert.Equal("false", _Flags.GetFlagValue("perezaDespierta"));
        Assert.True(Engine.RunUntil(() => !alice.Frozen(), 300));

        Click(inv.transform.position);
        Assert.True(Engine.RunUntil(() => inv.panel.transform.localPosition.y < -95, 120));
        Drag(stick.transform.position, pereza.transform.position);
        Assert.True(Engine.RunUntil(() => sloth.estado == perezaFSB.despertar, 600));
        Assert.Equal("true", _Flags.GetFlagValue("perezaDespierta"));
        Assert.True(Engine.RunUntil(() => sign.renderer.material.color.a == 1, 600));
        Assert.True(Engine.RunUntil(() => sloth.estado == perezaFSB.despierto, 600));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void New_game_intro_draws_the_title_and_a_tap_ends_it()
    {
        var alice = Level("arbol");
        _Flags.SetFlagValue("entry,newGame", "cama,true");
        var bed = Door<locationEntry>("entryCama", null, "cama", new Vector2(1200, -600), new Vector2(1200, -600));
        bed.enterWalking = false;
        var tree = Obj("Controller").AddComponent<ArbolController>();
        tree.btnSavegame = Obj("btnSavegame", tree.gameObject);
        tree.btnSavegame_B = Obj("btnSavegame_B", tree.gameObject);
        tree.invBox = Obj("invBox", tree.gameObject).transform;
        Obj("posicionTituloIntro").transform.position = new Vector3(1500, -300, 0);
        Obj("watch").transform.localPosition = new Vector3(0, 80, 0);
        Tuto("tuto_5");
        var art = new Texture2D(16, 16);
        art.SetPixel(8, 7, Color.red);
        var t = Obj("titulo");
        t.AddComponent<MeshRenderer>();
        var title = t.AddComponent<titulo>();
        title.textures = Enumerable.Repeat<Texture>(art, 7).ToArray();
        title.subSprites = new Sprite[7];
        title.subtitulo = Obj("subtitulo", t).AddComponent<SpriteRenderer>();
        var reveal = t.AddComponent<TextAppear>();
        reveal.alphaTexture = new Texture2D(4, 4);
        reveal.subtituloTween = Tw("subtituloTween", t);
        reveal.tutoTocar = Tuto("tuto_tocar");
        reveal.hojas = new GameObject[0];
        reveal.ramasArbol = Obj("ramas").AddComponent<ramas_arbol>();
        reveal.ramasArbol.ramas = new Transform[0];
        Start();

        Assert.True(Engine.RunUntil(() => reveal._actualTexture.width == 16 && reveal._actualTexture.GetPixel(8, 7) == Color.red, 60 * 40));
        Assert.Equal(new Vector3(1410, -627, 0), alice.transform.position);
        Engine.RunSeconds(6);
        Assert.True(alice.Frozen());
        Click(new Vector2(600, -300));
        Engine.RunSeconds(5);
        Assert.False(t.GetComponent<Renderer>().enabled);
        Assert.Equal(0, GameObject.Find("watch").transform.localPosition.y);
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
        Start();
        Click(new Vector2(740, -100));
        var seen = new List<Vector3>();
        Assert.True(Engine.RunUntil(() => { seen.Add(cam.transform.position); return !alice.going; }, 600));
        Assert.True(Vector3.Distance(new Vector3(740, -100, 0), alice.transform.position) < 0.01f);
        float stopped = Time.time;
        Assert.True(Engine.RunUntil(() => { seen.Add(cam.transform.position); return waiting.IsPlaying(); }, 60 * 60));
        Assert.InRange(Time.time - stopped, 50, 51);
        Assert.All(seen, p => Assert.True(p.x >= 300 && p.x <= 700 && p.y >= -400 && p.y <= -200));
        Assert.Equal(700, cam.transform.position.x, 0.5);
        Assert.Equal(-200, cam.transform.position.y, 0.5);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Walk_pushes_a_click_off_coloured_cells_and_stays_put_when_the_point_is_walled_off()
    {
        var mask = Mask(40, 30);
        for (int x = 20; x < 23; x++) for (int y = 13; y < 18; y++) mask.SetPixel(x, y, Color.red);
        for (int x = 29; x < 36; x++) for (int y = 10; y < 20; y++) mask.SetPixel(x, y, x == 29 || x == 35 || y == 10 || y == 19 ? Color.black : Color.white);
        var alice = Level("pasillos", mask);
        WalkArea(alice);
        Start();
        Click(new Vector2(405, -300));
        Assert.True(Engine.RunUntil(() => !alice.going, 600));
        Assert.Equal(465, alice.transform.position.x, 0.01);
        Engine.RunSeconds(1);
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
        var door = Door<actionTravel>("puerta", "salaMaquinas", "pasillo", new Vector2(600, -300), new Vector2(700, -300));
        Start();
        alice.FreezeMiniGame();
        Click(new Vector2(300, -300));
        Click(new Vector2(700, -300));
        Engine.RunSeconds(2);
        Assert.Equal(new Vector3(100, -300, 0), alice.transform.position);
        Assert.Empty(Engine.LevelsRequested);
        alice.UnFreezeMiniGame();

        Click(new Vector2(700, -300));
        Assert.True(Engine.RunUntil(() => alice.action == "travel", 60));
        Engine.RunSeconds(0.6f);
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
        _Flags.SetObjectLocation("vaso", "Alice");
        var glass = Thing("object_vaso", new Vector2(500, -250), true, true, false);
        var stick = Thing("object_palo", new Vector2(300, -250), true, true, false);
        var rock = Thing("object_roca", new Vector2(400, -150), false, false, false);
        rock.checkLocation = false;
        Start();
        Assert.False(glass);
        Assert.True(stick);
        Click(rock.transform.position);
        Engine.RunSeconds(1);
        Assert.Equal("", wheel.state);
        Click(new Vector2(400, -400));
        Assert.True(Engine.RunUntil(() => !alice.going, 600));
        Click(stick.transform.position);
        Engine.Run(3);
        Click(new Vector2(400, -400));
        Assert.True(Engine.RunUntil(() => wheel.state == "wait", 120));
        Click(new Vector2(400, -400));
        Assert.Equal("close", wheel.state);
        Assert.Empty(Engine.Errors);
    }
}
