// Jobs J51–J56 (issue "Puzzles III"): wasp nest and hourglass, web minigame, storeroom, ravine and
// star windows, cell, maze candle. Each scene builder below makes only the objects the job finds.
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class PuzzlesIIITests
{
    // ---- scene data ----

    static GameObject Obj(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    // An object that DTween can fade: it has a renderer.
    static GameObject Faded(string name, Transform parent = null)
    {
        var g = Obj(name, parent);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<DTween>();
        return g;
    }

    static T Inactive<T>(string name, Action<T> set) where T : Component
    {
        var g = Obj(name);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        set(c);
        g.SetActive(true);
        return c;
    }

    // A sprite-sheet animation with one frame; each clip lasts 0.1 s.
    static animation Anim(string name, params string[] clips)
    {
        var g = Obj(name);
        var dummy = Obj(name + "_dummy");
        dummy.AddComponent<SpriteRenderer>();
        g.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(4, 4);
        var mesh = g.AddComponent<MeshFilter>().mesh;
        mesh.vertices = new Vector3[4];
        mesh.uv = new Vector2[4];
        var a = g.AddComponent<animation>();
        a.dummy = dummy;
        a.sheetData = "0,0,4,4,0,0";
        a.sheetExposure = (clips.Length > 0 ? clips : new[] { "a", "b", "c" }).Select(c => c + ",false,100,1").ToArray();
        var s = g.AddComponent<AnimationSecuence>();
        s.animController = a;
        s.secuences = Enumerable.Repeat("0", 8).ToArray();
        return a;
    }

    static TextObject Label(string name)
    {
        var g = Obj(name);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<TextMesh>();
        g.AddComponent<DTween>();
        return g.AddComponent<TextObject>();
    }

    static GameObject Follower(string name)
    {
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
        var g = Follower("libelula");
        g.AddComponent<BoxCollider2D>().enabled = false;
        Obj("chispas", g.transform).AddComponent<ParticleSystem>();
        var l = g.AddComponent<libelula>();
        l.libelulaFlag = flag;
        l.rutas = Enumerable.Range(0, steps).Select(i => Follower("rutaLib" + i).GetComponent<SplineFollower>().route).ToArray();
        l.tiemposRutas = Enumerable.Repeat(2f, steps).ToArray();
        l.ultimoNodo = Obj("ultimoNodo").transform;
        return l;
    }

    // A prefab: an object tree outside the scene until it is instantiated.
    static GameObject Asset(string name, GameObject parent = null)
    {
        using var doc = JsonDocument.Parse("{}");
        return Resources.Build(name, doc.RootElement, parent == null ? null : parent.transform);
    }

    // What every level holds: camera, loading screen, music, sound channels, stats, the
    // achievements receiver and Alice standing at `at` on an open walk mask.
    static Alice Level(string level, Vector3 at)
    {
        Host.Fresh();
        _Flags.SetFlagValue("location", level);
        var fx = Obj("_fxPlayer");
        for (int i = 0; i < 16; i++)
        {
            var ch = Obj("canal" + i, fx.transform);
            ch.AddComponent<AudioSource>();
            ch.AddComponent<fxPlayerCanal>();
        }
        fx.AddComponent<fxPlayer>();
        var ls = Faded("loadingScreen", Obj("Background").transform);
        var screen = ls.AddComponent<loadingScreen>();
        screen.cat = Faded("cat").GetComponent<DTween>();
        screen.tipText = Faded("tip").AddComponent<TextMesh>();
        screen.cameras = new Camera[0];
        var cam = Obj("camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 384;
        cam.AddComponent<camera>().musicManager = Host.Add<_Music>("_Music").gameObject;
        Host.Add<statsManager>("StatsManager");
        Host.Add<SteamManager>("SteamManager");
        var cursor = Obj("cursorPointer");
        cursor.tag = "cursorPointer";
        cursor.AddComponent<cursorPointer>().pointers = new[] { Obj("mano"), Obj("icon") };
        var lib = Obj("libreta");
        lib.SetActive(false);
        _Flags.librObj = lib.AddComponent<libretaController>();

        var mask = new Texture2D(8, 8);
        mask.SetPixels(Enumerable.Repeat(Color.white, 64).ToArray());
        var gen = Inactive<AliceGenAnims>("AliceAnims", g =>
        {
            g.dummy = Obj("aliceDummy");
            g.exceptionalDummie = Obj("aliceExc").AddComponent<SpriteRenderer>();
            g.animations = Enumerable.Range(0, 19).Select(i => Anim("gen" + i)).ToArray();
        });
        var alice = gen.gameObject.AddComponent<Alice>();
        gen.gameObject.name = "Alice";
        gen.tag = "Alice";
        gen.transform.position = at;
        var local = gen.gameObject.AddComponent<AliceLocalAnims>();
        local.aliceAnims = gen;
        local.animations = Enumerable.Range(0, 6).Select(i => Anim("local" + i)).ToArray();
        foreach (var a in local.animations) a.GetComponent<AnimationSecuence>().alice = alice;
        alice.mask = mask;
        alice.freezeRectangle = Obj("freezeRectangle");
        alice.pivotLR = Obj("pivotLR");
        alice.fx = new AudioClip[4];
        alice.fxPasos = new AudioClip[5];
        alice.especificAnimationManager = local;
        Engine.Run(3);
        return alice;
    }

    // Alice acts on an object where she stands, as the action wheel asks her to.
    static void Act(Alice alice, string msg, string obj, string item = null)
    {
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
        c.aracne = Inactive<Aracne>("psi_aracne", a =>
        {
            a.gameObject.AddComponent<SpriteRenderer>();
            a.gameObject.AddComponent<DTween>();
            a.animationController = Anim("aracneAnim", "quieta", "pestañea", "caminar_frente", "come_abeja");
            a.tela = Anim("telaAnim", "reposo", "pestañea", "llega_una_mosca");
        });
        c.atenea = Inactive<Atenea>("psi_atenea", a =>
        {
            a.animationControllerCabeza = Anim("cabeza", "frente", "negar_dch", "de_frente_aracne");
            a.animationControllerCuerpo = Anim("cuerpo", "cuerpo", "protege_reloj", "protegiendo_reloj", "mirar_aracne");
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
        Obj("object_reloj");
        Obj("gota_01");
        return c;
    }

    [Fact]
    public void J51_stone_on_the_nest_starts_the_wasps_and_sand_is_poured_from_the_hiding_place()
    {
        var alice = Level("telaranya", new Vector3(60, -60, 0));
        var c = Telaranya();
        Engine.Run(2);

        Act(alice, "MSGUse", "object_panal", "icon_piedra");
        Engine.RunSeconds(5);
        Assert.Equal("1", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("", _Flags.GetObjectLocation("piedra"));
        Assert.True(c.piedra1.startShow);

        Act(alice, "MSGCatch", "object_escondite");
        Engine.RunSeconds(2);
        Assert.True(c.EstoyEscondida());
        Assert.True(Engine.RunUntil(() => c.AteneaMirandoTela(), 60 * 30));

        Act(alice, "MSGUse", "object_reloj", "icon_arena");
        Engine.RunSeconds(3);
        Assert.Equal("3", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("", _Flags.GetObjectLocation("arena"));
        Assert.False(c.EnElEscondite());
        Assert.Empty(Engine.Errors);
    }

    static bool AteneaCubreReloj(controladorTelaranya c) =>
        Engine.RunUntil(() => c.atenea.animationControllerCuerpo.GetAniName() == "protegiendo_reloj", 60 * 3);

    [Fact]
    public void J51_sand_out_of_hiding_or_with_no_stuck_wasp_makes_Atenea_cover_the_clock_and_leaving_unhides()
    {
        var alice = Level("telaranya", new Vector3(60, -60, 0));
        _Flags.SetFlagValue("miniGameTela", "1");
        _Flags.SetObjectLocation("arena", "Alice");
        var c = Telaranya();
        Engine.Run(2);

        Act(alice, "MSGUse", "object_reloj", "icon_arena");
        Assert.True(AteneaCubreReloj(c));
        Engine.RunSeconds(5);

        Act(alice, "MSGCatch", "object_escondite");
        Engine.RunSeconds(1);
        Assert.True(c.EstoyEscondida());
        Assert.False(c.AteneaMirandoTela());
        Act(alice, "MSGUse", "object_reloj", "icon_arena");
        Assert.True(AteneaCubreReloj(c));
        Engine.RunSeconds(1);
        Assert.True(c.EnElEscondite());
        Assert.Equal("1", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("Alice", _Flags.GetObjectLocation("arena"));

        c.colliderEscondite.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(3);
        Assert.False(c.EnElEscondite());
        Assert.False(c.EstoyEscondida());
        Assert.True(c.colliderTelaranya.enabled == false && c.collidersEsconderse[0].enabled);
        Assert.Empty(Engine.Errors);
    }

    // ---- J52 web minigame ----

    // The minigame prefab: back button, clock, and 8 pairs of strand ends (ids k0/k1 join).
    static GameObject WebMinigame()
    {
        var root = Asset("telaranya");
        Asset("atras", root).AddComponent<minigameBackButton>();
        var r = Asset("Reloj", root).AddComponent<reloj>();
        SpriteRenderer Sand(string n) { var g = Asset(n, root); g.AddComponent<DTween>(); return g.AddComponent<SpriteRenderer>(); }
        r.spritesUp = new[] { Sand("arriba0"), Sand("arriba1") };
        r.spritesDown = new[] { Sand("abajo0"), Sand("abajo1") };
        r.particleSystems = new[] { Asset("arena", root).AddComponent<ParticleSystem>() };
        var sprite = Asset("tramoSprite");
        sprite.AddComponent<SpriteRenderer>();
        var ebra = Asset("ebra");
        ebra.AddComponent<SpringJoint2D>();
        ebra.AddComponent<SpringJoint2D>();
        for (int k = 1; k <= 8; k++)
        {
            var ends = new tramoAranya[2];
            for (int e = 0; e < 2; e++)
            {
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
                ends[e].tramoId = k * 10 + e;
                ends[e].aciertoId = k - 1;
                ends[e].nodosAPoseer = new[] { n };
                ends[e].segmentoAPoseer = new[] { 0 };
                ends[e].tipoTramo = sprite;
            }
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
        GameObject.Find("tramo" + k + "0").SendMessage("MyOnMouseDown");
        Engine.Step();
        GameObject.Find("tramo" + k + "1").SendMessage("MyOnMouseEnter");
        Engine.Step();
    }

    static controladorTelaranya WebScene(Alice alice, string missionStatus)
    {
        _Flags.SetFlagValue("miniGameTela", missionStatus);
        var c = Telaranya();
        c.minijuego = WebMinigame();
        Libelula("libelulaAracne", 1);
        Engine.Run(2);
        Act(alice, "MSGCatch", "object_tela");
        Engine.RunSeconds(2);
        return c;
    }

    [Fact]
    public void J52_joining_the_eight_strands_solves_the_web_and_saves_it_solved()
    {
        var alice = Level("telaranya", new Vector3(60, -60, 0));
        var c = WebScene(alice, "3");
        Assert.NotNull(GameObject.Find("Reloj"));

        for (int k = 1; k <= 8; k++) Join(k);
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
    public void J52_timeout_and_back_button_leave_the_web_unsolved_and_it_closes_itself_before_the_sand()
    {
        var alice = Level("telaranya", new Vector3(60, -60, 0));
        var c = WebScene(alice, "3");
        Join(1);
        Engine.RunSeconds(61);
        Assert.Equal(0f, c.minijuegoInstancia.transform.localScale.y);
        Assert.Equal("3", _Flags.GetFlagValue("miniGameTela"));
        Assert.Equal("false", _Flags.GetFlagValue("miniGameTelaTerminado"));

        Act(alice, "MSGCatch", "object_tela");
        Engine.RunSeconds(2);
        Assert.Equal(1f, c.minijuegoInstancia.transform.localScale.y);
        GameObject.Find("atras").SendMessage("MyOnMouseUp");
        Engine.RunSeconds(3);
        Assert.Equal(0f, c.minijuegoInstancia.transform.localScale.y);
        Assert.Equal(8, c.numeroDeAciertos);

        alice = Level("telaranya", new Vector3(60, -60, 0));
        c = WebScene(alice, "1");
        for (int k = 1; k <= 8; k++) Join(k);
        Engine.RunSeconds(5);
        Assert.Equal(0f, c.minijuegoInstancia.transform.localScale.y);
        Assert.Equal("false", _Flags.GetFlagValue("miniGameTelaTerminado"));
        Assert.Empty(Engine.Errors);
    }
}
