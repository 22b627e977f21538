// Ending, jukebox, gallery, completion rewards, the tree scene and the characters (J57-J62).
// Each test builds the few objects its job finds by name, as the scene would hold them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EndingExtrasTests
{
    // An object with a renderer and a tween, as the fading pieces of the scenes are.
    static DTween Tween(string name) => new GameObject(name, typeof(MeshRenderer), typeof(DTween)).GetComponent<DTween>();

    /// <summary>
    /// Reads the alpha of the renderer's material colour. The tests use 0 for a piece faded out and
    /// 1 for one fully shown.
    /// </summary>
    static float Alpha(Component c) => c.GetComponent<Renderer>().material.color.a;

    /// <summary>
    /// On an active object, AddComponent has already woken the component when set runs. Character
    /// avoids this by waking only after set.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set) where T : Component
    {
        var c = g.AddComponent<T>();
        set(c);
        return c;
    }

    // A character as the scene holds it: its fields are set before it wakes.
    static T Character<T>(string name, Action<T> set) where T : Component
    {
        var g = new GameObject(name);
        // While the object is inactive, Awake and OnEnable are held back. Reactivating it wakes
        // the component with the fields the setter filled.
        g.SetActive(false);
        var c = Add(g, set);
        g.SetActive(true);
        return c;
    }

    // A frame animation on its quad, holding one-frame clips of these names, half a second each.
    static animation Anim(string name, params string[] clips)
    {
        var g = new GameObject(name, typeof(MeshRenderer), typeof(MeshFilter));
        g.GetComponent<Renderer>().material.mainTexture = new Texture2D(64, 64);
        g.GetComponent<MeshFilter>().mesh.vertices = new Vector3[4];
        g.GetComponent<MeshFilter>().mesh.uv = new Vector2[4];
        return Add<animation>(g, a =>
        {
            a.dummy = new GameObject(name + "_dummy", typeof(MeshRenderer));
            a.sheetData = "0,0,32,32,0,0";
            // Each clip name becomes one exposure entry. For example, Anim("x", "a", "b") yields
            // "a,false,500,1" and "b,false,500,1", and a clip can then be asked for by that name.
            a.sheetExposure = Array.ConvertAll(clips, c => c + ",false,500,1");
            a.autoRun = false;
        });
    }

    /// <summary>
    /// Builds a parent with one child per x, all at y 50. Route(0, 100, 200) gives three points,
    /// and the last one, x 200, is where the dragonflies are expected to stop.
    /// </summary>
    static Transform Route(params float[] xs)
    {
        var route = new GameObject("route").transform;
        // All children are created first and positioned afterwards by index, so GetChild(i) is
        // placed at xs[i].
        foreach (float x in xs) new GameObject("p").transform.parent = route;
        for (int i = 0; i < xs.Length; i++) route.GetChild(i).position = new Vector3(xs[i], 50, 0);
        return route;
    }

    // An asset outside the scene (a prefab) with one child, built by the stand-in.
    static GameObject Prefab(string component) => Resources.Build("prefab", System.Text.Json.JsonDocument.Parse(
        "{\"" + component + "\":{}, \"children\":[{\"name\":\"c0\",\"MeshRenderer\":{}}]}").RootElement, null);

    // The persistent sound player: sixteen channels, each with its own source.
    static void FxPlayer()
    {
        var fx = new GameObject("_fxPlayer").AddComponent<fxPlayer>();
        // The channels are children of the player. The character test later searches
        // fxPlayer.sCanal for the channel that is playing.
        for (int i = 0; i < 16; i++)
            new GameObject("canal" + i, typeof(AudioSource), typeof(fxPlayerCanal)).transform.parent = fx.transform;
    }

    // The loading screen kept across levels, under its background, with the tips loaded.
    static void LoadingScreen()
    {
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        var screen = Tween("loadingScreen");
        // The screen is parented under an object named Background. The tree test finds it by the
        // name loadingScreen and expects it faded to 0 after two seconds.
        screen.transform.parent = new GameObject("Background").transform;
        Add<loadingScreen>(screen.gameObject, ls =>
        {
            ls.cat = Tween("cat");
            ls.tipText = Tween("tip").gameObject.AddComponent<TextMesh>();
            ls.cameras = new Camera[0];
        });
    }

    /// <summary>
    /// The down and up messages are sent in that order, as a button receives a click. This bypasses
    /// Input entirely.
    /// </summary>
    static void Click(Component c)
    {
        c.SendMessage("MyOnMouseDown");
        c.SendMessage("MyOnMouseUp");
    }

    /// <summary>
    /// The button is held for one step and released for another, so code that polls the mouse sees
    /// a press and then a release.
    /// </summary>
    static void Tap()
    {
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    // ---- J57 ending ----

    // The final scene: the shared timer "manager" and the pieces that read it.
    static void FinalScene()
    {
        // The caption starts inactive. By timer 50, which falls between the text piece's timeStart
        // 10 and timeEnd 100, the ending test expects it fully opaque.
        var caption = new GameObject("caption", typeof(TextMesh));
        caption.SetActive(false);
        var manager = Host.Add<final_manager>("manager");
        manager.componentes = new[] { caption.transform };
        // The single mix clip has length 300. The ending test sizes its limit of 300 * 60 steps
        // for the return to dormitorio on this length.
        manager.mix = new[] { new AudioClip { name = "final", length = 300 } };
        Add<final_texto>(new GameObject("textos"), t => { t.timeStart = 10; t.timeEnd = 100; t.textos = new[] { caption.transform }; });
        Add<final_fondo>(new GameObject("fondo"), f => { f.vel = 20; f.startTime = 5; });
        Host.Add<final_flash>("flash");
        // One viruta prefab is shared by the giant and the wheels. Its img array points at the
        // prefab's own child c0.
        var viruta = Prefab("viruta");
        viruta.GetComponent<viruta>().img = new[] { viruta.transform.GetChild(0).gameObject };
        Add<final_giganteEleva>(new GameObject("gigante"), g =>
        {
            // The giant starts at 10, rises at 20 and ends at 60. The test expects its x still 0
            // at timer 25 and -10000 at timer 70.
            g.timeStart = 10; g.timeEnd = 60; g.timeEleva = 20;
            g.manos = new GameObject("manos").transform;
            g.cabezaBajar = Anim("bajar", "b0", "b1").gameObject;
            g.cabezaSubir = Anim("subir", "s0", "s1", "s2").gameObject;
            g.cabeza = new GameObject("cabeza").transform;
            g.viruta = viruta;
        });
        // The dragonflies run from 5 to 40 along the route from x 0 to 200. At timer 50 they are
        // expected at x 200 with scale zero.
        var libelulas = Add<final_libelulas>(new GameObject("libelulas", typeof(SplineFollower)), l => { l.timeStart = 5; l.timeEnd = 40; });
        libelulas.GetComponent<SplineFollower>().route = Route(0, 100, 200).gameObject;
        // A particle system child under the dragonflies, as the scene holds one there.
        new GameObject("particles", typeof(ParticleSystem)).transform.parent = libelulas.transform;
        // The place sign shows from 30 to 60, moving 10 along x with fade on. Starting from x 500,
        // it is expected at 700 at timer 50, that is 500 + 10 * (50 - 30), and fully opaque.
        var lugar = Add<final_localizacion>(new GameObject("lugar", typeof(MeshRenderer)), l =>
        {
            l.timeStart = 30; l.timeEnd = 60; l.move = new Vector2(10, 0); l.fade = true;
        });
        lugar.transform.position = new Vector3(500, 0, 0);
        // The clapping hands run from 40 to 80. At timer 50 their alice animation is expected to
        // play the clip "final".
        Add<final_manos>(new GameObject("gigante_palmas4", typeof(Pulse)), m =>
        {
            m.timeStart = 40; m.timeEnd = 80; m.velY = 10;
            m.dedos = new[] { new GameObject("dedo").transform };
            // Each per-finger array has one element, one for each entry in dedos.
            m.ang = new float[1]; m.rad = new float[1]; m.vel = new float[1]; m.timer = new float[1]; m.pause = new bool[1];
            m.alice = Anim("aliceFinal", "final");
        });
        Add<final_nubes>(new GameObject("nubes"), n => { n.size = 2; n.vel = 5; n.nubes = new[] { new GameObject("nube").transform }; });
        // The wheels end at 60, so at timer 70 they are expected at x -10000. radio gives one
        // radius for each of the four rings.
        Add<final_ruedas>(new GameObject("ruedas"), r =>
        {
            r.timeEnd = 60;
            r.aro = new Texture2D(64, 64); r.aro1 = new Texture2D(64, 64); r.aro2 = new Texture2D(64, 64);
            r.aro3 = new Texture2D(64, 64); r.aro4 = new Texture2D(64, 64);
            // Only aro is filled white. aro1 is never painted in the setup.
            r.aro.SetPixels(Array.ConvertAll(new Color[64 * 64], c => Color.white));
            r.luz1 = r.luz2 = r.luz3 = r.luz4 = Anim("luz", "luz").gameObject;
            r.fondo = new GameObject("fondoRuedas"); r.rocas = new GameObject("rocas"); r.viruta = viruta;
            r.radio = new float[] { 10, 20, 30, 40 };
        });
    }

    /// <summary>
    /// Finds an object by name, so each piece in the final scene needs a distinct name.
    /// </summary>
    static Transform At(string name) => GameObject.Find(name).transform;

    [Fact]
    public void Ending_plays_its_pieces_on_the_timer_sets_the_end_flags_and_returns_to_the_bedroom()
    {
        // Fresh returns the data folder, which is read at the end for the saved config and flags
        // files.
        string data = Host.Fresh();
        Host.Add<statsManager>("StatsManager");
        var music = Host.Add<musicPlayer>("_musicPlayer");
        // loaderFinal sits on a tweened object so its fade can be read through Alpha.
        var loader = Tween("loaderFinal").gameObject.AddComponent<loaderFinal>();
        // randomId 4242 and location ruedas are set in one comma-separated call.
        _Flags.SetFlagValue("randomId,location", "4242,ruedas");
        // One step wakes the stats manager and music player before the loader's coroutine starts.
        Engine.Step();
        // The final scene is built only when the level final loads, so its pieces appear right
        // after the loader asks for that level.
        Engine.LevelLoaded += level => { if (level == "final") FinalScene(); };

        loader.StartCoroutine(loader.Show());
        // The loader must make exactly one request within 300 steps, and that request must be
        // final.
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 1, 300));
        Assert.Equal("final", Engine.LevelsRequested[0]);
        var manager = GameObject.Find("manager").GetComponent<final_manager>();
        // The checkpoints at timer 25, 50 and 70 fall before, inside and after most pieces'
        // windows.
        Engine.RunUntil(() => manager.timer >= 25);
        // At 25 the flash has moved below zero. The giant, which rises only from 20, has not moved
        // sideways yet.
        Assert.True(At("flash").position.y < 0);
        // Because aro1 was never painted in the setup, its opaque pixel at (5, 30) must come from
        // the wheels piece.
        Assert.Equal(1f, At("ruedas").GetComponent<final_ruedas>().aro1.GetPixel(5, 30).a);
        Assert.Equal(0, At("gigante").position.x);
        Engine.RunUntil(() => manager.timer >= 50);
        Assert.Equal(1f, GameObject.Find("caption").GetComponent<TextMesh>().color.a, 2);
        // The background, starting at 5 with vel 20, is expected near -900 at 50. That is 20 * (50
        // - 5), with a margin of 10 either way.
        Assert.InRange(At("fondo").position.y, -910, -890);
        Assert.Equal(new Vector3(0, 0, 0), At("libelulas").localScale);
        Assert.Equal(200, At("libelulas").position.x);
        Assert.Equal(700, At("lugar").position.x, 0);
        Assert.True(Alpha(At("lugar")) >= 1);
        Assert.Equal("final", At("gigante_palmas4").GetComponent<final_manos>().alice.GetAniName());
        Assert.True(At("manos").position.y > 1000);
        Assert.InRange(At("nube").position.y, -2000, 2000);
        // By timer 50 the loader has faded out completely.
        Assert.Equal(0f, Alpha(loader));
        Engine.RunUntil(() => manager.timer >= 70);
        // At 70 the giant and the wheels, which end at 60, are at x -10000, and the place sign is
        // below -9000. The hands, ending at 80, still sit at x 0.
        Assert.Equal(-10000, At("gigante").position.x);
        Assert.True(At("lugar").position.x < -9000);
        Assert.Equal(-10000, At("ruedas").position.x);
        Assert.Equal(0, At("gigante_palmas4").position.x);

        // The return to dormitorio is the second request and may take up to 300 * 60 steps. After
        // it, the end flags and the two files on disk must record the ending.
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 2, 300 * 60));
        Assert.Equal("dormitorio", Engine.LevelsRequested[1]);
        Assert.Equal("true", _Flags.GetFlagValue("gameEnded"));
        Assert.Equal("1", _Flags.GetConfigStatus("timesFinished"));
        // timesFinished is already written to aliceConfig.bin and randomId to flags3.dat by the
        // time dormitorio is requested.
        Assert.Contains("timesFinished=1", File.ReadAllText(Path.Combine(data, "aliceConfig.bin")));
        Assert.Contains("randomId=4242", File.ReadAllText(Path.Combine(data, "flags3.dat")));
        Assert.Equal("puerta", _Flags.GetFlagValue("entry"));
        Assert.Equal("dormitorio", _Flags.GetFlagValue("location"));
        Assert.Equal(0, PlayerPrefs.GetInt("DormitorioOrigen", -1));
        Assert.Equal(0.125f, music.volumeMax);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Ending_counts_a_playthrough_once_and_at_most_three_times()
    {
        Host.Fresh();
        Host.Add<statsManager>("StatsManager");
        Tween("loaderFinal").gameObject.AddComponent<loaderFinal>();
        // Each pair is a randomId and the count expected after a new manager wakes. Repeating 7
        // leaves 1, ids 8 and 9 raise the count to 3, and 10 leaves it at 3.
        foreach (var (id, times) in new[] { ("7", "1"), ("7", "1"), ("8", "2"), ("9", "3"), ("10", "3") })
        {
            _Flags.SetFlagValue("randomId", id);
            // A new manager each round, with empty componentes and mix, so it wakes with nothing
            // to drive.
            var manager = Host.Add<final_manager>("manager");
            manager.componentes = new Transform[0];
            manager.mix = new AudioClip[0];
            Engine.Step();
            Assert.Equal(times, _Flags.GetConfigStatus("timesFinished"));
            // Destroying the manager leaves at most one object named manager alive when the next
            // one is added.
            UnityEngine.Object.Destroy(manager.gameObject);
        }
        // firstSaveId keeps the first id that was counted, 7, and no later one replaces it.
        Assert.Equal("7", _Flags.GetConfigStatus("firstSaveId"));
        // With no music player in the scene the timer still takes the game to the bedroom.
        var last = Host.Add<final_manager>("manager");
        last.componentes = new Transform[0];
        last.mix = new AudioClip[0];
        // A timer of 292 puts the manager close to its end, so a single step is enough for it to
        // request dormitorio.
        last.timer = 292;
        Engine.Step();
        // The list holds only dormitorio, so none of the five earlier managers made a request.
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }

    // ---- J58 jukebox ----

    // The jukebox scene: "Controller" with its list of song rows, each a tweened label.
    static musicJukebox Jukebox(int songs)
    {
        FxPlayer();
        LoadingScreen();
        return Add<musicJukebox>(new GameObject("Controller", typeof(AudioSource)), juke =>
        {
            juke.songTimerText = new GameObject("timer", typeof(TextMesh)).GetComponent<TextMesh>();
            juke.clips = new songJukebox[songs];
            // Row i gets a label named text i and a clip tema i of length 30. The row index is the
            // song id passed to UnlockSong.
            for (int i = 0; i < songs; i++)
                juke.clips[i] = Add<songJukebox>(new GameObject("song" + i, typeof(MeshRenderer), typeof(DTween), typeof(BoxCollider2D)), row =>
                {
                    row.songText = Tween("text" + i);
                    row.songText.gameObject.AddComponent<TextMesh>();
                    row.song = new AudioClip { name = "tema" + i, length = 30 };
                });
        });
    }

    static buttonJukebox JukeButton(JukeButton behaviour) => Add<buttonJukebox>(new GameObject("btn", typeof(BoxCollider2D)), b => b.behaviour = behaviour);

    [Fact]
    public void Jukebox_lists_the_unlocked_songs_and_plays_steps_round_the_ends_stops_and_goes_back()
    {
        Host.Fresh();
        // Songs 0, 2 and 19 are unlocked out of 20, so stepping wraps around: prev from 0 goes to
        // 19, and next from 19 goes back to 0.
        foreach (int id in new[] { 0, 2, 19 }) _Flags.UnlockSong(id);
        var juke = Jukebox(20);
        var play = JukeButton(global::JukeButton.play);
        var next = JukeButton(global::JukeButton.nextSong);
        var prev = JukeButton(global::JukeButton.prevSong);
        var stop = JukeButton(global::JukeButton.stop);
        var back = JukeButton(global::JukeButton.back);
        // One step lets the jukebox build its list from the unlocked songs.
        Engine.Step();
        Assert.Equal("tema2", juke.clips[2].songText.GetComponent<TextMesh>().text);
        // A locked row shows a dotted placeholder and loses its collider, so it cannot be clicked.
        Assert.Equal("...................................", juke.clips[1].songText.GetComponent<TextMesh>().text);
        Assert.Null(juke.clips[1].GetComponent<Collider2D>());

        // Play with nothing chosen starts the first unlocked song, tema0.
        Click(play);
        Engine.Step();
        Assert.Equal("tema0", juke.audio.clip.name);
        Assert.True(juke.audio.isPlaying);
        // Prev from song 0 wraps to 19. Twenty seconds give the list time to scroll: row 19 is
        // then shown and yellow, and row 12 is scrolled out at alpha 0.
        Click(prev);
        Engine.RunSeconds(20);
        Assert.Equal("tema19", juke.audio.clip.name);
        Assert.Equal(Color.yellow, juke.clips[19].songText.GetComponent<TextMesh>().color);
        Assert.Equal(0f, Alpha(juke.clips[12].songText));
        Assert.Equal(1f, Alpha(juke.clips[19].songText));
        // Next steps from 19 to 0 and then to 2, skipping the locked rows between them.
        Click(next);
        Engine.RunSeconds(1.5f);
        Assert.Equal("tema0", juke.audio.clip.name);
        Click(next);
        Engine.RunSeconds(1.5f);
        Assert.Equal("tema2", juke.audio.clip.name);
        // After stop the timer shows the clip's full length, so 30 appears as 00:30.
        Click(stop);
        Engine.Step();
        Assert.False(juke.audio.isPlaying);
        Assert.Equal("00:30", juke.songTimerText.text);
        // Back requests dormitorio within two seconds.
        Click(back);
        Engine.RunSeconds(2);
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Jukebox_play_with_no_song_chosen_takes_the_first_unlocked_and_shows_whole_seconds()
    {
        Host.Fresh();
        // Songs 3, 6 and 11 are unlocked, so play with no choice takes song 3.
        foreach (int id in new[] { 3, 6, 11 }) _Flags.UnlockSong(id);
        var juke = Jukebox(12);
        // A length of 119.7 is expected to show as 01:59, so the seconds are cut down, not rounded
        // up to 02:00.
        juke.clips[3].song.length = 119.7f;
        var play = JukeButton(global::JukeButton.play);
        Engine.Step();
        Click(play);
        Engine.Step();
        Assert.Equal("tema3", juke.audio.clip.name);
        Assert.Equal("01:59", juke.songTimerText.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Jukebox_moves_on_when_a_song_ends_restarts_it_late_and_scrolls_within_the_list()
    {
        Host.Fresh();
        foreach (int id in new[] { 0, 3 }) _Flags.UnlockSong(id);
        var juke = Jukebox(8);
        // Song 0 lasts 2, so after 2.5 seconds it has ended and the next unlocked song, 3, is
        // playing.
        juke.clips[0].song.length = 2;
        var star = Add<estrellaJukebox>(new GameObject("estrella", typeof(DTween)), s => { });
        var play = JukeButton(global::JukeButton.play);
        var prev = JukeButton(global::JukeButton.prevSong);
        var up = JukeButton(global::JukeButton.upList);
        var down = JukeButton(global::JukeButton.downList);
        Engine.Step();
        Click(play);
        Engine.RunSeconds(2.5f);
        Assert.Equal("tema3", juke.audio.clip.name);
        // tema3 began near second 2, so by 8.5 it has played about 6.5 of its 30, leaving 23.5,
        // which shows as 00:23.
        Engine.RunSeconds(6);
        Assert.Equal("00:23", juke.songTimerText.text);
        // Prev late in a song restarts that song instead of going back to song 0: the clip stays
        // tema3 and the timer returns to 00:30.
        Click(prev);
        Engine.Step();
        Assert.Equal("tema3", juke.audio.clip.name);
        Assert.Equal("00:30", juke.songTimerText.text);

        // With eight rows, the first up hides row 0 and shows row 7, and a second up shows row 1.
        // Down brings row 0 back and hides row 7 again.
        Click(up);
        Engine.RunSeconds(1.3f);
        Assert.Equal(0f, Alpha(juke.clips[0].songText));
        Assert.Equal(1f, Alpha(juke.clips[7].songText));
        Click(up);
        Engine.RunSeconds(1.3f);
        Assert.Equal(1f, Alpha(juke.clips[1].songText));
        Click(down);
        Engine.RunSeconds(1.3f);
        Assert.Equal(1f, Alpha(juke.clips[0].songText));
        Assert.Equal(0f, Alpha(juke.clips[7].songText));

        // Within 600 steps the star grows past scale 2, and half a second later it is back at
        // scale one.
        Assert.True(Engine.RunUntil(() => star.transform.localScale.x > 2, 10 * 60));
        Engine.RunSeconds(0.5f);
        Assert.Equal(Vector3.one, star.transform.localScale);
        Assert.Empty(Engine.Errors);
    }

    // ---- J59 gallery ----

    // "Controller" with five panels in a row, each holding its picture.
    static readonly float[] panelX = { -800, -400, 0, 400, 800 };
    static slideshowController Gallery()
    {
        LoadingScreen();
        return Add<slideshowController>(new GameObject("Controller"), gallery =>
        {
            // A maxImages of 9 means the pictures run img_0 to img_9, ten in all. That is why the
            // gallery test wraps with % 10.
            gallery.maxImages = 9;
            gallery.backgrounds = new GameObject[5];
            gallery.images = new SpriteRenderer[5];
            for (int i = 0; i < 5; i++)
            {
                var panel = gallery.backgrounds[i] = Tween("panel" + i).gameObject;
                panel.transform.position = new Vector3(panelX[i], 0, 0);
                // The middle panel at x 0 is full size and the side panels are 0.6. Shown checks
                // the same scales after every move.
                panel.transform.localScale = Vector3.one * (i == 2 ? 1f : 0.6f);
                gallery.images[i] = new GameObject("img", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
                gallery.images[i].transform.parent = panel.transform;
            }
        });
    }

    // The picture on the panel at x, once the panels are checked to stand one at each place.
    static string Shown(slideshowController gallery, float x = 0)
    {
        var xs = Array.ConvertAll(gallery.backgrounds, b => b.transform.position.x);
        // Sorting the x positions and comparing them to panelX proves the five panels still fill
        // the five places, whatever order the array now holds them in.
        Array.Sort(xs);
        Assert.Equal(panelX, xs);
        // Exact float equality relies on the panels landing back exactly on the panelX values.
        int i = Array.FindIndex(gallery.backgrounds, b => b.transform.position.x == x);
        // The panel at the centre must be back at scale 1, and any other panel at 0.6, to three
        // decimals.
        Assert.Equal(x == 0 ? 1f : 0.6f, gallery.backgrounds[i].transform.localScale.x, 3);
        return gallery.images[i].sprite.name;
    }

    [Fact]
    public void Gallery_steps_both_ways_round_the_pictures_and_goes_back()
    {
        Host.Fresh();
        var gallery = Gallery();
        var next = Add<slideshowButton>(new GameObject("next", typeof(BoxCollider2D)), b => b.behaviour = SlideBehaviour.next);
        var prev = Add<slideshowButton>(new GameObject("prev", typeof(BoxCollider2D)), b => b.behaviour = SlideBehaviour.prev);
        var back = Add<slideshowButton>(new GameObject("back", typeof(BoxCollider2D)), b => b.behaviour = SlideBehaviour.back);
        Engine.Step();
        Assert.Equal("img_0", Shown(gallery));
        // Prev moves forward through the pictures. After i presses the centre shows img_i and the
        // panel at 800 shows img_(i + 2), for example img_5 after three presses.
        for (int i = 1; i <= 3; i++)
        {
            Click(prev);
            Engine.RunSeconds(0.5f);
            Assert.Equal("img_" + i, Shown(gallery));
            Assert.Equal("img_" + (i + 2), Shown(gallery, 800));
        }
        // Next then steps back from picture 3 down to -5. The expression (i + 10) % 10 maps -1 to
        // img_9 and -5 to img_5. The panel at -800 shows two pictures back, so img_0 when the
        // centre shows img_2.
        for (int i = 2; i >= -5; i--)
        {
            Click(next);
            Engine.RunSeconds(0.5f);
            Assert.Equal("img_" + (i + 10) % 10, Shown(gallery));
            Assert.Equal("img_" + (i + 8) % 10, Shown(gallery, -800));
        }
        // Back requests dormitorio within two seconds, as in the jukebox.
        Click(back);
        Engine.RunSeconds(2);
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }

    // ---- J60 completion rewards ----

    // The bedroom's "Controller" with the coat rack, its pendants and the two pictures.
    static SecretController Rewards(int timesFinished)
    {
        Host.Fresh();
        // The count is stored as a string config value before the controller wakes.
        _Flags.SetConfigStatus("timesFinished", "" + timesFinished);
        // SteamManager keeps the unlocked achievement ids, which Achievements reads back.
        Host.Add<SteamManager>("SteamManager");
        var secret = Add<SecretController>(new GameObject("Controller"), s =>
        {
            s.perchero = new GameObject("perchero");
            s.colg_1 = new GameObject("colg_1");
            s.colg_2 = new GameObject("colg_2");
            s.cuadro = new GameObject("cuadro");
            s.backCollider = new GameObject("backCollider", typeof(BoxCollider2D));
            s.img_1 = Tween("img_1");
            s.img_2 = Tween("img_2");
        });
        // Half a second gives the controller time to apply the rewards before the tests look.
        Engine.RunSeconds(0.5f);
        return secret;
    }

    static int[] Achievements() => GameObject.Find("SteamManager").GetComponent<SteamManager>().unlocked.ToArray();

    [Fact]
    public void Rewards_follow_the_times_finished_and_the_pictures_are_shown_and_dismissed()
    {
        // After two endings: only ACH_FINAL2 is unlocked, the rack and both pendants show, the
        // back collider is off and both pictures are hidden.
        var secret = Rewards(2);
        Assert.Equal(new[] { _Flags.ACH_FINAL2 }, Achievements());
        Assert.True(secret.perchero.activeSelf && secret.colg_1.activeSelf && secret.colg_2.activeSelf);
        Assert.False(secret.backCollider.activeSelf);
        Assert.Equal(0f, Alpha(secret.img_1) + Alpha(secret.img_2));

        // ShowImages shows img_2 first and turns the back collider on. Each tap fades out the
        // shown picture and brings in the next, and after img_1 the collider goes off again.
        secret.StartCoroutine(secret.ShowImages());
        Engine.RunSeconds(1.5f);
        Assert.True(secret.backCollider.activeSelf);
        Assert.Equal(1f, Alpha(secret.img_2));
        Tap();
        Engine.RunSeconds(1.5f);
        Assert.Equal(0f, Alpha(secret.img_2));
        Assert.Equal(1f, Alpha(secret.img_1));
        Tap();
        Engine.RunSeconds(1.5f);
        Assert.Equal(0f, Alpha(secret.img_1));
        Assert.False(secret.backCollider.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Rewards_with_the_pad_on_go_on_with_its_Fire1()
    {
        var secret = Rewards(2);
        // The pad controller is present but disabled, with its own pointer, and an object carries
        // the cursorPointer tag.
        Add<GamePadController>(new GameObject("camera"), p => { p.enabled = false; p.puntero = new GameObject("puntero").transform; });
        new GameObject("cursorPointer").tag = "cursorPointer";
        _Flags.SetPadMode(true);
        secret.StartCoroutine(secret.ShowImages());
        Engine.RunSeconds(1.5f);
        // With pad mode on, the mouse tap does not advance the pictures, so img_2 is still shown
        // afterwards.
        Tap();
        Engine.RunSeconds(1.5f);
        Assert.Equal(1f, Alpha(secret.img_2));
        // Two presses of Fire1, each held for one step, dismiss img_2 and then img_1.
        for (int i = 0; i < 2; i++)
        {
            Input.SetButton("Fire1", true);
            Engine.Step();
            Input.SetButton("Fire1", false);
            Engine.RunSeconds(1.5f);
        }
        Assert.Equal(0f, Alpha(secret.img_1) + Alpha(secret.img_2));
        Assert.False(secret.backCollider.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Rewards_before_any_ending_after_one_and_after_three()
    {
        // With no endings, nothing is unlocked and the rack and pendants stay hidden.
        var secret = Rewards(0);
        Assert.Empty(Achievements());
        Assert.False(secret.perchero.activeSelf || secret.colg_1.activeSelf || secret.colg_2.activeSelf);

        // After one ending: ACH_FINAL1, the rack and the first pendant only. ShowImages then shows
        // img_1 alone, and a single tap closes it.
        secret = Rewards(1);
        Assert.Equal(new[] { _Flags.ACH_FINAL1 }, Achievements());
        Assert.True(secret.perchero.activeSelf && secret.colg_1.activeSelf);
        Assert.False(secret.colg_2.activeSelf);
        secret.StartCoroutine(secret.ShowImages());
        Engine.RunSeconds(1.5f);
        Assert.Equal(1f, Alpha(secret.img_1));
        Assert.Equal(0f, Alpha(secret.img_2));
        Tap();
        Engine.RunSeconds(1.5f);
        Assert.False(secret.backCollider.activeSelf);

        // Three endings unlock no achievement here, yet the second pendant shows.
        secret = Rewards(3);
        Assert.Empty(Achievements());
        Assert.True(secret.colg_2.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // ---- J61 the tree scene ----

    // The camera that fades in, Pereza in her shell, and "Controller" with the save buttons and
    // the stick that flies in when she will not wake.
    static ArbolController TreeScene()
    {
        FxPlayer();
        LoadingScreen();
        new GameObject("alice").tag = "Alice";
        new GameObject("camera", typeof(DTween)).AddComponent<camera>();
        // Pereza is built through Character, so her clips and sounds are set before she wakes.
        Character<Pereza>("psi_pereza", p =>
        {
            p.animationController = Anim("pereza", "dormir", "despertarse(meterseencaparazon)", "salirdelcaparazon", "bostezar");
            p.fx = new[] { new AudioClip { name = "despertar" }, new AudioClip { name = "bostezo" } };
        });
        return Add<ArbolController>(new GameObject("Controller"), tree =>
        {
            tree.optBox = new GameObject("optBox").transform;
            tree.invBox = new GameObject("invBox").transform;
            tree.btnSavegame = new GameObject("btnSavegame");
            tree.btnSavegame_B = new GameObject("btnSavegame_B");
            tree.palitoDestino = new GameObject("palitoDestino").transform;
            // The stick's destination is (300, -200). After ShowPalito has run, the stick is
            // expected exactly there.
            tree.palitoDestino.position = new Vector3(300, -200, 0);
            tree.palito = Tween("palito");
            // The stick's collider starts disabled and is expected enabled once the stick arrives.
            tree.palito.gameObject.AddComponent<BoxCollider2D>().enabled = false;
            tree.flecha = Tween("flecha").gameObject;
            tree.tutoPereza = Tween("tutoPereza").gameObject.AddComponent<TutoText>();
            // hidePos is -500. Two seconds into ShowPalito the tuto text is expected at local x 0.
            tree.tutoPereza.hidePos = -500;
        });
    }

    static Pereza Pereza() => GameObject.Find("psi_pereza").GetComponent<Pereza>();

    [Fact]
    public void Tree_scene_continues_the_game_and_the_stick_flies_in_and_wakes_Pereza()
    {
        Host.Fresh();
        var tree = TreeScene();
        Engine.Step();
        // With no newGame flag, the scene marks gameToContinue and shows btnSavegame instead of
        // btnSavegame_B.
        Assert.Equal("true", _Flags.GetConfigStatus("gameToContinue"));
        Assert.False(tree.btnSavegame_B.activeSelf);
        Assert.True(tree.btnSavegame.activeSelf);
        Assert.Equal("dormir", Pereza().animationController.GetAniName());
        // Two seconds are enough for the kept loading screen to fade out.
        Engine.RunSeconds(2);
        Assert.Equal(0f, Alpha(GameObject.Find("loadingScreen").transform));

        // Two seconds in, the tuto text is at x 0. After eighteen seconds in all, the stick has
        // reached palitoDestino, its collider is on and the arrow has faded out.
        tree.StartCoroutine(tree.ShowPalito());
        Engine.RunSeconds(2);
        Assert.Equal(0f, tree.tutoPereza.transform.localPosition.x);
        Engine.RunSeconds(16);
        Assert.Equal(tree.palitoDestino.position, tree.palito.transform.position);
        Assert.True(tree.palito.GetComponent<Collider2D>().enabled);
        Assert.Equal(0f, Alpha(tree.flecha.transform));

        // Waking plays the shell clip on the next step. After 1.5 seconds the yawn plays and the
        // state is despierto.
        Pereza().CambiarEstado(perezaFSB.despertar);
        Engine.Step();
        Assert.Equal("despertarse(meterseencaparazon)", Pereza().animationController.GetAniName());
        Engine.RunSeconds(1.5f);
        Assert.Equal("bostezar", Pereza().animationController.GetAniName());
        Assert.Equal(perezaFSB.despierto, Pereza().estado);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Tree_scene_of_a_new_game_hides_saving_and_Pereza_woken_before_wakes_again_and_yawns()
    {
        Host.Fresh();
        // newGame true swaps the buttons, hiding btnSavegame and showing btnSavegame_B, and queues
        // DelayedStart.
        _Flags.SetFlagValue("newGame", "true");
        var tree = TreeScene();
        Engine.Step();
        Assert.False(tree.btnSavegame.activeSelf);
        Assert.True(tree.btnSavegame_B.activeSelf);
        Assert.True(tree.IsInvoking("DelayedStart"));

        // A second fresh host inside the same test. This time the scene starts with
        // perezaDespierta set.
        Host.Fresh();
        _Flags.SetFlagValue("perezaDespierta", "true");
        TreeScene();
        // No step has run since TreeScene, so Pereza has already chosen the shell clip while
        // waking in Character.
        Assert.Equal("despertarse(meterseencaparazon)", Pereza().animationController.GetAniName());
        // Twenty seconds later she is despierto with Bostezar queued.
        Engine.RunSeconds(20);
        Assert.Equal(perezaFSB.despierto, Pereza().estado);
        Assert.True(Pereza().IsInvoking("Bostezar"));
        Assert.Empty(Engine.Errors);
    }

    // ---- J62 characters and scenery ----

    static string Clip(animation a) => a.GetAniName();

    [Fact]
    public void Characters_take_the_states_their_callers_ask_for()
    {
        Host.Fresh();
        // A fixed seed makes the characters' random choices repeat from run to run.
        UnityEngine.Random.InitState(62);
        FxPlayer();
        // Envidia reacts to where this object stands: at (0, -200) the up animation shows, and at
        // the origin for eight seconds main reaches front2.
        var alice = new GameObject("Alice").transform;
        var atenea = Character<Atenea>("psi_atenea", a =>
        {
            a.animationControllerCabeza = Anim("cabeza", "negar_dch", "frente");
            a.animationControllerCuerpo = Anim("cuerpo", "cuerpo", "protege_reloj", "protegiendo_reloj", "desprotege_reloj");
        });
        var barranco = Character<NinoBarranco>("psi_ninoBarranco", n => n.animationController =
            Anim("barranco", "quieto_triste", "mirar_a_alice", "quieto_mirando_a_alice", "volver_de_mirar_a_alice_a_triste"));
        var playa = Character<NinoPlaya>("psi_ninyo_playa", n => n.animationController =
            Anim("playa", "quietomirandoalmar", "miraraalice", "quietomirandoaalice", "volverdemiraraalice"));
        var mentira = Character<Mentira>("mentira", m =>
        {
            m.animationController = Anim("anmMentira", "dormida", "dormida_colocan_mascara", "despertar", "posicion_normal");
            m.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "mascara", length = 10 };
        });
        var perros = Character<Perros>("perros", p =>
        {
            p.animationController_1 = Anim("perro1", "levantarse", "moviendo_cola", "correr");
            p.animationController_2 = Anim("perro2", "levantarse", "moviendo_cola", "correr");
            p.fx = new[] { new AudioClip(), new AudioClip() };
        });
        var aracne = Character<Aracne>("aracne", a =>
        {
            a.gameObject.AddComponent<DTween>();
            a.animationController = Anim("anmAracne", "quieta", "caminar_frente", "come_abeja", "masticar", "caminar_atras", "volver_quieta");
            a.tela = Anim("tela", "reposo", "llega_una_mosca", "mientras_camina_aracne");
            a.destino = new Vector3(0, -300, 0);
        });
        var envidia = Character<Envidia>("envidia", e =>
        {
            e.mainAnimation = Anim("main", "front0", "front1", "front2");
            e.upAnimation = Anim("up", "up0", "up1");
            e.downAnimation = Anim("down", "down0", "down1");
            e.dummy = new GameObject("dummy").transform;
            e.sightDistY = new Vector2(300, 600);
            e.sightMarginsX = new Vector2(-100, 100);
        });
        // The monkey controller is present but disabled.
        Add<controladorMonos>(new GameObject("Controller"), c => c.enabled = false);
        var effect = Add<efectoObjetos>(new GameObject("effect", typeof(AudioSource)), e => { e.tweeners = new[] { Tween("destello") }; e.yieldTimes = new float[] { 0 }; });
        var mono = Add<Moono>(new GameObject("mono", typeof(BoxCollider2D)), m => m.effect = effect.transform);
        // After one step the monkey's collider is off and the effect has been pushed to z -2000.
        Engine.Step();
        Assert.False(mono.GetComponent<Collider2D>().enabled);
        Assert.Equal(-2000, effect.transform.position.z);

        // Every character is sent to a new state at once. For the children, the dogs and Mentira,
        // CambiarEstado is a coroutine, while for Atenea it is a plain call.
        atenea.CambiarEstado(ateneaFSB.cubrirReloj);
        barranco.StartCoroutine(barranco.CambiarEstado(ninoBarrancoFSB.mirarAlice));
        playa.StartCoroutine(playa.CambiarEstado(ninoPlayaFSB.mirarAlice));
        mentira.StartCoroutine(mentira.CambiarEstado(mentiraFSB.despertar));
        perros.StartCoroutine(perros.CambiarEstado(perrosFSB.levantarse));
        // Aracne heads for destino (0, -300). Two seconds later she is expected strictly between 0
        // and -300, at -299 to -1.
        aracne.ComerAvispas(4, 3, 3);
        mono.Activar();
        // Hovering the activated monkey turns its collider on. The effect's tweener then reaches
        // full scale and alpha.
        mono.SendMessage("MyOnMouseEnter");
        Engine.RunSeconds(2);
        Assert.Equal("protegiendo_reloj", Clip(atenea.animationControllerCuerpo));
        Assert.Equal("negar_dch", Clip(atenea.animationControllerCabeza));
        Assert.Equal("quieto_mirando_a_alice", Clip(barranco.animationController));
        Assert.Equal("quietomirandoaalice", Clip(playa.animationController));
        Assert.Equal("posicion_normal", Clip(mentira.animationController));
        // Mentira's mascara clip is expected on one of the fxPlayer channels, not on her own
        // source.
        Assert.Equal("mascara", Array.Find(fxPlayer.sCanal, c => c.audio.isPlaying).audio.clip.name);
        Assert.Equal("moviendo_cola", Clip(perros.animationController_2));
        Assert.InRange(aracne.transform.position.y, -299, -1);
        // Envidia faces front: main at scale 1 and up hidden at scale 0.
        Assert.Equal(("front0", 1f, 0f), (Clip(envidia.mainAnimation), envidia.mainAnimation.transform.localScale.x, envidia.upAnimation.transform.localScale.x));
        Assert.True(mono.GetComponent<Collider2D>().enabled);
        Assert.Equal((Vector3.one, 1f), (effect.tweeners[0].transform.localScale, Alpha(effect.tweeners[0])));

        // Reversing the states: after 1.5 seconds both children are back at rest with their idle
        // invokes queued, Atenea's body is back on cuerpo, the dogs have run to between -1012 and
        // -1000, and Envidia looks up.
        barranco.StartCoroutine(barranco.CambiarEstado(ninoBarrancoFSB.volverMirarAlice));
        playa.StartCoroutine(playa.CambiarEstado(ninoPlayaFSB.volver));
        perros.StartCoroutine(perros.CambiarEstado(perrosFSB.salirCorriendo));
        alice.position = new Vector3(0, -200, 0);
        Engine.RunSeconds(1.5f);
        Assert.Equal("cuerpo", Clip(atenea.animationControllerCuerpo));
        Assert.Equal("quieto_triste", Clip(barranco.animationController));
        Assert.True(barranco.IsInvoking("MirarTelescopio"));
        Assert.Equal("quietomirandoalmar", Clip(playa.animationController));
        Assert.True(playa.IsInvoking("Pestanyear"));
        Assert.InRange(perros.transform.position.x, -1012, -1000);
        Assert.Equal(("up0", 0f, 1f), (Clip(envidia.upAnimation), envidia.mainAnimation.transform.localScale.x, envidia.upAnimation.transform.localScale.x));

        // After waking, Mentira queues senyalarEspejos. Sending her to sleep sets dormida before
        // any step and cancels that invoke.
        Engine.RunSeconds(2);
        Assert.True(mentira.IsInvoking("senyalarEspejos"));
        mentira.StartCoroutine(mentira.CambiarEstado(mentiraFSB.dormir));
        Assert.Equal("dormida", Clip(mentira.animationController));
        Assert.False(mentira.IsInvoking("senyalarEspejos"));
        // Seven seconds later Aracne is back at the origin, ending on volver_quieta with
        // Pestanyear queued.
        Engine.RunSeconds(7);
        Assert.Equal(Vector3.zero, aracne.transform.position);
        Assert.Equal("volver_quieta", Clip(aracne.animationController));
        Assert.True(aracne.IsInvoking("Pestanyear"));
        // Twice, Alice stands at the origin for eight seconds to bring Envidia to front2, then
        // moves 1000 away for a second. This shows the reaction repeats.
        for (int i = 0; i < 2; i++)
        {
            alice.position = Vector3.zero;
            Engine.RunSeconds(8);
            Assert.Equal("front2", Clip(envidia.mainAnimation));
            alice.position = new Vector3(1000, 0, 0);
            Engine.RunSeconds(1);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Characters_end_a_sequence_that_a_new_state_replaces()
    {
        Host.Fresh();
        var aracne = Character<Aracne>("aracne", a =>
        {
            a.gameObject.AddComponent<DTween>();
            a.animationController = Anim("anmAracne", "quieta", "pestañea", "caminar_frente");
            a.tela = Anim("tela", "reposo", "pestañea", "llega_una_mosca", "mientras_camina_aracne");
        });
        var barranco = Character<NinoBarranco>("psi_ninoBarranco", n => n.animationController = Anim("barranco", "mirar_al_telescopio_roto",
            "mirar_por_telescopio_roto", "mirar_a_alice", "quieto_mirando_a_alice", "volver_de_mirar_a_alice_a_triste", "quieto_triste"));
        var atenea = Character<Atenea>("psi_atenea", a =>
        {
            a.animationControllerCabeza = Anim("cabeza", "negar_dch", "frente");
            a.animationControllerCuerpo = Anim("cuerpo", "cuerpo", "protege_reloj", "protegiendo_reloj", "desprotege_reloj", "golpear_suelo");
        });
        // Each character starts a running loop: Aracne's blink and wasp eating, the boy's
        // telescope watching and Atenea's rest.
        aracne.Pestanyear();
        aracne.ComerAvispas(4, 3, 3);
        barranco.MirarTelescopio();
        atenea.CambiarEstado(ateneaFSB.quieto);
        // Each loop is replaced by a new state a fraction of a second in, while its sequence is
        // still running.
        Engine.RunSeconds(0.25f);
        barranco.StartCoroutine(barranco.CambiarEstado(ninoBarrancoFSB.mirarAlice));
        Engine.RunSeconds(0.35f);
        atenea.CambiarEstado(ateneaFSB.cubrirReloj);
        Engine.RunSeconds(3.1f);
        // After 3.1 seconds none of the replaced loops remains: no blink is queued, no telescope
        // invoke is queued, and the boy stays on the clip of looking at Alice.
        Assert.False(aracne.IsInvoking("Pestanyear"));
        Assert.Equal(("quieto_mirando_a_alice", false), (Clip(barranco.animationController), barranco.IsInvoking("MirarTelescopio")));
        // Back at rest: the new rest taps 3 s after its body clip at the soonest, so a tap now is an old loop's.
        Assert.False(Engine.RunUntil(() => Clip(atenea.animationControllerCuerpo) == "golpear_suelo", 190));
    }

    [Fact]
    public void Forced_office_clock_sways_its_hands_a_few_degrees_round_a_start_at_zero()
    {
        Host.Fresh();
        // The tuple assignment gives the clock both hands before it wakes.
        var clock = Character<relojOficina>("reloj", r => (r.horario, r.minutero) = (new GameObject("h").transform, new GameObject("m").transform));
        Engine.Step();
        // The forced mode is switched on after one step, once the clock has started.
        clock.CambiarTipoReloj(true);
        float hour = 0, minute = 0;
        // 2400 steps, with the peak absolute angle of each hand kept.
        for (int i = 0; i < 60 * 40; i++)
        {
            Engine.Step();
            // Each angle is folded into -180..180 before its absolute value is taken, so 350
            // degrees reads as (350 + 180) % 360 - 180 = -10, a swing of 10.
            hour = Math.Max(hour, Math.Abs((clock.horario.eulerAngles.z + 180) % 360 - 180));
            minute = Math.Max(minute, Math.Abs((clock.minutero.eulerAngles.z + 180) % 360 - 180));
        }
        // Peaks of 10 degrees for the hour hand and 3 for the minute hand, to one decimal.
        Assert.Equal((10f, 3f), ((float)Math.Round(hour, 1), (float)Math.Round(minute, 1)));
    }

    static string State(GameObject g)
    {
        // Position, scale, rotation, texture offset and alpha are joined into one string, so a
        // change in any of them makes the string differ. The r? leaves blanks for objects without
        // a renderer.
        var r = g.GetComponent<Renderer>();
        return $"{g.transform.position}{g.transform.localScale}{g.transform.eulerAngles}{r?.material.mainTextureOffset}{r?.material.color.a}";
    }

    [Fact]
    public void Scenery_runs_in_its_scene()
    {
        Host.Fresh();
        FxPlayer();
        // The leaf prefab's spline is its own child c0.
        var hoja = Prefab("hoja");
        hoja.GetComponent<hoja>().spline = new[] { hoja.transform.GetChild(0) };
        // The order matters: index 11 is the drop, which gets an animation child below.
        var scenery = new GameObject[] {
            new GameObject("rio", typeof(MeshRenderer), typeof(rio)),
            new GameObject("lava", typeof(MeshRenderer), typeof(lava)),
            new GameObject("pendulo", typeof(pendulo_trastero)),
            new GameObject("nubeFondo", typeof(nubesFondoGigante)),
            Add<nubePlamasGigente>(new GameObject("nubePalmas"), n => { n.radP = 10; n.velP = 30; n.radT = 0.1f; n.velT = 30; }).gameObject,
            new GameObject("reflejos", typeof(reflejos)),
            new GameObject("ola", typeof(MeshRenderer), typeof(ola)),
            new GameObject("gaviota", typeof(gaviotas)),
            Add<nubes>(new GameObject("nubes", typeof(MeshRenderer)), n => { n.renderer.sharedMaterial = new Material((Shader)null); n.SetWind(10); }).gameObject,
            Add<mariposa>(new GameObject("mariposa"), m => { m.reflejo = new GameObject("reflejo").transform; m.vmin = 20; m.vmax = 60; }).gameObject,
            Add<saltamontes>(new GameObject("saltamontes"), m => m.reflejo = new GameObject("reflejo").transform).gameObject,
            Add<gota>(new GameObject("gota", typeof(DTween)), g => { g.startPosY = 100; g.endPosY = -100; }).gameObject,
            Add<mosca>(new GameObject("mosca"), m => m.gameObject.AddComponent<SplineFollower>().route = Route(0, 100, 200).gameObject).gameObject,
            Add<setMyZ>(new GameObject("setMyZ"), z => { z.perspective = true; z.transform.position = new Vector3(20, -500, 0); }).gameObject,
            new GameObject("rama", typeof(rama_colgante)),
            Add<Bounce>(new GameObject("bounce", typeof(DTween)), b => b.bounceActive = true).gameObject,
        };
        // The drop's animation, with its four clips, is parented under scenery[11].
        Anim("gotaAnim", "nace", "caer", "tocasuelo", "stop").transform.parent = scenery[11].transform;
        var rama = new GameObject("ramaArbol").transform;
        Add<ramas_arbol>(new GameObject("ramas"), r => r.ramas = new[] { rama });
        Add<hojasRio>(new GameObject("hojasRio"), h => h.hojas = hoja);
        var parpado = Anim("parpado", "parpadeo");
        Add<parpadoOjo>(new GameObject("ojo"), o => o.parpado = parpado.gameObject);
        // Snapshots are taken before running 45.5 seconds. Afterwards every piece must differ, so
        // each one has to move, turn, scroll or fade on its own, and the branch must turn too.
        var before = Array.ConvertAll(scenery, State);
        var ramaBefore = rama.eulerAngles;
        Engine.RunSeconds(45.5f);
        for (int i = 0; i < scenery.Length; i++) Assert.NotEqual(before[i], State(scenery[i]));
        Assert.NotEqual(ramaBefore, rama.eulerAngles);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(hoja)));
        // The eye is expected on its blink clip by the end.
        Assert.Equal("parpadeo", parpado.GetAniName());
        Assert.Empty(Engine.Errors);
    }
}
