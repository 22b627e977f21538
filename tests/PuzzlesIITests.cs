/*
 * Drives five minigames (the computer, the engine room, the rope, the vultures and the mirror
 * room) and the monkey tiles through an Engine that is stepped by frames or seconds. Each test
 * first calls Room, which resets the host and creates the camera, sound channels, managers and
 * music that the minigames find by name or tag. It then adds Alice, or the fake Alice for the
 * rope, and the minigame's objects through the builder helpers. Simulated time passes through
 * Engine.Run, RunSeconds and RunUntil, and the test checks clip names, flags, achievements and
 * requested levels. Every test ends with NoErrors, which fails on anything the engine logged.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Puzzles II (J45–J50): monkey tiles, vultures, rope balance, mirror room, engine room, computer.
public class PuzzlesIITests
{
    // ---- scene: the objects the jobs find by name or tag, with the fields the scenes set ----

    static GameObject Go(string name, params Type[] parts) => new GameObject(name, parts);

    /// <summary>
    /// Creates a named object under the given component's transform, so it follows that parent and
    /// is found as its child.
    /// </summary>
    static GameObject Kid(Component parent, string name, params Type[] parts)
    {
        var g = Go(name, parts);
        g.transform.parent = parent.transform;
        return g;
    }

    // A script whose fields are set before it wakes, as a scene does.
    static T Make<T>(string name, Action<T> set = null) where T : Component
    {
        // The object is deactivated before the script is added, so the script cannot wake before
        // set fills its fields. Reactivating it afterwards lets the script start with those
        // values, as a loaded scene would.
        var g = Go(name);
        g.SetActive(false);
        var c = g.AddComponent<T>();
        // set is optional. When it is null, the component wakes with its default field values.
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    // A sprite-sheet animation with one 0.1 s frame per clip.
    static animation Anim(string name, params string[] clips) => Make<animation>(name, a => Sheet(a, clips));

    /// <summary>
    /// Gives an animation everything its sheet code reads: a quad mesh, an 8x8 texture, a dummy
    /// renderer, one sheet rectangle and one exposure entry per clip. The entries keep the order of
    /// clips and all share the same suffix.
    /// </summary>
    static void Sheet(animation a, string[] clips)
    {
        // The four vertices are set before the four UVs because Unity rejects a uv array whose
        // length differs from the mesh's vertex count.
        a.gameObject.AddComponent<MeshFilter>().mesh.vertices = new Vector3[4];
        a.GetComponent<MeshFilter>().mesh.uv = new Vector2[4];
        a.gameObject.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(8, 8);
        // The dummy is a separate object named after the animation with the suffix _dummy. It is
        // not parented to the animation.
        a.dummy = Go(a.name + "_dummy", typeof(MeshRenderer));
        a.sheetData = "0,0,8,8,0,0";
        a.sheetExposure = clips.Select(c => c + ",false,100,1").ToArray();
        a.autoRun = false;
    }

    /// <summary>
    /// Reads the name of the current clip. The asserts compare it with the names passed to Anim or
    /// Sheet.
    /// </summary>
    static string Clip(animation a) => a.GetAniName();

    // A prefab's object, outside the scene until instantiated.
    static GameObject Asset(string name, Transform parent = null) =>
        Resources.Build(name, System.Text.Json.JsonDocument.Parse("{}").RootElement, parent);

    /// <summary>
    /// Builds a clip with a name and a length in seconds, which defaults to 1.
    /// </summary>
    static AudioClip Sound(string name, float length = 1f) => new AudioClip { name = name, length = length };

    /// <summary>
    /// Builds n clips of 0.1 s with numbered names. For example, Sounds("paso", 5) gives paso0 to
    /// paso4.
    /// </summary>
    static AudioClip[] Sounds(string name, int n) => Enumerable.Range(0, n).Select(i => Sound(name + i, 0.1f)).ToArray();

    /// <summary>
    /// Builds a lectern with the given id, a tweener, a click collider, and a text object carrying
    /// a TextMesh, a renderer, a tween and a TextObject. The vulture and monkey tests later check
    /// the flags atril_3, atril_4 and atril_5, which match the ids they pass here.
    /// </summary>
    static atril Lectern(string name, int id) => Make<atril>(name, a =>
    {
        a.atrilId = id;
        a.gameObject.AddComponent<DTween>();
        a.gameObject.AddComponent<BoxCollider2D>();
        a.texto = Go(name + "_texto", typeof(TextMesh), typeof(MeshRenderer), typeof(DTween), typeof(TextObject)).GetComponent<TextObject>();
    });

    // What every room holds: camera, sound channels, stats, achievements, loading screen,
    // notebook and music.
    static void Room()
    {
        // Host.Fresh runs first so each room starts from an empty host. The rope-fall test depends
        // on this: its second Room call must leave LevelsRequested holding only the new request.
        Host.Fresh();
        // Texts are preloaded and the Spanish set is loaded before any script wakes that might
        // look up a text.
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        Go("camera", typeof(Camera)).tag = "MainCamera";
        var fx = Go("_fxPlayer");
        // The sixteen channels, canal0 to canal15, are created before fxPlayer is added, so they
        // already exist when it wakes. Tests read them back through fxPlayer.sCanal.
        for (int i = 0; i < 16; i++) Kid(fx.transform, "canal" + i, typeof(AudioSource), typeof(fxPlayerCanal));
        fx.AddComponent<fxPlayer>();
        Go("StatsManager", typeof(statsManager));
        Go("SteamManager", typeof(SteamManager));
        // The loading screen is parented under a Background object and given an empty camera
        // array, a cat tween and a tip text.
        Make<loadingScreen>("loadingScreen", l =>
        {
            l.transform.parent = Go("Background").transform;
            l.gameObject.AddComponent<MeshRenderer>();
            l.gameObject.AddComponent<DTween>();
            l.cat = Go("cat", typeof(MeshRenderer), typeof(DTween)).GetComponent<DTween>();
            l.tipText = Go("tip", typeof(TextMesh), typeof(MeshRenderer), typeof(DTween)).GetComponent<TextMesh>();
            l.cameras = new Camera[0];
        });
        // The notebook gets no page-0 tweens, plus a top sheet, a page text, a draw transform, a
        // blocking collider and an exit collider.
        Make<libretaController>("libreta", l =>
        {
            l.objsPagina0 = new DTween[0];
            l.hojaSuperior = Go("hoja", typeof(SpriteRenderer));
            l.textBox = Go("pagina").AddComponent<TextMesh>();
            l.drawObj = Go("draw").transform;
            l.bloqueadorLibreta = Go("bloqueador").AddComponent<BoxCollider2D>();
            l.btnSalir = Go("salir").AddComponent<BoxCollider2D>();
        });
        Go("_musicPlayer", typeof(musicPlayer));
        // One step lets the objects made so far start before MusicManager exists, and a second
        // step lets MusicManager start. The computer test later expects a _musicPlayer AudioSource
        // to be playing the 100-second clip cancion from this mix.
        Engine.Step();
        Make<_Music>("MusicManager", m => { m.mix = new[] { Sound("cancion", 100) }; m.unlockableMusicIds = new int[0]; });
        Engine.Step();
    }

    /// <summary>
    /// The target may be null. The vulture builder passes null and sets miniGame afterwards, once
    /// its controller exists.
    /// </summary>
    static exitMinigameButton ExitButton(GameObject miniGame) => Make<exitMinigameButton>("exitgamebutton", b => b.miniGame = miniGame);

    /// <summary>
    /// Attaches a sequence player to the animation's object and ties it to that animation and to
    /// Alice.
    /// </summary>
    static void Sequence(animation an, Alice alice, params string[] secuences)
    {
        var s = an.gameObject.AddComponent<AnimationSecuence>();
        s.secuences = secuences;
        s.animController = an;
        s.alice = alice;
    }

    // Alice with her walk mask, animations and cursor.
    static Alice Alice(Vector3 at)
    {
        // The cursor gets one pointer object, mano, and the tag cursorPointer.
        Make<cursorPointer>("cursorPointer", c => c.pointers = new[] { Go("mano") }).tag = "cursorPointer";
        // The walk mask is 80x60 and is filled with white for every pixel, so every cell of it
        // reads the same.
        var mask = new Texture2D(80, 60);
        mask.SetPixels(Enumerable.Repeat(Color.white, 80 * 60).ToArray());
        var alice = Make<Alice>("Alice", a =>
        {
            a.tag = "Alice";
            a.transform.position = at;
            a.mask = mask;
            a.freezeRectangle = Go("freezeRectangle");
            a.pivotLR = Kid(a, "pivotLR");
            a.fxPasos = Sounds("paso", 5);
            a.fx = Sounds("fx", 4);
            a.gameObject.AddComponent<DTween>();
            var anims = a.gameObject.AddComponent<AliceGenAnims>();
            anims.dummy = Go("aliceDummy");
            anims.exceptionalDummie = Go("aliceQuieta").AddComponent<SpriteRenderer>();
            // Nineteen generic animations, each with clips a, b and c and the two sequences "0"
            // and "1".
            anims.animations = Enumerable.Range(0, 19).Select(i => Anim("aliceAnim" + i, "a", "b", "c")).ToArray();
            foreach (var an in anims.animations) Sequence(an, a, "0", "1");
            a.especificAnimationManager = Make<AliceLocalAnims>("aliceLocal", l =>
            {
                l.aliceAnims = anims;
                l.animations = new[] { Anim("aliceLocal0", "a", "b"), Anim("aliceLocal1", "a", "b") };
                // The two local animations get a single sequence string, "0,1", unlike the
                // two-entry sequences above.
                foreach (var an in l.animations) Sequence(an, a, "0,1");
            });
        });
        // The camera script is added only after Alice is built. The rope builder calls GameCamera
        // on its own because it uses a fake Alice instead.
        GameCamera();
        // Ten frames let the cursor, Alice and the camera start before the caller builds a
        // minigame.
        Engine.Run(10);
        return alice;
    }

    // The game's camera script, once Alice is in: it fades out on travel.
    static void GameCamera() => GameObject.Find("camera").AddComponent<camera>().musicManager = GameObject.Find("MusicManager");

    /// <summary>
    /// The failure message joins the logged errors one per line, so a failing test shows all of
    /// them.
    /// </summary>
    static void NoErrors() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));

    /// <summary>
    /// Press, step, release, step: two frames, so scripts see the button down in one frame and up
    /// in the next.
    /// </summary>
    static void Click() { Input.SetMouseButton(0, true); Engine.Step(); Input.SetMouseButton(0, false); Engine.Step(); }

    /// <summary>
    /// Counts how many times an id appears among the unlocked achievements. The tests assert 1,
    /// which checks it was granted exactly once.
    /// </summary>
    static int Achievements(int id) => GameObject.Find("SteamManager").GetComponent<SteamManager>().unlocked.Count(a => a == id);

    // ---- J50: the computer game ----

    static a500 Computer()
    {
        // Reflection gives every public GameObject field of a500 its own child named after the
        // field, and every public Transform field a child's transform. This spares the builder
        // from listing them. puntos, one of those GameObject fields, then gets a TextMesh.
        var amiga = Make<a500>("amiga500", a =>
        {
            a.musica = Sounds("amiga", 4);
            foreach (var f in typeof(a500).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                f.SetValue(a, Kid(a, f.Name));
            foreach (var f in typeof(a500).GetFields().Where(f => f.FieldType == typeof(Transform)))
                f.SetValue(a, Kid(a, f.Name).transform);
            a.puntos.AddComponent<TextMesh>();
        });
        // The exit arrow is built after the a500 has woken and is pointed at the computer's
        // object.
        amiga.exitArrow = ExitButton(amiga.gameObject);
        return amiga;
    }

    /// <summary>
    /// With the disk in, the computer should reach its menu, enter gameplay on a click, end in game
    /// over, and restore the room music on exit.
    /// </summary>
    [Fact]
    public void Computer_with_the_disk_plays_its_game_and_the_exit_button_brings_the_music_back()
    {
        Room();
        Alice(new Vector3(600, -600, 0));
        var amiga = Computer();
        var music = GameObject.Find("_musicPlayer").GetComponents<AudioSource>();
        // The disk flag is set before power-on. The no-disk test leaves it unset.
        _Flags.SetFlagValue("disquetteMetido", "true");

        // Enciende is sent by message name to the object found as amiga500.
        GameObject.Find("amiga500").SendMessage("Enciende");
        // Twenty seconds are given for the menu to be reached. The asserts expect the cover at z 1
        // and every _musicPlayer source silent.
        Engine.RunSeconds(20);
        Assert.Equal("menu", amiga.estado);
        Assert.Equal(1f, amiga.portada.transform.localPosition.z);
        Assert.DoesNotContain(music, s => s.isPlaying);
        Click();
        Assert.Equal("gameplay", amiga.estado);
        // The car is moved by hand to x 60, z 5, and the state is expected to become gameover
        // within 2 s.
        amiga.carro.localPosition = new Vector3(60, 0, 5);
        Engine.RunSeconds(2);
        Assert.Equal("gameover", amiga.estado);

        // After the exit arrow is released, the state should be off within 3 s, no channel should
        // be left playing a loop, and the room song cancion should play again.
        amiga.exitArrow.MyOnMouseUp();
        Engine.RunSeconds(3);
        Assert.Equal("off", amiga.estado);
        Assert.DoesNotContain(fxPlayer.sCanal, c => c.audio.isPlaying && c.audio.loop);
        Assert.Contains(music, s => s.isPlaying && s.clip.name == "cancion");
        NoErrors();
    }

    /// <summary>
    /// Without the disk, the disk image is expected at z 1 right after Enciende, and at z 1000000
    /// with the state pausa 2.5 s later.
    /// </summary>
    [Fact]
    public void Computer_without_the_disk_only_shows_the_disk_for_a_while()
    {
        Room();
        Alice(new Vector3(600, -600, 0));
        var amiga = Computer();
        // One step before Enciende lets the a500 and its exit arrow finish starting.
        Engine.Step();
        GameObject.Find("amiga500").SendMessage("Enciende");
        Assert.Equal(1f, amiga.disco.transform.localPosition.z);
        Engine.RunSeconds(2.5f);
        Assert.Equal(1000000f, amiga.disco.transform.localPosition.z);
        Assert.Equal("pausa", amiga.estado);
        NoErrors();
    }

    // ---- J49: the engine room ----

    static animation Machine(string name) => Anim(name, "cerrado,abierto,abrir,cerrar,abre,cierra,pause,manivela_girando,medio,flojo,fuerte,on,encendido,izq,dcha,girar_dch,caer_palanca,palanca_quieta,comienza,saliendo,para,stop,vapor".Split(','));

    // A steam crank: a click turns it a quarter; rotNecesaria is its place.
    static manivela Crank(int id, float from, float place) => Make<manivela>("manivela" + id, m =>
    {
        m.id = id;
        m.rotInicial = from;
        m.rotNecesaria = place;
        // The four crank clips are named for quarter turns, 0 to 270.
        m.manivelaAnimation = Anim("manivelaAnim" + id, "0", "90", "180", "270");
        m.effect = Go("efecto" + id).transform;
        // All four steam directions share one empty array.
        m.vaporAnimsN = m.vaporAnimsS = m.vaporAnimsE = m.vaporAnimsO = new animation[0];
        m.gameObject.AddComponent<BoxCollider2D>();
        m.gameObject.AddComponent<AudioSource>();
    });

    static controladorSalaMaquinas EngineRoom()
    {
        // Crank 0 goes from 90 to 180, one quarter turn. Crank 1 goes from 270 to 90, two quarters
        // through 0. The test's clicks (one on crank 0, two on crank 1) match this.
        var cranks = new[] { Crank(0, 90, 180), Crank(1, 270, 90) };
        return Make<controladorSalaMaquinas>("Controller", c =>
        {
            c.fx = Sounds("maquinas", 8);
            // Every public animation field of the controller gets a Machine named after the field,
            // holding the full list of machine clip names.
            foreach (var f in typeof(controladorSalaMaquinas).GetFields().Where(f => f.FieldType == typeof(animation)))
                f.SetValue(c, Machine(f.Name));
            c.vaporInicial = new[] { Machine("vaporInicial0") };
            c.vaporesSenyal = new[] { Machine("vaporSenyal0"), Machine("vaporSenyal1") };
            c.manivelas = cranks;
            c.collTrampilla = Go("object_trampilla").AddComponent<BoxCollider2D>();
            c.manivela = Go("object_manivela");
            c.puertaCamino = Go("caminoPuerta");
            c.cilindroTrans = Go("cilindro").transform;
            c.vaporFondo = Go("vaporFondo").AddComponent<DTween>();
        });
    }

    /// <summary>
    /// Walks the room's steps in order: trapdoor, crank, fan tube, fan, cylinder, red and blue
    /// handles. Then the steam cranks are solved and the door is used twice.
    /// </summary>
    [Fact]
    public void Engine_room_steps_lead_to_the_steam_cranks_which_solve_and_the_doors_save_the_status_reached()
    {
        Room();
        var alice = Alice(new Vector3(600, -600, 0));
        var room = EngineRoom();
        // Two frames let the room start, and the trapdoor is expected closed.
        Engine.Run(2);
        Assert.Equal("cerrado", Clip(room.animTrampilla));

        // Opening the trapdoor is expected to show the crank object before it is taken.
        room.AbrirTrampilla();
        Assert.True(room.manivela.activeSelf);
        room.CogerManivela();
        Engine.RunSeconds(1.2f);
        Assert.Equal("cerrar", Clip(room.animTrampilla));
        room.ColocarManivela();
        Assert.True(room.PuedoAbrirPuerta());
        // UsarTuboVentilador is a coroutine, so it is started on Alice while the following steps
        // run straight away.
        alice.StartCoroutine(room.UsarTuboVentilador());
        room.ActivarVentilador();
        room.ColocarCilindroManivela();
        room.ColocarManivelaCompleta();
        // The red handle is expected to leave the drain handle at medio and the blue one at
        // fuerte. After 5 s, vaporStatus should be 4.
        room.UsarManivelaRoja();
        Assert.Equal("medio", Clip(room.aniManijaAlcantarilla));
        room.UsarManivelaAzul();
        Assert.Equal("fuerte", Clip(room.aniManijaAlcantarilla));
        Engine.RunSeconds(5);
        Assert.Equal(4, room.vaporStatus);

        // Each click is followed by 3 s so one crank's turn finishes before the next click.
        foreach (var m in new[] { room.manivelas[0], room.manivelas[1], room.manivelas[1] })
        {
            m.gameObject.SendMessage("MyOnMouseUp");
            Engine.RunSeconds(3);
        }
        Engine.RunSeconds(3);
        // Solving sets miniGameEnvidia to 5, the room and steam flags to 3 and 5, and grants the
        // steam achievement once. Alice must not be left frozen.
        Assert.Equal("5", _Flags.GetFlagValue("miniGameEnvidia"));
        Assert.Equal("3,5", _Flags.GetFlagValue("miniGameSalaMaquinas") + "," + _Flags.GetFlagValue("miniGameVapor"));
        Assert.Equal(1, Achievements(_Flags.ACH_VAPOR));
        Assert.False(alice.freeze);

        // The first door use opens it, shows the path, marks the steam game finished and moves the
        // flags to 4 and 6.
        alice.StartCoroutine(room.AbrirPuerta());
        Engine.RunSeconds(2);
        Assert.Equal("abrir", Clip(room.puertaI));
        Assert.True(room.puertaCamino.activeSelf);
        Assert.Equal("true", _Flags.GetFlagValue("miniGameVaporTerminado"));
        Assert.Equal("4,6", _Flags.GetFlagValue("miniGameSalaMaquinas") + "," + _Flags.GetFlagValue("miniGameVapor"));
        // The second use closes the door and restores the flags to 3 and 5, with Alice again free
        // to move.
        alice.StartCoroutine(room.AbrirPuerta());
        Engine.RunSeconds(2);
        Assert.Equal("cerrar", Clip(room.puertaI));
        Assert.Equal("3,5", _Flags.GetFlagValue("miniGameSalaMaquinas") + "," + _Flags.GetFlagValue("miniGameVapor"));
        Assert.False(alice.freeze);
        NoErrors();
    }

    // ---- J47: balance on the rope ----

    static fakeAlice Rope(float endPos, float windMin, float windMax)
    {
        // The fake Alice carries the Alice tag so the controller and camera find her as Alice.
        // endPos is the height at which the rope ends.
        var fake = Make<fakeAlice>("fakeAlice", f =>
        {
            f.tag = "Alice";
            f.endPos = endPos;
            f.gameObject.AddComponent<DTween>();
            f.cuerdas = Go("cuerdas").transform;
            f.piernas = Anim("piernas", "0", "1", "2", "3", "4");
            // The torso has seventeen clips, named 0 to 16.
            f.torso = Anim("torso", Enumerable.Range(0, 17).Select(i => "" + i).ToArray());
            f.caida = Anim("caida", "caida", "tambaleo");
            f.cabeza = Go("cabeza").transform;
            f.caidaMirror = Go("caidaMirror", typeof(DTween)).transform;
        });
        Make<controladorEquilibrio>("Controller", c =>
        {
            c.Alice = fake;
            // The null Shader is cast to pick the constructor overload. The clouds get this
            // material through sharedMaterial.
            c.Nubes = new[] { Make<nubes>("nubes", n => n.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null)) };
            // Two wind sets share the same margins and left wind. They differ only in
            // lastPosition, 5 and 1000.
            c.windSets = new[] { 5f, 1000f }.Select(end => new windChangeClass
                { windMargins = new Vector2(windMin, windMax), lastPosition = end, windType = WindType.left }).ToArray();
            c.tuto = Make<TutoText>("tuto", t => t.gameObject.AddComponent<DTween>());
            c.coleta = Anim("coleta", "coleta", "comienza_viento_fuerte", "viento_fuerte", "finaliza_viento_fuerte");
            c.coletaMirror = Go("coletaMirror").transform;
        });
        // GameCamera is called here because Rope does not go through Alice, which is the only
        // other caller.
        GameCamera();
        return fake;
    }

    [Fact]
    public void Rope_pushed_against_the_wind_reaches_the_end_and_travels_to_the_giant()
    {
        Room();
        // The end is at height 40 and the wind margins are 10 to 20.
        var fake = Rope(40, 10, 20);
        // The player pushes the mouse against the way she leans.
        Assert.True(Engine.RunUntil(() =>
        {
            // Each frame, the mouse pushes 0.3 to the left when equilibrio is positive and to the
            // right otherwise. The run fails if the finish flag is not set within 900 frames.
            Input.SetAxis("Mouse X", fake.equilibrio > 0 ? -0.3f : 0.3f);
            return _Flags.GetFlagValue("miniGameEquilibrioTerminado") == "true";
        }, 900));
        // Reaching the end should leave her at height 40 or more, grant the rope achievement once,
        // set the Pereza flag 10 to 3, and 2 s later request the giant level with entry
        // precipicio.
        Assert.True(fake.transform.position.y >= 40);
        Assert.Equal(1, Achievements(_Flags.ACH_CUERDA));
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 10));
        Engine.RunSeconds(2);
        Assert.Equal(new[] { "gigante" }, Engine.LevelsRequested);
        Assert.Equal("precipicio", _Flags.GetFlagValue("entry"));
        NoErrors();
    }

    [Fact]
    public void Rope_above_the_last_wind_set_keeps_its_wind()
    {
        Room();
        // endPos 1000 keeps her on the rope. The second wind set's lastPosition is lowered to 30,
        // so climbing past 32 passes the last set.
        var fake = Rope(1000, 10, 20);
        ((controladorEquilibrio)UnityEngine.Object.FindObjectOfType(typeof(controladorEquilibrio))).windSets[1].lastPosition = 30;
        var clouds = GameObject.Find("nubes").GetComponent<nubes>();
        // Push always returns false. Used alone in RunUntil, it runs the full frame count while
        // keeping her balanced.
        bool Push() { Input.SetAxis("Mouse X", fake.equilibrio > 0 ? -0.3f : 0.3f); return false; }
        // The clouds' wanted wind is sampled once the height is above 32, and it is expected to
        // stay the same for 30 more pushed frames.
        Assert.True(Engine.RunUntil(() => Push() || fake.transform.position.y > 32, 900));
        float wind = clouds.wantedWind;
        Engine.RunUntil(Push, 30);
        Assert.Equal(wind, clouds.wantedWind);
        NoErrors();
    }

    [Fact]
    public void Rope_fall_wakes_her_in_the_bedroom_or_after_that_sends_her_back_to_the_roof()
    {
        Room();
        var fake = Rope(1000, 10, 20);
        // With no push and winds of 10 to 20, equilibrio should fall below -200 within 10 s and
        // the fall clip should play.
        Engine.RunSeconds(10);
        Assert.True(fake.equilibrio < -200);
        Assert.Equal("caida", Clip(fake.caida));
        // 4.5 s after the fall, the bedroom is the only level requested, the Pereza flag 10 is 1
        // and DormitorioOrigen is 1.
        Engine.RunSeconds(4.5f);
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 10));
        Assert.Equal(1, PlayerPrefs.GetInt("DormitorioOrigen"));

        // A fresh room with caidaPrecipicio set and winds of -20 to -10 makes her lean the other
        // way. equilibrio is expected above 200, with the fall mirror's x scale negative.
        Room();
        _Flags.SetFlagValue("caidaPrecipicio", "true");
        fake = Rope(1000, -20, -10);
        Engine.RunSeconds(14.5f);
        Assert.True(fake.equilibrio > 200);
        Assert.True(fake.caidaMirror.localScale.x < 0);
        // After that earlier fall, the request is precipicio with entry atalayaAzotea, not the
        // bedroom.
        Assert.Equal(new[] { "precipicio" }, Engine.LevelsRequested);
        Assert.Equal("atalayaAzotea", _Flags.GetFlagValue("entry"));
        NoErrors();
    }

    // ---- J46: the vultures ----

    static GameObject VulturePrefab(string name)
    {
        // The vulture is built as an asset object and only joins the scene when the controller
        // instantiates it. The effect and the animation are built as its children.
        var p = Asset(name);
        var v = p.AddComponent<buitre>();
        p.AddComponent<DTween>();
        p.AddComponent<BoxCollider2D>();
        v.fx = Sounds("graznido", 9);
        v.effect = Asset("efecto", p.transform).transform;
        Sheet(Asset("anim", p.transform).AddComponent<animation>(), new[] { "buitre_standBy", "buitre_salto", "buitre_negacion", "buitre_graznido" });
        return p;
    }

    // The board is 4x4 cells 100 apart: vultures of kind 0, one of kind 1 and one free cell.
    static controladorBuitres Vultures(Alice alice, int one, int free, int solvedOne, int solvedFree)
    {
        // The two lecterns use ids 3 and 4. Solving is expected to set atril_3, and feeding the
        // bad vulture to set atril_4.
        Lectern("atril_obj", 3);
        Lectern("atril_obj2", 4);
        Go("posicionMinijuegoBuitres");
        Go("object_buitreMalo", typeof(BoxCollider2D));
        // The exit button is made without a target and is linked to the controller inside set,
        // once the controller exists.
        var exit = ExitButton(null);
        // Builds the 16 cells as 1 at index a, -1 at index f and 0 elsewhere. For example,
        // board(14, 15) holds kind 1 at 14 and the free cell at 15.
        Func<int, int, int[]> board = (a, f) => Enumerable.Range(0, 16).Select(i => i == a ? 1 : i == f ? -1 : 0).ToArray();
        return Make<controladorBuitres>("Controller", c =>
        {
            c.sonidos = Sounds("buitres", 2);
            c.fx = Sounds("resuelto", 1);
            c.exitButton = exit.gameObject;
            exit.miniGame = c.gameObject;
            c.buitreMalo = Anim("buitreMalo", "buitre_comer_standBy", "buitre_comer_salto", "buitre_comer_comer");
            c.buitreMalo.gameObject.AddComponent<DTween>();
            c.caminoCuerda = Go("caminoCuerda");
            c.caminoGigante = Go("caminoGigante");
            c.comida = Go("comida");
            c.sAlice = alice;
            c.fullMask = new Texture2D(80, 60);
            c.ascensor = Go("ascensor").AddComponent<DTween>();
            c.aliceCollider = Go("aliceCollider").AddComponent<BoxCollider2D>();
            c.inicioInput = board(one, free);
            c.solucionInput = board(solvedOne, solvedFree);
            c.posiciones = Enumerable.Range(0, 16).Select(i => Go("posicion" + i).transform).ToArray();
            // Cell i sits at x 100*(i%4), y -100*(i/4). For example, cell 14 is at (200, -300) and
            // cell 15 at (300, -300).
            for (int i = 0; i < 16; i++) c.posiciones[i].position = new Vector3(100 * (i % 4), -100 * (i / 4), 0);
            c.tipoBuitre0 = new[] { VulturePrefab("buitreA") };
            c.tipoBuitre1 = new[] { VulturePrefab("buitreB") };
        });
    }

    /// <summary>
    /// Finds the one vulture whose posicion equals (x, y). Single throws if none or several match.
    /// </summary>
    static buitre VultureAt(int x, int y) =>
        ((buitre[])UnityEngine.Object.FindObjectsOfType(typeof(buitre))).Single(b => b.posicion == new Vector2(x, y));

    /// <summary>
    /// The start has kind 1 at cell 14 and the free cell at 15. The solution swaps them, so one
    /// move solves the board.
    /// </summary>
    [Fact]
    public void Vultures_slide_to_the_solution_and_food_on_the_bad_one_opens_the_feeding_path()
    {
        Room();
        var alice = Alice(new Vector3(600, -600, 0));
        var game = Vultures(alice, 14, 15, 15, 14);
        Engine.Run(2);
        Assert.False(game.comida.activeSelf || game.caminoCuerda.activeSelf);

        // The vulture at (0, 0) should refuse with buitre_negacion. The one at (3, 2) should jump
        // after a 1 s wait.
        var stuck = VultureAt(0, 0);
        stuck.gameObject.SendMessage("MyOnMouseUp");
        Assert.Equal("buitre_negacion", Clip(stuck.anim));
        var mover = VultureAt(3, 2);
        Engine.RunSeconds(1);
        mover.gameObject.SendMessage("MyOnMouseUp");
        Assert.Equal("buitre_salto", Clip(mover.anim));
        Engine.RunSeconds(1);
        // The mover should end at (300, -330), 30 below cell 15's transform at (300, -300).
        // Solving grants the achievement once.
        Assert.Equal(new Vector3(300, -330, 0), mover.transform.position);
        Assert.Equal(1, Achievements(_Flags.ACH_BUITRES));
        Engine.RunSeconds(9);
        // About 9 s later, the flag is 1, the mover's and Alice's colliders are off, the lectern
        // flag is set and Alice is free to move.
        Assert.Equal("1", _Flags.GetFlagValue("miniGameBuitres"));
        Assert.False(mover.GetComponent<Collider2D>().enabled || game.aliceCollider.enabled);
        Assert.Equal("true", _Flags.GetFlagValue("atril_3"));
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 53));
        Assert.False(alice.freeze);
        // A click after solving must not move it: posicion stays (3, 3).
        mover.gameObject.SendMessage("MyOnMouseUp");
        Assert.Equal(new Vector2(3, 3), mover.posicion);

        // Feeding is a coroutine started on Alice. After 4 s, the bad vulture should be eating at
        // y -80, to three decimals, with the food and the rope path shown and its collider off.
        alice.StartCoroutine(game.DarComidaABuitre());
        Engine.RunSeconds(4);
        Assert.Equal("buitre_comer_comer", Clip(game.buitreMalo));
        Assert.True(game.comida.activeSelf && game.caminoCuerda.activeSelf);
        Assert.Equal("2", _Flags.GetFlagValue("miniGameBuitres"));
        Assert.False(GameObject.Find("object_buitreMalo").GetComponent<Collider2D>().enabled);
        Assert.Equal(-80, game.buitreMalo.transform.position.y, 3);
        Assert.Equal("true", _Flags.GetFlagValue("atril_4"));
        NoErrors();
    }

    // ---- J48: the mirror room ----

    static controladorEspejos MirrorRoom()
    {
        // The mask animation lives on an object named AnimsObjetos. The test reads its clip back
        // after the mask is placed.
        Make<pickableObject>("AnimsObjetos", p => p.objetos = new[] { Anim("mascara", "coger", "dejar") });
        Go("whiteFade", typeof(MeshRenderer), typeof(DTween));
        var mentira = Make<Mentira>("psi_mentira", m =>
        {
            m.animationController = Anim("mentiraAnim", "dormida", "dormida_colocan_mascara", "despertar", "posicion_normal",
                "se_pone_haciendo_punetas", "haciendo_punetas_quieto", "de_haciendo_punetas_a_mostrar_espejos", "mostrando_espejos",
                "de_mostrar_espejos_a_haciendo_punetas", "de_haciendo_punetas_a_posicion_normal");
            m.gameObject.AddComponent<AudioSource>().clip = Sound("despierta");
        });
        // Five eyes with ids 0 to 4, each with pupil margins of -10 to 10 on x.
        var eyes = Enumerable.Range(0, 5).Select(i => Make<ojoEspejo>("ojo" + i, o =>
        {
            o.id = i;
            o.margenOjosX = new Vector2(-10, 10);
            o.anim = Anim("ojoAnim" + i, "abierto", "parpadeo", "cerrado", "abrir", "cerrar");
            o.pupila = Go("pupila" + i, typeof(DTween)).transform;
        })).ToArray();
        return Make<controladorEspejos>("Controller", c =>
        {
            c.anmMentira = mentira;
            c.ojos = eyes;
            c.caminos = Enumerable.Range(0, 5).Select(i => Go("camino" + i)).ToArray();
            c.actions = Enumerable.Range(0, 5).Select(i => Go("object_espejo" + i)).ToArray();
        });
    }

    /// <summary>
    /// Placing the mask should wake Mentira. The seeded eyes should then point at one mirror, and
    /// catching that mirror should lead to the tower interior.
    /// </summary>
    [Fact]
    public void Mirror_room_mask_wakes_Mentira_the_eyes_point_and_the_right_mirror_leads_on()
    {
        Room();
        var alice = Alice(new Vector3(600, -600, 0));
        var room = MirrorRoom();
        Engine.Run(2);
        // Before the mask, Mentira sleeps and every mirror action object is inactive.
        Assert.Equal("dormida", Clip(room.anmMentira.animationController));
        Assert.All(room.actions, a => Assert.False(a.activeSelf));

        room.ColocarMascara();
        Assert.Equal("dormida_colocan_mascara", Clip(room.anmMentira.animationController));
        Assert.Equal("dejar", Clip(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().objetos[0]));
        Engine.RunSeconds(2);
        Assert.Equal("posicion_normal", Clip(room.anmMentira.animationController));

        // Seeding Unity's random generator makes the chosen mirror the same on every run. The next
        // assert expects 2.
        UnityEngine.Random.InitState(9);
        room.ActivarOjos();
        Assert.Equal(2, _Flags.espejoElegido);
        Assert.All(room.actions, a => Assert.True(a.activeSelf));
        Engine.RunSeconds(5);
        Assert.All(room.ojos, o => Assert.Equal(ojoFSB.mirarCorrecto, o.estado));
        // With mirror 2 chosen, eyes 0 and 1 are expected at pupil x 10, eye 2 at 0, and eyes 3
        // and 4 at -10, which are the ends of margenOjosX.
        Assert.Equal(new[] { 10f, 10, 0, -10, -10 }, room.ojos.Select(o => (float)Math.Round(o.pupila.localPosition.x)));
        // The blink waits begun while they were open (4 to 8 s) end with the eyes still pointing.
        Assert.False(Engine.RunUntil(() => room.ojos.Any(o => Clip(o.anim) == "parpadeo" || o.estado != ojoFSB.mirarCorrecto), 240));

        // Alice is sent a catch message naming object_espejo2, the chosen mirror. 5 s later,
        // atalayaInterior is requested with entry espejos.
        alice.SendMessage("MSGCatch", "object_espejo2/700/-600/1/");
        Engine.RunSeconds(5);
        Assert.Equal(new[] { "atalayaInterior" }, Engine.LevelsRequested);
        Assert.Equal("espejos", _Flags.GetFlagValue("entry"));
        NoErrors();
    }

    [Fact]
    public void Mirror_room_with_the_mask_on_shows_the_mirrors_another_mirror_leads_to_bed_and_espejo_loads_Alice()
    {
        Room();
        // The mask flag is set before the room is built, so Mentira starts showing the mirrors,
        // every action is active and every eye is open.
        _Flags.SetFlagValue("mascaraColocada", "true");
        var alice = Alice(new Vector3(600, -600, 0));
        var room = MirrorRoom();
        Engine.Run(2);
        Assert.Equal("se_pone_haciendo_punetas", Clip(room.anmMentira.animationController));
        Assert.All(room.actions, a => Assert.True(a.activeSelf));
        Assert.All(room.ojos, o => Assert.Equal(ojoFSB.abierto, o.estado));

        // (espejoElegido + 1) % 5 always names a different mirror. For example, 2 gives 3 and 4
        // gives 0.
        alice.SendMessage("MSGCatch", "object_espejo" + (_Flags.espejoElegido + 1) % 5 + "/700/-600/1/");
        Engine.RunSeconds(5);
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Equal("cama", _Flags.GetFlagValue("entry"));
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 43));
        // The wrong mirror sends her to the bedroom with entry cama, Pereza flag 43 set to 1 and
        // DormitorioOrigen 3.
        Assert.Equal(3, PlayerPrefs.GetInt("DormitorioOrigen"));

        // A new object with an espejo script is expected to add the Alice level request within 4
        // s.
        Go("object_espejo0").AddComponent<espejo>();
        Engine.RunSeconds(4);
        Assert.Equal(new[] { "dormitorio", "Alice" }, Engine.LevelsRequested);
        NoErrors();
    }

    // ---- J45: the monkey tiles ----

    const string Melody1 = "0304091413121718", Melody2 = "2324292833383736", Melody3 = "4146474853545560", Melody4 = "6564636873787776";

    static controladorMonos Monkeys()
    {
        Go("Casillas");
        Go("danceCenter");
        Lectern("atril_obj", 5);
        Lectern("atril_obj2", 6);
        // The dragonfly route has two points, p0 at the origin and p1 at x 100. It is followed
        // over one 2-second route.
        var route = Go("rutaLibelula");
        Kid(route.transform, "p0");
        Kid(route.transform, "p1").transform.position = new Vector3(100, 0, 0);
        Make<libelula>("libelula", l =>
        {
            l.libelulaFlag = "libelulaMonos";
            l.rutas = new[] { route };
            l.tiemposRutas = new[] { 2f };
            // The dragonfly's collider starts disabled.
            l.gameObject.AddComponent<BoxCollider2D>().enabled = false;
            l.gameObject.AddComponent<SplineFollower>();
        });
        // The tile asset gets its components after baldosa is added. The controller later makes
        // the board from it, and Tile finds the copies by name.
        var tile = Asset("casilla");
        var b = tile.AddComponent<baldosa>();
        b.fx = Sounds("baldosa", 2);
        b.randomColors = new[] { Color.red, Color.blue };
        foreach (var t in new[] { typeof(SpriteRenderer), typeof(Pulse), typeof(DTween), typeof(PolygonCollider2D) }) tile.AddComponent(t);
        var doors = Enumerable.Range(0, 4).Select(i => Anim("puerta" + i, "cerrada", "abierta", "abrir", "cerrar")).ToArray();
        var monkeys = Enumerable.Range(0, 4).Select(i =>
        {
            var m = Anim("mono" + i, "toca", "reposo");
            m.gameObject.AddComponent<BoxCollider2D>();
            var moono = m.gameObject.AddComponent<Moono>();
            moono.monoId = i;
            moono.effect = Go("efectoMono" + i).transform;
            return m;
        }).ToArray();
        // Both dogs share one list of eight clips.
        var dogs = Make<Perros>("perretes", p =>
        {
            p.fx = Sounds("perros", 2);
            var clips = new[] { "durmiendo", "levantarse", "moviendo_cola", "grunir", "gruniendo", "parar_grunir", "volver_a_durmiendo", "correr" };
            p.animationController_1 = Anim("perro1", clips);
            p.animationController_2 = Anim("perro2", clips);
        });
        // The leave collider is given the lectern named atril_obj, so it is built after Lectern.
        var quit = Make<monosCollider>("salirMonos", m =>
        {
            m.gameObject.AddComponent<BoxCollider2D>();
            m._atril = GameObject.Find("atril_obj").GetComponent<atril>();
        });
        ExitButton(quit.gameObject);
        return Make<controladorMonos>("Controller", c =>
        {
            c.puertas = doors;
            c.monos = monkeys;
            // Nine song times of 1 s and fourteen music clips.
            c.tiemposCanciones = Enumerable.Repeat(1f, 9).ToArray();
            c.musicas = Sounds("musica", 14);
            c.perretes = dogs.gameObject;
            c.anmPerros = dogs;
            c.ascensor = Anim("ascensor", "abajo", "arriba", "elevador_sube", "elevador_baja");
            c.ascensor.gameObject.AddComponent<DTween>();
            c.preGamecolliders = new[] { Go("preGame").transform };
            // The stick asset is instantiated by the stick use, and the test then finds
            // palo(Clone).
            c.paloLanzado = Asset("palo");
            c.tipoCasilla = tile;
            c.solutions = new[] { Melody1, Melody2, Melody3, Melody4 };
            // Each of the four melodies gets an orientation string of eight 4s, one per two-digit
            // tile. The melodies are sixteen digits, so eight tiles each.
            c.orientacionesSoluciones = Enumerable.Repeat("44444444", 4).ToArray();
            // Five main tiles at x 500, 800, 1100, 1400 and 1700, all on y -610. MonkeysStarted
            // places Alice on the same y.
            c.baldosasPrincipales = Enumerable.Range(0, 5).Select(i => new Vector3(500 + 300 * i, -610, 0)).ToArray();
            c.travelAscensor = Go("travelAscensor");
            c.travelAscensor.SetActive(false);
            c.boxColGame = Go("boxColGame").AddComponent<BoxCollider2D>();
            var bonus = c.gameObject.AddComponent<bonusManager>();
            bonus.danceCenter = GameObject.Find("danceCenter").transform;
            bonus.musicaBonus = Sound("disco", 60);
            bonus.bolaDisco = Go("bolaDisco").AddComponent<DTween>();
            bonus.luces = Go("luces").transform;
            bonus.spritesAOscurecer = new[] { Go("fondo").AddComponent<SpriteRenderer>() };
            bonus.animMonos = monkeys;
            bonus.animPuertas = doors;
            bonus.aliceLanza = Anim("aliceLanza", "baile");
            bonus.aliceAnda = Anim("aliceAnda", "anda");
            bonus.aliceAnda.gameObject.AddComponent<DTween>();
        });
    }

    /// <summary>
    /// The id is formatted without padding. For example, tapping "03" finds Casilla_3.
    /// </summary>
    static baldosa Tile(int id) => GameObject.Find("Casilla_" + id).GetComponent<baldosa>();

    // The player taps tiles (two digits each) whenever Alice can be moved.
    static void Tap(Alice alice, string tiles)
    {
        // Takes two characters per tile. For example, "030410" taps tiles 3, 4 and 10.
        for (int i = 0; i < tiles.Length; i += 2)
        {
            // Before each tap, waits up to 1200 frames for Alice to be free, and fails the test if
            // she never is.
            Assert.True(Engine.RunUntil(() => !alice.freeze, 1200));
            Tile(int.Parse(tiles.Substring(i, 2))).gameObject.SendMessage("MyOnMouseUp");
            // 0.3 s pass after each tap before the next wait.
            Engine.RunSeconds(0.3f);
        }
    }

    /// <summary>
    /// A tile counts as raised when its SpriteRenderer color is exactly white.
    /// </summary>
    static bool Raised(int id) => Tile(id).GetComponent<SpriteRenderer>().color == Color.white;

    static controladorMonos MonkeysStarted(out Alice alice)
    {
        Room();
        alice = Alice(new Vector3(400, -610, 0));
        var game = Monkeys();
        Engine.Run(2);
        // Tapping tile 0 after two frames starts the game. Every monkey test begins from this
        // point.
        Tile(0).gameObject.SendMessage("MyOnMouseUp");
        return game;
    }

    [Fact]
    public void Monkey_tiles_the_stick_frees_the_food_the_melodies_solve_and_a_wrong_one_is_undone()
    {
        var game = MonkeysStarted(out var alice);
        // Before the stick, the dog food cannot be taken and the dogs growl. After 3.5 s, the
        // first door opens and the first monkey plays.
        Assert.False(game.PillarComidaPerros());
        Assert.Equal("grunir", Clip(game.anmPerros.animationController_1));
        Engine.RunSeconds(3.5f);
        Assert.Equal("abrir", Clip(game.puertas[0]));
        Assert.Equal("toca", Clip(game.monos[0]));
        Engine.RunSeconds(3);
        // The stick is a coroutine started on Alice. After 5.5 s, the dogs should run beyond x
        // -1000 and the food should be takeable.
        alice.StartCoroutine(game.UsarPaloConPerros());
        Engine.RunSeconds(5.5f);
        Assert.Equal("correr", Clip(game.anmPerros.animationController_1));
        Assert.True(game.perretes.transform.position.x < -1000);
        Assert.NotNull(GameObject.Find("palo(Clone)"));
        Assert.True(game.PillarComidaPerros());

        // This is melody 1 with 16 in place of the final 18. Tile 16's sound plays, and 4 s later
        // the last two taps, 17 and 16, are undone, leaving 030409141312 with 12 still raised.
        Tap(alice, "0304091413121716");
        Assert.Contains(fxPlayer.sCanal, c => c.audio.clip == Tile(16).sound);
        Engine.RunSeconds(4);
        Assert.Equal("030409141312", game.combinacionBaldosas);
        Assert.False(Raised(16) || Raised(17));
        Assert.True(Raised(12));

        // Tapping 17 and 18 completes melody 1. solucionActual becomes 1, the first monkey rests
        // and the second door opens.
        Tap(alice, "1718");
        Engine.RunSeconds(2.5f);
        Assert.Equal(1, game.solucionActual);
        Assert.Equal("reposo", Clip(game.monos[0]));
        Engine.RunSeconds(2);
        Assert.Equal("abrir", Clip(game.puertas[1]));
        Tap(alice, Melody2);
        Engine.RunSeconds(2.5f);
        Tap(alice, Melody3);
        Engine.RunSeconds(2.5f);
        Assert.Equal(3, game.solucionActual);
        // This is melody 4 with 72 in place of the final 76. After 5 s, the combination is
        // expected back at 656463, so the five taps after 63 are undone.
        Tap(alice, "6564636873787772");
        Engine.RunSeconds(5);
        Assert.Equal("656463", game.combinacionBaldosas);
        // Retapping from 68 completes the melodies. 12 s later, the finish flags, the achievement,
        // the elevator travel and the dragonfly flag are expected, with every monkey playing.
        Tap(alice, "6873787776");
        Engine.RunSeconds(12);
        Assert.Equal("true", _Flags.GetFlagValue("miniGameMonosTerminado"));
        Assert.Equal("1", _Flags.GetFlagValue("miniGameMonos"));
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 52));
        Assert.Equal(1, Achievements(_Flags.ACH_BALDOSAS));
        Assert.True(game.travelAscensor.activeSelf);
        Assert.Equal("1", _Flags.GetFlagValue("libelulaMonos"));
        Assert.All(game.monos, m => Assert.Equal("toca", Clip(m)));
        Assert.False(alice.freeze);
        NoErrors();
    }

    [Fact]
    public void Monkey_tiles_bonus_path_starts_the_disco_and_a_click_ends_it()
    {
        var game = MonkeysStarted(out var alice);
        var bonus = game.GetComponent<bonusManager>();
        // This tile path starts the disco. After 15 s, the lights are at x scale 4, the disco clip
        // loops and Alice is moved to y 1000000.
        Tap(alice, "0302010611121318");
        Engine.RunSeconds(15);
        Assert.Equal(4, bonus.luces.localScale.x);
        Assert.Equal(1, Achievements(_Flags.ACH_BONUS_DISCO));
        Assert.Contains(fxPlayer.sCanal, c => c.audio.loop && c.audio.clip.name == "disco");
        Assert.Equal(1000000, alice.transform.position.y);
        Assert.All(game.monos, m => Assert.Equal("toca", Clip(m)));

        // One click ends the disco. 9 s later, the lights are at scale 0, no loop plays, the
        // monkeys rest, the dark sprite is white again and the combination is empty.
        Click();
        Engine.RunSeconds(9);
        Assert.Equal(0, bonus.luces.localScale.x);
        Assert.DoesNotContain(fxPlayer.sCanal, c => c.audio.isPlaying && c.audio.loop);
        Assert.All(game.monos, m => Assert.Equal("reposo", Clip(m)));
        Assert.Equal(Color.white, bonus.spritesAOscurecer[0].color);
        Assert.Equal("", game.combinacionBaldosas);
        Assert.False(alice.inMiniGame);
        // She is expected back at Casilla_0's x, within one decimal, and out of the minigame.
        Assert.Equal(GameObject.Find("Casilla_0").transform.position.x, alice.transform.position.x, 1);
        NoErrors();
    }

    [Fact]
    public void Monkey_tiles_refuse_a_tile_off_the_path_lower_the_last_tapped_and_leaving_starts_over()
    {
        var game = MonkeysStarted(out var alice);
        // Tile 10 is off the path, so only 0304 is kept and 10 stays lowered.
        Tap(alice, "030410");
        Assert.Equal("0304", game.combinacionBaldosas);
        Assert.False(Raised(10));
        // Tapping 03 then 04 again is expected to leave just 03, with 4 lowered and 3 still
        // raised.
        Tap(alice, "0304");
        Assert.Equal("03", game.combinacionBaldosas);
        Assert.False(Raised(4));
        Assert.True(Raised(3));
        // Clicking the first monkey plays its toca clip.
        game.monos[0].gameObject.SendMessage("MyOnMouseUp");
        Assert.Equal("toca", Clip(game.monos[0]));
        Engine.RunSeconds(1.5f);

        // Leaving through the exit button closes the first door, rests the monkey, lowers tile 3
        // and sets the Pereza flag 49 and atril_5.
        GameObject.Find("exitgamebutton").GetComponent<exitMinigameButton>().MyOnMouseUp();
        Engine.RunSeconds(2);
        Assert.Equal("cerrar", Clip(game.puertas[0]));
        Assert.Equal("reposo", Clip(game.monos[0]));
        Assert.False(Raised(3));
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 49));
        Assert.Equal("true", _Flags.GetFlagValue("atril_5"));
        // After leaving, tapping 03 records nothing, so the combination stays empty.
        Tap(alice, "03");
        Assert.Equal("", game.combinacionBaldosas);
        NoErrors();
    }
}
