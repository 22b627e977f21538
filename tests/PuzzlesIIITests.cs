// Jobs J51–J56 (issue "Puzzles III"): wasp nest and hourglass, web minigame, storeroom, ravine and
// star windows, cell, maze candle. Each scene builder below makes only the objects the job finds.
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Builders for each puzzle scene, followed by their tests; several of the names given here are the
/// ones the tests look up with GameObject.Find.
/// </summary>
public class PuzzlesIIITests
{
    // ---- scene data ----

    static GameObject Obj(string name, Transform parent = null)
    {
        // Unlike Inactive, the object is active from the start, so each component added later
        // activates at once.
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    // An object that DTween can fade: it has a renderer.
    static GameObject Faded(string name, Transform parent = null)
    {
        // The SpriteRenderer is added before the DTween, so the tween has a renderer on its object
        // from the moment it exists.
        var g = Obj(name, parent);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<DTween>();
        return g;
    }

    static T Inactive<T>(string name, Action<T> set) where T : Component
    {
        var g = Obj(name);
        g.SetActive(false);
        // set runs while the object is inactive and is called with no null check; every caller
        // here passes one.
        T c = g.AddComponent<T>();
        set(c);
        g.SetActive(true);
        return c;
    }

    // A sprite-sheet animation with one frame; each clip lasts 0.1 s.
    static animation Anim(string name, params string[] clips)
    {
        var g = Obj(name);
        // The dummy is a separate root object named after the animation with "_dummy".
        var dummy = Obj(name + "_dummy");
        dummy.AddComponent<SpriteRenderer>();
        // A 4 × 4 texture goes on the quad's material.
        g.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(4, 4);
        var mesh = g.AddComponent<MeshFilter>().mesh;
        mesh.vertices = new Vector3[4];
        mesh.uv = new Vector2[4];
        var a = g.AddComponent<animation>();
        a.dummy = dummy;
        a.sheetData = "0,0,4,4,0,0";
        // Named clips keep their order, and with none the clips are "a", "b", "c";
        // Anim("mascaraAnim", "quieta", "cae") yields { "quieta,false,100,1", "cae,false,100,1" }.
        a.sheetExposure = (clips.Length > 0 ? clips : new[] { "a", "b", "c" }).Select(c => c + ",false,100,1").ToArray();
        var s = g.AddComponent<AnimationSecuence>();
        s.animController = a;
        // All eight sequences are "0", the first clip, and the sequence component points back at
        // its animation.
        s.secuences = Enumerable.Repeat("0", 8).ToArray();
        return a;
    }

    static TextObject Label(string name)
    {
        var g = Obj(name);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<TextMesh>();
        g.AddComponent<DTween>();
        // TextObject is added last, after the renderer, TextMesh and DTween it sits beside.
        return g.AddComponent<TextObject>();
    }

    static GameObject Follower(string name)
    {
        // The route is a parent named name + "_ruta" with two children, p0 at the origin and p1
        // 100 units to the right; the follower is a separate faded object given that route.
        var route = Obj(name + "_ruta");
        Obj("p0", route.transform).transform.position = new Vector3(0, 0, 0);
        Obj("p1", route.transform).transform.position = new Vector3(100, 0, 0);
        var g = Faded(name);
        g.AddComponent<SplineFollower>().route = route;
        return g;
    }

    static atril Atril(string name)
    {
        var g = Faded(name);
        g.AddComponent<BoxCollider2D>();
        var a = g.AddComponent<atril>();
        // The lectern's text is a separate label named name + "_texto".
        a.texto = Label(name + "_texto");
        return a;
    }

    static rotulo Rotulo()
    {
        var r = Faded("rotulo").AddComponent<rotulo>();
        r.texto = Label("rotulo_texto");
        return r;
    }

    // The dragonfly of a scene: flag, one route per step of it.
    static libelula Libelula(string flag, int steps)
    {
        // The dragonfly is a follower named "libelula", the name the storeroom test finds it by;
        // its collider starts disabled.
        var g = Follower("libelula");
        g.AddComponent<BoxCollider2D>().enabled = false;
        // A particle system on a child named "chispas".
        Obj("chispas", g.transform).AddComponent<ParticleSystem>();
        var l = g.AddComponent<libelula>();
        l.libelulaFlag = flag;
        // Each step gets the route of its own follower "rutaLib" + i, each with a time of 2;
        // Libelula("libelulaEnvidia", 3) builds routes rutaLib0 to rutaLib2.
        l.rutas = Enumerable.Range(0, steps).Select(i => Follower("rutaLib" + i).GetComponent<SplineFollower>().route).ToArray();
        l.tiemposRutas = Enumerable.Repeat(2f, steps).ToArray();
        l.ultimoNodo = Obj("ultimoNodo").transform;
        return l;
    }

    // A prefab: an object tree outside the scene until it is instantiated.
    static GameObject Asset(string name, GameObject parent = null)
    {
        // The JSON root is an empty object; doc is disposed when the method returns, after Build
        // has made the tree.
        using var doc = JsonDocument.Parse("{}");
        // The parent goes in as a transform, or null for a root.
        return Resources.Build(name, doc.RootElement, parent == null ? null : parent.transform);
    }

    // A walk mask that is open everywhere.
    static Texture2D Mask()
    {
        var mask = new Texture2D(32, 32);
        // 32 × 32 white pixels, so every cell is set.
        mask.SetPixels(Enumerable.Repeat(Color.white, 32 * 32).ToArray());
        return mask;
    }

    // What every level holds (after the boot has loaded the texts): camera, loading screen, music,
    // sound channels, stats, the achievements receiver and Alice standing on an open mask.
    static Alice Level(string level)
    {
        // Each call begins with Host.Fresh, so a test that calls Level a second time rebuilds the
        // whole scene after it.
        Host.Fresh();
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        // The level is requested and one step run before anything is built; the location flag then
        // gets the same name.
        Application.LoadLevel(level);
        Engine.Step();
        _Flags.SetFlagValue("location", level);
        // The sixteen channel children exist before fxPlayer is added to the active object.
        var fx = Obj("_fxPlayer");
        for (int i = 0; i < 16; i++)
        {
            var ch = Obj("canal" + i, fx.transform);
            ch.AddComponent<AudioSource>();
            ch.AddComponent<fxPlayerCanal>();
        }
        fx.AddComponent<fxPlayer>();
        // The loading screen is a child of a new "Background" object; its cat and tip are root
        // objects.
        var ls = Faded("loadingScreen", Obj("Background").transform);
        var screen = ls.AddComponent<loadingScreen>();
        screen.cat = Faded("cat").GetComponent<DTween>();
        screen.tipText = Faded("tip").AddComponent<TextMesh>();
        screen.cameras = new Camera[0];
        var cam = Obj("camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 384;
        // The camera's music manager is a _Music added through the host.
        cam.AddComponent<camera>().musicManager = Host.Add<_Music>("_Music").gameObject;
        Host.Add<statsManager>("StatsManager");
        Host.Add<SteamManager>("SteamManager");
        var cursor = Obj("cursorPointer");
        cursor.tag = "cursorPointer";
        // Two pointers, "mano" and "icon".
        cursor.AddComponent<cursorPointer>().pointers = new[] { Obj("mano"), Obj("icon") };
        var conv = Faded("panelConv");
        conv.tag = "panelCamara";
        conv.AddComponent<BoxCollider2D>();
        var panel = conv.AddComponent<talkPanel>();
        // Both node lists share one empty array.
        panel.nodosActivos = panel.nodosIniciales = new talkNodo[0];
        panel.fondoI = Faded("fondoI").transform;
        panel.fondoD = Faded("fondoD").transform;
        panel.fondoC = Faded("fondoC").transform;
        Faded("panel_pause").AddComponent<panel_pause>();
        // The notebook is built inactive, so its fields are set before it activates.
        Inactive<libretaController>("libreta", l =>
        {
            l.objsPagina0 = new DTween[0];
            l.hojaSuperior = Obj("hojaSuperior");
            l.hojaSuperior.AddComponent<SpriteRenderer>();
            l.textBox = Obj("paginas").AddComponent<TextMesh>();
            l.drawObj = Obj("dibujo").transform;
            l.bloqueadorLibreta = Obj("bloqueador").AddComponent<BoxCollider2D>();
            l.btnSalir = Obj("btnSalir").AddComponent<BoxCollider2D>();
        });
        // The inventory's panel and three background pieces are made after the host adds it; it
        // has no objects.
        var box = Host.Add<inventory>("box");
        box.panel = Obj("panel");
        box.panel.AddComponent<BoxCollider2D>();
        box.panel.AddComponent<inventoryPanel>();
        box.bgLeft = Faded("bgLeft");
        box.bgCenter = Faded("bgCenter");
        box.bgRight = Faded("bgRight");
        box.objects = new GameObject[0];

        // The animation generator is built inactive with 19 animations, each its own Anim; Alice
        // is then added to the same, now active, object, which is renamed "Alice" and tagged.
        var gen = Inactive<AliceGenAnims>("AliceAnims", g =>
        {
            g.dummy = Obj("aliceDummy");
            g.exceptionalDummie = Obj("aliceExc").AddComponent<SpriteRenderer>();
            g.animations = Enumerable.Range(0, 19).Select(i => Anim("gen" + i)).ToArray();
        });
        var alice = gen.gameObject.AddComponent<Alice>();
        gen.gameObject.name = "Alice";
        gen.tag = "Alice";
        gen.transform.position = new Vector3(60, -60, 0);
        var local = gen.gameObject.AddComponent<AliceLocalAnims>();
        local.aliceAnims = gen;
        local.animations = Enumerable.Range(0, 6).Select(i => Anim("local" + i)).ToArray();
        // Each of the six local animations' sequences points back at this Alice.
        foreach (var a in local.animations) a.GetComponent<AnimationSecuence>().alice = alice;
        alice.mask = Mask();
        alice.freezeRectangle = Obj("freezeRectangle");
        alice.pivotLR = Obj("pivotLR");
        alice.fx = new AudioClip[4];
        alice.fxPasos = new AudioClip[5];
        alice.especificAnimationManager = local;
        // Three frames run before Alice is returned.
        Engine.Run(3);
        return alice;
    }

    // Alice acts on an object where she stands, as the action wheel asks her to.
    static void Act(Alice alice, string msg, string obj, string item = null)
    {
        // The message is the object, Alice's own position, a 1, and the item if given; with Alice
        // at (60, -60), the stone on the nest reads "object_panal/60/-60/1/icon_piedra". Invariant
        // formatting keeps the decimal point a dot in any culture.
        var p = alice.transform.position;
        alice.SendMessage(msg, FormattableString.Invariant($"{obj}/{p.x}/{p.y}/1") + (item == null ? "" : "/" + item));
    }

    // ---- J51 wasp nest, hiding place, hourglass ----

    static controladorTelaranya Telaranya()
    {
        var c = Host.Add<controladorTelaranya>("Controller");
        c.musicas = new AudioClip[6];
        var fondo = Obj("dummyCollider");
        c.colliderEscondite = fondo.AddComponent<BoxCollider2D>();
        fondo.AddComponent<dummyBackground>();
        c.escondidoDummy = Obj("escondidoDummy");
        c.piedra0 = Follower("piedra0");
        c.piedra1 = Faded("piedra1").AddComponent<piedra>();
        c.pulsePanal = Faded("object_panal").AddComponent<Pulse>();
        c.collidersEsconderse = new Collider2D[] { Obj("object_escondite").AddComponent<BoxCollider2D>() };
        // Both spiders are built inactive so their animations are set before they activate.
        c.aracne = Inactive<Aracne>("psi_aracne", a =>
        {
            a.gameObject.AddComponent<SpriteRenderer>();
            a.gameObject.AddComponent<DTween>();
            a.animationController = Anim("aracneAnim");
            a.tela = Anim("telaAnim");
        });
        c.atenea = Inactive<Atenea>("psi_atenea", a =>
        {
            a.animationControllerCabeza = Anim("cabeza");
            // The body needs the clips "protege_reloj" and "protegiendo_reloj"; the refusal test
            // waits for the latter.
            a.animationControllerCuerpo = Anim("cuerpo", "cuerpo", "protege_reloj", "protegiendo_reloj");
        });
        c.avispa_0 = Follower("avispa_0");
        c.avispa_1 = Follower("avispa_1");
        c.avispa_2 = Follower("avispa_2");
        c.avispa_en_tela = Obj("avispa_en_tela").transform;
        c.avispa_a_tela = new[] { Follower("avispa_a_tela0"), Follower("avispa_a_tela1") };
        c.rotuloFondo = Rotulo();
        c.colliderTelaranya = Obj("object_tela").AddComponent<BoxCollider2D>();
        c.telaLoading = Faded("telaLoading").AddComponent<loadingTela>();
        c._atril = Atril("atril_obj");
        // The clock and the drop are bare objects, present only by name.
        Obj("object_reloj");
        Obj("gota_01");
        return c;
    }

    [Fact]
    public void J51_stone_starts_the_wasps_and_sand_is_poured_from_hiding()
    {
        // Level runs three frames and the test two more before the first action.
        var alice = Level("telaranya");
        var c = Telaranya();
        Engine.Run(2);

        // The stone on the nest is expected to set miniGameTela to "1", clear the stone's location
        // and start the second stone's show.
        Act(alice, "MSGUse", "object_panal", "icon_piedra");
        Engine.RunSeconds(5);
        Assert.Equal("1", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("", _Flags.GetObjectLocation("piedra"));
        Assert.True(c.piedra1.startShow);

        // Taking the hiding place hides Alice; the test then waits up to 1800 steps for Atenea to
        // look at the web.
        Act(alice, "MSGCatch", "object_escondite");
        Engine.RunSeconds(2);
        Assert.True(c.EstoyEscondida());
        Assert.True(Engine.RunUntil(() => c.AteneaMirandoTela(), 60 * 30));

        // Sand poured while she looks away sets the stage to "3", uses up the sand and takes Alice
        // out of hiding.
        Act(alice, "MSGUse", "object_reloj", "icon_arena");
        Engine.RunSeconds(3);
        Assert.Equal("3", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("", _Flags.GetObjectLocation("arena"));
        Assert.False(c.EnElEscondite());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Waits up to 180 steps for Atenea's body to play "protegiendo_reloj".
    /// </summary>
    static bool AteneaCubreReloj(controladorTelaranya c) =>
        Engine.RunUntil(() => c.atenea.animationControllerCuerpo.GetAniName() == "protegiendo_reloj", 60 * 3);

    [Fact]
    public void J51_sand_unhidden_or_with_no_stuck_wasp_is_refused_and_leaving_unhides()
    {
        var alice = Level("telaranya");
        // The stage is set to "1" and the sand given to Alice before the controller is built.
        _Flags.SetFlagValue("miniGameTela", "1");
        _Flags.SetObjectLocation("arena", "Alice");
        var c = Telaranya();
        Engine.Run(2);

        // Sand used while Alice is not hidden makes Atenea cover the clock.
        Act(alice, "MSGUse", "object_reloj", "icon_arena");
        Assert.True(AteneaCubreReloj(c));
        Engine.RunSeconds(5);

        Act(alice, "MSGCatch", "object_escondite");
        Engine.RunSeconds(1);
        Assert.True(c.EstoyEscondida());
        // Hidden, but with Atenea not looking at the web, the sand is refused again: Alice stays
        // hidden and the stage and sand are unchanged.
        Assert.False(c.AteneaMirandoTela());
        Act(alice, "MSGUse", "object_reloj", "icon_arena");
        Assert.True(AteneaCubreReloj(c));
        Engine.RunSeconds(1);
        Assert.True(c.EnElEscondite());
        Assert.Equal("1", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("Alice", _Flags.GetObjectLocation("arena"));

        // A click on the hiding background leaves hiding, and the hiding object's collider is
        // enabled again.
        c.colliderEscondite.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(3);
        Assert.False(c.EnElEscondite());
        Assert.True(c.collidersEsconderse[0].enabled);
        Assert.Empty(Engine.Errors);
    }

    // ---- J52 web minigame ----

    // The minigame prefab: back button, clock, and 8 pairs of strand ends (ids k0/k1 join).
    static GameObject WebMinigame()
    {
        // Every part hangs from the "telaranya" prefab root; the controller's instance of it is
        // what the tests read as minijuegoInstancia.
        var root = Asset("telaranya");
        Asset("atras", root).AddComponent<minigameBackButton>();
        var r = Asset("Reloj", root).AddComponent<reloj>();
        // Each sand sprite also carries a DTween; two go to spritesUp and two to spritesDown.
        SpriteRenderer Sand(string n) { var g = Asset(n, root); g.AddComponent<DTween>(); return g.AddComponent<SpriteRenderer>(); }
        r.spritesUp = new[] { Sand("arriba0"), Sand("arriba1") };
        r.spritesDown = new[] { Sand("abajo0"), Sand("abajo1") };
        r.particleSystems = new[] { Asset("arena", root).AddComponent<ParticleSystem>() };
        var sprite = Asset("tramoSprite");
        sprite.AddComponent<SpriteRenderer>();
        var ebra = Asset("ebra");
        // The strand prefab carries two SpringJoint2D; sections use the tramoSprite prefab.
        ebra.AddComponent<SpringJoint2D>();
        ebra.AddComponent<SpringJoint2D>();
        for (int k = 1; k <= 8; k++)
        {
            var ends = new tramoAranya[2];
            for (int e = 0; e < 2; e++)
            {
                // Ends are named "tramo" + k + e, so strand 3 has "tramo30" and "tramo31", placed
                // at (180, 0) and (180, 60).
                var g = Asset("tramo" + k + e, root);
                g.tag = "Tela";
                g.transform.position = new Vector3(k * 60, e * 60, 0);
                g.AddComponent<Rigidbody2D>();
                var n = g.AddComponent<LinkedNodes>();
                n.tipoUnion = rigidez.elastico;
                n.tipoTramo = sprite;
                n.tipoEbraElastica = ebra;
                n.esJuego = true;
                ends[e] = g.AddComponent<tramoAranya>();
                // tramoId is k*10 + e and aciertoId k - 1, shared by both ends: strand 3 gives ids
                // 30 and 31 with aciertoId 2.
                ends[e].tramoId = k * 10 + e;
                ends[e].aciertoId = k - 1;
                ends[e].nodosAPoseer = new[] { n };
                ends[e].segmentoAPoseer = new[] { 0 };
                ends[e].tipoTramo = sprite;
            }
            // Each end links to the other, both as its partner and as the only entry of its
            // LinkedNodes.
            ends[0].nodoEnlace = ends[1];
            ends[1].nodoEnlace = ends[0];
            ends[0].GetComponent<LinkedNodes>().linkedNodes = new[] { ends[1].transform };
            ends[1].GetComponent<LinkedNodes>().linkedNodes = new[] { ends[0].transform };
        }
        return root;
    }

    // Drags strand k's first end onto its other end, as the pointer does.
    static void Join(int k)
    {
        // The first end is pressed and a step runs, then the pointer enters the other end and
        // another step runs; no mouse-up is sent. The names join k and e directly, which suits the
        // single-digit k 1 to 8.
        GameObject.Find("tramo" + k + "0").SendMessage("MyOnMouseDown");
        Engine.Step();
        GameObject.Find("tramo" + k + "1").SendMessage("MyOnMouseEnter");
        Engine.Step();
    }

    static controladorTelaranya WebScene(Alice alice, string missionStatus)
    {
        // The stage flag is set before the controller is built, so the test picks the stage the
        // scene starts in.
        _Flags.SetFlagValue("miniGameTela", missionStatus);
        var c = Telaranya();
        // The prefab root is the minigame, and the "libelulaAracne" dragonfly gets one step.
        c.minijuego = WebMinigame();
        Libelula("libelulaAracne", 1);
        Engine.Run(2);
        // Taking the web opens the minigame; two seconds follow before the test goes on.
        Act(alice, "MSGCatch", "object_tela");
        Engine.RunSeconds(2);
        return c;
    }

    [Fact]
    public void J52_eight_joined_strands_solve_the_web_and_save_it_solved()
    {
        var alice = Level("telaranya");
        // At stage "3" the minigame can be won.
        var c = WebScene(alice, "3");

        for (int k = 1; k <= 8; k++) Join(k);
        // After eight joins, three seconds are enough for every result checked below.
        Engine.RunSeconds(3);

        Assert.Equal("true", _Flags.GetFlagValue("miniGameTelaTerminado"));
        Assert.Equal("5", _Flags.GetFlagValue("miniGameTela"));
        Assert.Contains(_Flags.ACH_TELA, GameObject.Find("SteamManager").GetComponent<SteamManager>().unlocked);
        Assert.Equal("1", _Flags.GetFlagValue("libelulaAracne"));
        Assert.False(c.colliderTelaranya.enabled);
        Assert.Equal(0f, c.minijuegoInstancia.transform.localScale.y);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J52_a_hinged_strand_restored_keeps_the_height_it_was_drawn_at()
    {
        Host.Fresh();
        // Node B sits 44 units right of node A at the origin, and only A has LinkedNodes, with a
        // hinge link to B.
        var b = Obj("nodoB");
        b.transform.position = new Vector3(44, 0, 0);
        b.AddComponent<Rigidbody2D>();
        var tramo = b.AddComponent<tramoNormal>();
        var a = Obj("nodoA");
        a.AddComponent<Rigidbody2D>();
        var n = a.AddComponent<LinkedNodes>();
        n.tipoUnion = rigidez.bisagra;
        n.linkedNodes = new[] { b.transform };
        n.tipoTramo = Asset("tramoSprite");
        // The hinge prefab carries two HingeJoint2D.
        n.tipoEbraBisagra = Asset("bisagra");
        n.tipoEbraBisagra.AddComponent<HingeJoint2D>();
        n.tipoEbraBisagra.AddComponent<HingeJoint2D>();
        Engine.Step();
        // RestoreJoints runs on B's tramoNormal after one step; the copy of the hinge prefab,
        // found by its "(Clone)" name, must have y scale 20.
        tramo.RestoreJoints();
        Assert.Equal(20f, GameObject.Find("bisagra(Clone)").transform.localScale.y, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J52_timeout_and_back_button_leave_unsolved_and_before_the_sand_it_closes()
    {
        var alice = Level("telaranya");
        var c = WebScene(alice, "3");
        Join(1);
        // 61 seconds after a single join the minigame closes unsolved, the stage still "3".
        Engine.RunSeconds(61);
        Assert.Equal(0f, c.minijuegoInstancia.transform.localScale.y);
        Assert.Equal("3", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("false", _Flags.GetFlagValue("miniGameTelaTerminado"));

        Act(alice, "MSGCatch", "object_tela");
        Engine.RunSeconds(2);
        // Taking the web again reopens the same instance, which the back button closes.
        Assert.Equal(1f, c.minijuegoInstancia.transform.localScale.y);
        GameObject.Find("atras").SendMessage("MyOnMouseUp");
        Engine.RunSeconds(3);
        Assert.Equal(0f, c.minijuegoInstancia.transform.localScale.y);
        Assert.Equal(8, c.numeroDeAciertos);

        // A new scene at stage "1": all eight joins still close the minigame but leave it
        // unfinished.
        alice = Level("telaranya");
        c = WebScene(alice, "1");
        for (int k = 1; k <= 8; k++) Join(k);
        Engine.RunSeconds(5);
        Assert.Equal(0f, c.minijuegoInstancia.transform.localScale.y);
        Assert.Equal("false", _Flags.GetFlagValue("miniGameTelaTerminado"));
        Assert.Empty(Engine.Errors);
    }

    // ---- J53 storeroom ----

    static viento Vent(int i)
    {
        // The vent object is named "psi_viento_" + i, the name the vent tests talk to.
        var v = Obj("psi_viento_" + i);
        v.AddComponent<BoxCollider2D>();
        var w = v.AddComponent<viento>();
        w._time = 1f;
        // idSoplido is one above the index, so vents 0, 1, 2 get 1, 2, 3.
        w.idSoplido = i + 1;
        // Each vent has one fog, built inactive with a SpriteRenderer, DTween and four zero
        // positions.
        var niebla = Inactive<nieblaTrastero>("niebla" + i, n =>
        {
            n.gameObject.AddComponent<SpriteRenderer>();
            n.gameObject.AddComponent<DTween>();
            n.posiciones = new Vector2[4];
        });
        w.nieblas = new[] { niebla };
        return w;
    }

    /// <summary>
    /// A one-element array holding a BoxCollider2D on a new object.
    /// </summary>
    static Collider2D[] Colliders(string name) => new Collider2D[] { Obj(name).AddComponent<BoxCollider2D>() };

    static controladorTrastero Trastero()
    {
        var c = Host.Add<controladorTrastero>("Controller");
        // The four masks are separate textures, so Assert.Same can tell which one Alice walks on.
        c.mask_final = Mask();
        c.mask_envidia = Mask();
        c.mask_vapor_0 = Mask();
        c.mask_vapor_1 = Mask();
        c.collidersMaskFinal = Colliders("maskFinal");
        c.collidersMaskVapor0 = Colliders("maskVapor0");
        c.collidersMaskVapor1 = Colliders("maskVapor1");
        c.collidersMaskenvidia = Colliders("maskEnvidia");
        c.mascara = Obj("object_mascara");
        c.mascara.AddComponent<BoxCollider2D>();
        c.mascaraAnim = Anim("mascaraAnim", "quieta", "cae");
        c.vapor_0 = Vent(0);
        c.vapor_1 = Vent(1);
        c.vapor_2 = Vent(2);
        c.vaporAmbientePoco = Obj("vaporPoco");
        c.vaporAmbienteMucho = Obj("vaporMucho");
        c.lampara = Obj("object_lampara");
        c.lampara.AddComponent<BoxCollider2D>();
        c.fondoVapor = Obj("fondoVapor");
        c.libEfecto = Obj("libEfecto").transform;
        c.ventanilla = Faded("ventanilla").GetComponent<DTween>();
        c.mando = Obj("object_mando").transform;
        c.mandoAnims = Anim("mandoAnims");
        c.luz_1 = Obj("luz_1").transform;
        c.luz_2 = Obj("luz_2").transform;
        // The washer light is found by name in the tests.
        Faded("trastero_luz_lavadora").AddComponent<lucesLavadora>();
        Atril("atril_obj");
        Libelula("libelulaEnvidia", 1);
        return c;
    }

    [Fact]
    public void J53_vents_in_order_lamp_and_remote_free_the_mask()
    {
        var alice = Level("trastero");
        _Flags.SetFlagValue("miniGameEnvidia", "1");
        var c = Trastero();
        Engine.Run(2);
        // At stage "1" Alice walks on mask_vapor_0.
        Assert.Same(c.mask_vapor_0, alice.mask);

        // Talking to the vents in order 0, 1, 2 saves the stages "6", "2", "3" and gives the masks
        // mask_vapor_0, mask_vapor_1, mask_final; each vent's object is inactive afterwards.
        string[] saved = { "6", "2", "3" };
        var masks = new[] { c.mask_vapor_0, c.mask_vapor_1, c.mask_final };
        for (int i = 0; i < 3; i++)
        {
            Act(alice, "MSGTalk", "psi_viento_" + i);
            Engine.RunSeconds(6);
            Assert.Equal(saved[i], _Flags.GetFlagValue("miniGameEnvidia"));
            Assert.Same(masks[i], alice.mask);
            Assert.False(new[] { c.vapor_0, c.vapor_1, c.vapor_2 }[i].gameObject.activeSelf);
        }
        Assert.Same(c.mask_final, alice.mask);
        // After the last vent Pereza's conversation flag 4 is "3".
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 4));

        Act(alice, "MSGCatch", "object_lampara");
        Engine.RunSeconds(2);
        // The lamp brings the remote to x scale 0.5 and the stage to "7".
        Assert.Equal(0.5f, c.mando.localScale.x);
        Assert.Equal("7", _Flags.GetFlagValue("miniGameEnvidia"));

        // The remote is given to Alice by hand before it is used on the car door.
        _Flags.SetObjectLocation("mando", "Alice");
        Act(alice, "MSGUse", "object_puerta_coche", "icon_mando");
        Engine.RunSeconds(4);
        Assert.Equal("true", _Flags.GetFlagValue("mascaraLiberada"));
        // Freeing the mask leaves the stage at "4", the mask in "trastero", the remote used up,
        // and the mask at z = -500 playing "cae".
        Assert.Equal("4", _Flags.GetFlagValue("miniGameEnvidia"));
        Assert.Equal("trastero", _Flags.GetObjectLocation("mascara"));
        Assert.Equal("", _Flags.GetObjectLocation("mando"));
        Assert.Equal(-500f, c.mascara.transform.localPosition.z);
        Assert.Equal("cae", c.mascaraAnim.GetAniName());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J53_vent_out_of_order_dragonfly_and_washer_light()
    {
        var alice = Level("trastero");
        _Flags.SetFlagValue("miniGameEnvidia", "1");
        var c = Trastero();
        var luz = GameObject.Find("trastero_luz_lavadora").GetComponent<lucesLavadora>();
        Engine.Run(2);
        // At stage "1" the washer light runs and the third vent's collider starts disabled.
        Assert.True(luz.running);
        Assert.False(c.vapor_2.GetComponent<Collider2D>().enabled);

        // Talking to the third vent out of order keeps the stage at "1" and leaves the vent
        // active.
        Act(alice, "MSGTalk", "psi_viento_2");
        Engine.RunSeconds(6);
        Assert.Equal("1", _Flags.GetFlagValue("miniGameEnvidia"));
        Assert.True(c.vapor_2.gameObject.activeSelf);

        var lib = GameObject.Find("libelula").GetComponent<libelula>();
        // The collar used on "libelulaRuedas" enables the dragonfly's collider within a second;
        // four seconds later its flag is "1", the effect is at zero scale, the collider is off
        // again and Alice is not frozen.
        Act(alice, "MSGUse", "libelulaRuedas", "icon_collar");
        Engine.RunSeconds(1);
        Assert.True(lib.GetComponent<Collider2D>().enabled);
        Engine.RunSeconds(4);
        Assert.Equal("1", _Flags.GetFlagValue("libelulaEnvidia"));
        Assert.Equal(Vector3.zero, c.libEfecto.localScale);
        Assert.False(lib.GetComponent<Collider2D>().enabled);
        Assert.False(alice.Frozen());

        // A second scene at stage "4" with the mask on Alice: the washer light neither runs nor
        // renders.
        Level("trastero");
        _Flags.SetFlagValue("miniGameEnvidia", "4");
        _Flags.SetObjectLocation("mascara", "Alice");
        Trastero();
        luz = GameObject.Find("trastero_luz_lavadora").GetComponent<lucesLavadora>();
        Engine.Run(2);
        Assert.False(luz.running);
        Assert.False(luz.GetComponent<Renderer>().enabled);
        Assert.Empty(Engine.Errors);
    }

    // ---- J54 ravine: window, glasses, star windows ----

    static Transform Effect(string name)
    {
        var g = Obj(name);
        g.AddComponent<AudioSource>();
        // Effects start with no tweeners.
        g.AddComponent<efectoObjetos>().tweeners = new DTween[0];
        return g.transform;
    }

    static antena Antena(string name, compAntena accion)
    {
        var g = Obj(name);
        g.AddComponent<SpriteRenderer>();
        var a = g.AddComponent<antena>();
        a.accion = accion;
        a.effect = Effect(name + "_efecto");
        // The hover sprite is a new Sprite named "over".
        a.mouseOverSprite = new Sprite { name = "over" };
        return a;
    }

    // Building b: floors × windows; lit are the windows of its solution ("floor-window").
    static buildingStruct Building(int b, params string[] solution) => new buildingStruct
    {
        piso = Enumerable.Range(0, 2).Select(f => new winRowStruct
        {
            ventanas = Enumerable.Range(0, 2).Select(w => new ventana
            {
                obj = Faded("ventana" + b + f + w).GetComponent<SpriteRenderer>(),
                esSolucion = solution.Contains(f + "-" + w),
            }).ToArray()
        }).ToArray()
    };

    /// <summary>
    /// Alpha goes beside the renderer and DTween that Faded added; the DTween is returned.
    /// </summary>
    static DTween Flecha(string name)
    {
        var g = Faded(name);
        g.AddComponent<Alpha>();
        return g.GetComponent<DTween>();
    }

    static controladorVentanas Barranco()
    {
        // The controller object is kept inactive by hand because it holds both controladorVentanas
        // and externScene, whose fields are set before the activation at the end.
        var g = Obj("Controller");
        g.SetActive(false);
        var c = g.AddComponent<controladorVentanas>();
        var ext = g.AddComponent<externScene>();
        c.fx = new AudioClip[4];
        c.caminoSalaMaquinas = Obj("caminoSalaMaquinas");
        c.fsbVentanas = Inactive<VentanaBarranco>("ventanas", v =>
        {
            v.animationController_1 = Anim("ventana_1");
            v.animationController_2 = Anim("ventana_2");
        });
        c.fsbNino = Inactive<NinoBarranco>("psi_ninoBarranco", n => n.animationController = Anim("ninoAnim"));
        c.flecha_1 = Flecha("flecha_1");
        c.flecha_2 = Flecha("flecha_2");
        c.rotuloFondo = Rotulo();
        c.controladorNubes = Host.Add<setNubes>("nubes");
        c.controladorNubes.nubes = new[] { Obj("nube0").transform };
        c.controladorNubes.speeds = new[] { 10f };
        c.controladorNubes.maxPosX = new[] { 500f };
        c.controladorNubes.minPosX = new[] { -500f };
        c.ruedaInventario = Obj("rueda").transform;
        // The inventory wheel starts at zero scale.
        c.ruedaInventario.localScale = Vector3.zero;
        c.constelations = new[] { Host.Add<estrellas>("constelacion0"), Host.Add<estrellas>("constelacion1") };
        // Each constellation gets one star, a faded object named after it with "_estrella".
        foreach (var e in c.constelations) e.stars = new[] { Faded(e.name + "_estrella").GetComponent<SpriteRenderer>() };
        c.luna = Obj("luna");
        // The moon is at (400, 300, 100) and the sky is a 3D BoxCollider at z = 200 sized 1e5 ×
        // 1e5 × 1.
        c.luna.transform.position = new Vector3(400, 300, 100);
        var cielo = Obj("cielo").AddComponent<BoxCollider>();
        cielo.transform.position = new Vector3(0, 0, 200);
        cielo.size = new Vector3(1e5f, 1e5f, 1);
        // Building 0 is lit at floor-window 0-0 and 1-1, building 1 at 1-0 and 0-1; window objects
        // are named "ventana" + building + floor + window.
        c.edificios = new[] { Building(0, "0-0", "1-1"), Building(1, "1-0", "0-1") };
        c.windowSelector = Obj("windowSelector").transform;
        c.windowSelector.gameObject.AddComponent<SpriteRenderer>();
        c.puertaAOficina = Obj("puertaAOficina");
        // The office door starts inactive; the second window test expects it active after the
        // cutscene.
        c.puertaAOficina.SetActive(false);
        c.backButton = Host.Add<exitMinigameButton>("exitgamebutton");
        // The back button's miniGame is the controller's own object.
        c.backButton.miniGame = g;
        // These are the names Press finds; each antenna carries one compAntena action.
        c.antenas = new[]
        {
            Antena("Barranco_Antena_01", compAntena.sgteVentana),
            Antena("Barranco_Antena_02", compAntena.sgtePiso),
            Antena("Barranco_Antena_03", compAntena.Encender_Apagar),
        };
        // "cameraLoading" exists only by name.
        Obj("cameraLoading");
        // The extern scene has one object, "escenaLibelula", which the cutscene test expects gone
        // at the end, and one flight route with time 3.
        ext.externObjects = new[] { Obj("escenaLibelula").transform };
        ext.fireflyPaths = new[] { Follower("vueloEscena").GetComponent<SplineFollower>().route };
        ext.fireflyPathTimes = new[] { 3f };
        ext.libelula = Follower("libelulaEscena");
        Obj("chispas", ext.libelula.transform).AddComponent<ParticleSystem>();
        ext.objectsToHide = ext.objectsToShow = new showHideObject[0];
        ext.soundsToPlay = new SoundsToPlay[0];
        ext.fx = new AudioClip[2];
        Atril("atril_obj");
        Atril("atril_obj2");
        Anim("QuadGafas");
        // Here the dragonfly gets three steps, against one in the other scenes.
        Libelula("libelulaEnvidia", 3);
        g.SetActive(true);
        return c;
    }

    // A press of an antenna, then the time its click lock takes.
    static void Press(string antena)
    {
        GameObject.Find(antena).SendMessage("MyOnMouseUp");
        Engine.RunSeconds(0.3f);
    }

    static void StartWindows(controladorVentanas c)
    {
        // The pointer is at mid-width, a third of the height up from the bottom; a one-step click
        // there starts the window game, waited for up to 1200 steps.
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 3, 0);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Assert.True(Engine.RunUntil(() => c.GameRunning(), 60 * 20));
    }

    [Fact]
    public void J54_window_glasses_and_lit_buildings_solve_the_stars()
    {
        var alice = Level("barranco");
        // The glasses are given to Alice by hand.
        _Flags.SetObjectLocation("gafas", "Alice");
        var c = Barranco();
        Engine.Run(2);

        // Taking the window sets the stage to "1"; the glasses given to the boy take it to "3" and
        // are used up.
        Act(alice, "MSGCatch", "object_ventana");
        Engine.RunSeconds(2);
        Assert.Equal("1", _Flags.GetFlagValue("miniGameVentanas"));
        Act(alice, "MSGUse", "psi_ninoBarranco", "icon_gafas");
        Engine.RunSeconds(5);
        Assert.Equal("3", _Flags.GetFlagValue("miniGameVentanas"));
        Assert.Equal("", _Flags.GetObjectLocation("gafas"));

        StartWindows(c);
        // Four presses finish the first building, seen as edificiosEncendidos "1"; two more finish
        // the second.
        Press("Barranco_Antena_03");
        Press("Barranco_Antena_02");
        Press("Barranco_Antena_01");
        Press("Barranco_Antena_03");
        Assert.Equal("1", _Flags.GetFlagValue("edificiosEncendidos"));
        Press("Barranco_Antena_01");
        Press("Barranco_Antena_03");
        // Eight seconds later the game is over: finished, stage "4", the stars achievement,
        // caminoSalaMaquinas active and the dragonfly flag at "1".
        Engine.RunSeconds(8);

        Assert.Equal("true", _Flags.GetFlagValue("miniGameVentanasTerminado"));
        Assert.Equal("4", _Flags.GetFlagValue("miniGameVentanas"));
        Assert.Contains(_Flags.ACH_ESTRELLAS, GameObject.Find("SteamManager").GetComponent<SteamManager>().unlocked);
        Assert.True(c.caminoSalaMaquinas.activeSelf);
        Assert.False(c.GameRunning());
        Assert.Equal("1", _Flags.GetFlagValue("libelulaEnvidia"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J54_glasses_first_exit_keeps_lit_windows_and_cell_window_cutscene()
    {
        var alice = Level("barranco");
        // With the glasses given first, stage "2", taking the window goes straight to "3" and sets
        // Pereza's flag 27 to "1".
        _Flags.SetFlagValue("miniGameVentanas", "2");
        var c = Barranco();
        Engine.Run(2);
        Act(alice, "MSGCatch", "object_ventana");
        Engine.RunSeconds(2);
        Assert.Equal("3", _Flags.GetFlagValue("miniGameVentanas"));
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 27));

        alice = Level("barranco");
        // A new scene with the first building already done: its window 1-1 is on at load.
        _Flags.SetFlagValue("miniGameVentanas,edificiosEncendidos", "3,1");
        c = Barranco();
        Engine.Run(2);
        Assert.True(c.edificios[0].piso[1].ventanas[1].status);
        StartWindows(c);
        Press("Barranco_Antena_03");
        // One toggle, then the exit button; the lit windows are stored in ventanasEncendidas as
        // "0-0T1-0T".
        GameObject.Find("exitgamebutton").SendMessage("MyOnMouseUp");
        Engine.RunSeconds(2);
        Assert.False(c.GameRunning());
        string lit = _Flags.GetFlagValue("ventanasEncendidas");
        Assert.Equal("0-0T1-0T", lit);

        alice = Level("barranco");
        // That string is fed into a third scene, where building 1's window 0-0 is on and shown
        // after four seconds.
        _Flags.SetFlagValue("miniGameVentanas,edificiosEncendidos,ventanasEncendidas", "3,1," + lit);
        c = Barranco();
        Engine.RunSeconds(4);
        Assert.True(c.edificios[1].piso[0].ventanas[0].status);
        Assert.True(c.edificios[1].piso[0].ventanas[0].obj.enabled);

        StartWindows(c);
        // Floor then toggle finish the second building and start the cutscene: escenaLibBarranco
        // is "true" and Alice is frozen at once.
        Press("Barranco_Antena_02");
        Press("Barranco_Antena_03");
        Assert.Equal("true", _Flags.GetFlagValue("escenaLibBarranco"));
        Assert.True(alice.Frozen());
        // Eleven seconds later the office door is active, the game and the freeze are over, window
        // 1-0 of building 1 is shown and the extern object is gone.
        Engine.RunSeconds(11);
        Assert.True(c.puertaAOficina.activeSelf);
        Assert.False(c.GameRunning());
        Assert.False(alice.Frozen());
        Assert.True(c.edificios[1].piso[1].ventanas[0].obj.enabled);
        Assert.Null(GameObject.Find("escenaLibelula"));
        Assert.Empty(Engine.Errors);
    }

    // ---- J55 cell: calendar, switch, phone, dancer ----

    // The phone keypad prefab: the keypad manager "Telefono" and its number buttons.
    static GameObject Phone(string number)
    {
        var root = Asset("telefonoJuego");
        // The keypad manager "Telefono" sits inside the "telefonoJuego" root, with the digit
        // buttons as its children.
        var t = Asset("Telefono", root).AddComponent<telefonoJuego>();
        t.numero = number;
        t.fx = new AudioClip[2];
        for (int d = 0; d < 10; d++)
        {
            var b = Asset("boton" + d, t.gameObject);
            b.AddComponent<SpriteRenderer>();
            // Buttons are named "boton" + digit and carry that digit as btnId; Dial finds them by
            // these names.
            b.AddComponent<BotonTelefono>().btnId = "" + d;
        }
        return root;
    }

    static controladorCelda Celda()
    {
        var c = Host.Add<controladorCelda>("Controller");
        c.luz = Obj("luz").transform;
        // The number to dial is "0451".
        c.telefono = Phone("0451");
        var cal = Obj("calendario");
        // The calendar stays inactive until all its parts are set: twelve child pages "calen1" to
        // "calen12", and twelve books, cracks, particle positions and sounds.
        cal.SetActive(false);
        cal.AddComponent<CircleCollider2D>();
        var k = cal.AddComponent<calendario>();
        for (int i = 1; i <= 12; i++) Faded("calen" + i, cal.transform);
        k.libros = Enumerable.Range(0, 12).Select(i =>
        {
            var l = Faded("libro" + i).AddComponent<libro>();
            l.librosSuperiores = new libro[0];
            return l;
        }).ToArray();
        k.grietas = Enumerable.Range(0, 12).Select(i => Obj("grieta" + i).transform).ToArray();
        k.particulas = Obj("particulas").AddComponent<ParticleSystem>();
        k.particulasPosition = new Vector3[12];
        k.fxGrieta = new AudioClip[12];
        k.effect = Effect("calendario_efecto").GetComponent<efectoObjetos>();
        k.newMask = Mask();
        cal.SetActive(true);
        var b = Faded("bailarina");
        // The dancer needs an Animator, whose "dance" bool the tests read.
        b.AddComponent<Animator>();
        b.AddComponent<AudioSource>();
        var dancer = b.AddComponent<bailarina>();
        dancer.codigo = Faded("codigo").GetComponent<DTween>();
        dancer.manivelaOn = Obj("manivelaOn").transform;
        dancer.manivelaOff = Obj("manivelaOff").transform;
        return c;
    }

    static void TearCalendar(calendario k)
    {
        // The pointer stays at the origin for all twelve tears, each a mouse-down followed by 1.5
        // s.
        Input.mousePosition = Vector3.zero;
        for (int i = 1; i <= 12; i++)
        {
            k.SendMessage("MyOnMouseDown");
            Engine.RunSeconds(1.5f);
        }
    }

    static void Dial(string number)
    {
        foreach (char d in number)
        {
            GameObject.Find("boton" + d).SendMessage("MyOnMouseUp");
            // Digits are pressed 0.6 s apart.
            Engine.RunSeconds(0.6f);
        }
    }

    [Fact]
    public void J55_calendar_switch_dancer_and_phone()
    {
        var alice = Level("celda");
        var c = Celda();
        Engine.Run(2);
        var k = GameObject.Find("calendario").GetComponent<calendario>();

        // Twelve tears set the stage to "12", allow the switch, move Alice onto the calendar's new
        // mask and disable its collider.
        TearCalendar(k);
        Assert.Equal("12", _Flags.GetFlagValue("miniGameCelda"));
        Assert.True(c.CanUseSwitch());
        Assert.Same(k.newMask, alice.mask);
        Assert.False(k.GetComponent<Collider2D>().enabled);

        // The switch brings the light to zero scale and finishes the cell; after that the switch
        // cannot be used.
        Act(alice, "MSGCatch", "object_interruptor");
        Engine.RunSeconds(3);
        Assert.Equal(Vector3.zero, c.luz.localScale);
        Assert.Equal("true", _Flags.GetFlagValue("miniGameCeldaTerminado"));
        Assert.False(c.CanUseSwitch());

        var dancer = GameObject.Find("bailarina").GetComponent<bailarina>();
        // The dancer dances with manivelaOn at scale 1 and stops within seven seconds more.
        Act(alice, "MSGCatch", "object_bailarina");
        Engine.RunSeconds(1);
        Assert.True(dancer.GetComponent<Animator>().GetBool("dance"));
        Assert.Equal(1f, dancer.manivelaOn.localScale.x);
        Engine.RunSeconds(7);
        Assert.False(dancer.GetComponent<Animator>().GetBool("dance"));

        // The phone opens the keypad; dialling "0451" unlocks the phone achievement, removes the
        // keypad and frees Alice.
        Act(alice, "MSGCatch", "object_telefonoMesa");
        Engine.RunSeconds(1);
        Assert.NotNull(GameObject.Find("Telefono"));
        Dial("0451");
        Engine.RunSeconds(3);
        Assert.Contains(_Flags.ACH_TELEFONO, GameObject.Find("SteamManager").GetComponent<SteamManager>().unlocked);
        Assert.Null(GameObject.Find("Telefono"));
        Assert.False(alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J55_refusals_wrong_number_and_reload_of_the_cell()
    {
        var alice = Level("celda");
        var c = Celda();
        Engine.Run(2);
        var dancer = GameObject.Find("bailarina").GetComponent<bailarina>();
        // Before the calendar is torn, switch, dancer and phone all refuse: light at full scale,
        // no dance, no keypad.
        foreach (var obj in new[] { "object_interruptor", "object_bailarina", "object_telefonoMesa" })
        {
            Act(alice, "MSGCatch", obj);
            Engine.RunSeconds(4);
        }
        Assert.Equal(Vector3.one, c.luz.localScale);
        Assert.False(dancer.GetComponent<Animator>().GetBool("dance"));
        Assert.Null(GameObject.Find("Telefono"));

        // With the cell marked finished the phone opens; a wrong number keeps the keypad, the
        // right one closes it.
        _Flags.SetFlagValue("miniGameCeldaTerminado", "true");
        Act(alice, "MSGCatch", "object_telefonoMesa");
        Engine.RunSeconds(1);
        Dial("1234");
        Engine.RunSeconds(3);
        Assert.NotNull(GameObject.Find("Telefono"));
        Dial("0451");
        Engine.RunSeconds(3);
        Assert.Null(GameObject.Find("Telefono"));
        // Across both dials the phone achievement is unlocked once.
        Assert.Equal(new[] { _Flags.ACH_TELEFONO }, GameObject.Find("SteamManager").GetComponent<SteamManager>().unlocked);

        alice = Level("celda");
        // Reloaded finished: light off, dancer usable, switch not.
        _Flags.SetFlagValue("miniGameCelda,miniGameCeldaTerminado", "12,true");
        c = Celda();
        Engine.Run(2);
        Assert.Equal(Vector3.zero, c.luz.localScale);
        Assert.True(c.CanUseBailarina());
        Assert.False(c.CanUseSwitch());

        alice = Level("celda");
        // Reloaded with only the stage at "12": the switch is usable.
        _Flags.SetFlagValue("miniGameCelda", "12");
        c = Celda();
        Engine.Run(2);
        Assert.True(c.CanUseSwitch());
        Assert.Empty(Engine.Errors);
    }

    // ---- J56 maze candle ----

    static candle Vela()
    {
        // The manager is a bare object with an AudioSource and laberintoManager; the candle's fade
        // is its own faded object.
        var m = Obj("laberintoManager");
        m.AddComponent<AudioSource>();
        m.AddComponent<laberintoManager>();
        var v = Faded("vela").AddComponent<candle>();
        v.fade = Faded("fadeVela");
        return v;
    }

    [Fact]
    public void J56_after_90_s_the_candle_goes_out_and_Alice_goes_to_bed()
    {
        var alice = Level("laberinto1");
        var vela = Vela();
        var fade = vela.fade.GetComponent<SpriteRenderer>();
        // At 89 s the fade is still clear and only the level's own request is on the list.
        Engine.RunSeconds(89);
        Assert.Equal(0f, fade.color.a);
        Assert.Single(Engine.LevelsRequested);

        // 5.5 s more pass 90 s: the fade is opaque, Alice is frozen and the bedroom request
        // follows within 600 steps.
        Engine.RunSeconds(5.5f);
        Assert.Equal(1f, fade.color.a);
        Assert.True(alice.Frozen());
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 2, 60 * 10));
        Assert.Equal("dormitorio", Engine.LevelsRequested[1]);
        // The bedroom is entered at "cama" with origin 2, and Pereza's flag 23 becomes "1".
        Assert.Equal("cama", _Flags.GetFlagValue("entry"));
        Assert.Equal(2, PlayerPrefs.GetInt("DormitorioOrigen"));
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 23));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J56_frozen_time_does_not_count_and_a_later_blackout_moves_Pereza_on()
    {
        var alice = Level("laberinto1");
        var vela = Vela();
        Engine.RunSeconds(5);
        // laberintoCandleTime is static on laberintoManager; its value after five seconds is kept
        // to compare.
        float burnt = laberintoManager.laberintoCandleTime;
        alice.Freeze();
        // Ten frozen seconds leave the burnt time unchanged.
        Engine.RunSeconds(10);
        Assert.Equal(burnt, laberintoManager.laberintoCandleTime);
        alice.UnFreeze();

        // With Pereza's flag 23 already at "1" and SetPerezaFlag(23) run, the blackout within 6600
        // steps sets flag 23 to "3", 24 to "1" and 25 to "0".
        _Flags.SetConversationFlag(TalkerId.Pereza, 23, 1);
        _Flags.SetPerezaFlag(23);
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 2, 60 * 110));
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 23));
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 24));
        Assert.Equal("0", _Flags.GetConversationFlag(TalkerId.Pereza, 25));
        Assert.Empty(Engine.Errors);
    }
}
