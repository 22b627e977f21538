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

    static float Alpha(Component c) => c.GetComponent<Renderer>().material.color.a;

    // The final scene: the shared timer "manager", the music player and stats kept from before,
    // and a few of the pieces that read the timer.
    static void FinalScene()
    {
        var manager = Host.Add<final_manager>("manager");
        var caption = new GameObject("caption", typeof(TextMesh));
        caption.SetActive(false);
        manager.componentes = new[] { caption.transform };
        manager.mix = new[] { new AudioClip { name = "final", length = 300 } };
        var texto = Host.Add<final_texto>("textos");
        texto.timeStart = 10; texto.timeEnd = 100;
        texto.textos = new[] { caption.transform };
        var fondo = Host.Add<final_fondo>("fondo");
        fondo.vel = 20; fondo.startTime = 5;
    }

    [Fact]
    public void Ending_plays_its_timeline_sets_the_end_flags_and_returns_to_the_bedroom()
    {
        string data = Host.Fresh();
        Host.Add<statsManager>("StatsManager");
        Host.Add<musicPlayer>("_musicPlayer");
        var loader = Tween("loaderFinal").gameObject.AddComponent<loaderFinal>();
        _Flags.SetFlagValue("randomId,location", "4242,ruedas");
        Engine.Step();
        Engine.LevelLoaded += level => { if (level == "final") FinalScene(); };

        loader.StartCoroutine(loader.Show());
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 1, 300));
        Assert.Equal("final", Engine.LevelsRequested[0]);
        Engine.RunSeconds(50);
        var caption = GameObject.Find("caption");
        Assert.NotNull(caption);
        Assert.Equal(1f, caption.GetComponent<TextMesh>().color.a, 2);
        Assert.True(GameObject.Find("fondo").transform.position.y < -800);
        Assert.Equal(0f, Alpha(loader));
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count == 2, 300 * 60));
        Assert.Equal("dormitorio", Engine.LevelsRequested[1]);
        Assert.Equal("true", _Flags.GetFlagValue("gameEnded"));
        Assert.Equal("1", _Flags.GetConfigStatus("timesFinished"));
        Assert.Contains("timesFinished=1", File.ReadAllText(Path.Combine(data, "aliceConfig.bin")));
        Assert.Contains("randomId=4242", File.ReadAllText(Path.Combine(data, "flags3.dat")));
        Assert.Equal("dormitorio", _Flags.GetFlagValue("location"));
        Assert.Equal(0, PlayerPrefs.GetInt("DormitorioOrigen", -1));
        Assert.Empty(Engine.Errors);
    }

    // The persistent sound player: sixteen channels, each with its own source.
    static void FxPlayer()
    {
        var fx = new GameObject("_fxPlayer").AddComponent<fxPlayer>();
        for (int i = 0; i < 16; i++)
            new GameObject("canal" + i, typeof(AudioSource), typeof(fxPlayerCanal)).transform.parent = fx.transform;
    }

    // The loading screen kept across levels, under its background, with the tip loaded.
    static loadingScreen LoadingScreen()
    {
        LangManager.PreloadTexts();
        LangManager.LoadTexts("ES");
        var screen = Tween("loadingScreen");
        screen.transform.parent = new GameObject("Background").transform;
        var ls = screen.gameObject.AddComponent<loadingScreen>();
        ls.cat = Tween("cat");
        ls.tipText = Tween("tip").gameObject.AddComponent<TextMesh>();
        ls.cameras = new Camera[0];
        return ls;
    }

    static T Button<T>(string name) where T : Component
    {
        var b = Host.Add<T>(name);
        b.gameObject.AddComponent<BoxCollider2D>();
        return b;
    }

    static void Click(Component c)
    {
        c.SendMessage("MyOnMouseDown");
        c.SendMessage("MyOnMouseUp");
    }

    // The jukebox scene: "Controller" with its list of song rows, each a tweened label.
    static musicJukebox Jukebox(int songs)
    {
        FxPlayer();
        LoadingScreen();
        var juke = new GameObject("Controller", typeof(AudioSource)).AddComponent<musicJukebox>();
        juke.songTimerText = new GameObject("timer", typeof(TextMesh)).GetComponent<TextMesh>();
        juke.clips = new songJukebox[songs];
        for (int i = 0; i < songs; i++)
        {
            var row = Tween("song" + i).gameObject.AddComponent<songJukebox>();
            row.gameObject.AddComponent<BoxCollider2D>();
            row.songText = Tween("text" + i);
            row.songText.gameObject.AddComponent<TextMesh>();
            row.song = new AudioClip { name = "tema" + i, length = 30 };
            juke.clips[i] = row;
        }
        return juke;
    }

    static buttonJukebox JukeButton(JukeButton behaviour)
    {
        var b = Button<buttonJukebox>("btn_" + behaviour);
        b.behaviour = behaviour;
        return b;
    }

    static string Text(songJukebox row) => row.songText.GetComponent<TextMesh>().text;

    [Fact]
    public void Jukebox_lists_the_unlocked_songs_and_plays_steps_scrolls_and_goes_back()
    {
        Host.Fresh();
        foreach (int id in new[] { 0, 2, 19 }) _Flags.UnlockSong(id);
        var juke = Jukebox(20);
        var play = JukeButton(global::JukeButton.play);
        var next = JukeButton(global::JukeButton.nextSong);
        var prev = JukeButton(global::JukeButton.prevSong);
        var stop = JukeButton(global::JukeButton.stop);
        var back = JukeButton(global::JukeButton.back);
        Engine.Step();
        Assert.Equal("tema2", Text(juke.clips[2]));
        Assert.Equal("...................................", Text(juke.clips[1]));
        Assert.Null(juke.clips[1].GetComponent<Collider2D>());

        Click(play);
        Engine.Step();
        Assert.Equal("tema0", juke.audio.clip.name);
        Assert.True(juke.audio.isPlaying);
        Click(prev);
        Engine.RunSeconds(20);
        Assert.Equal("tema19", juke.audio.clip.name);
        Assert.Equal(0f, Alpha(juke.clips[12].songText));
        Assert.Equal(1f, Alpha(juke.clips[19].songText));
        Click(next);
        Engine.RunSeconds(1.5f);
        Assert.Equal("tema0", juke.audio.clip.name);
        Click(next);
        Engine.RunSeconds(1.5f);
        Assert.Equal("tema2", juke.audio.clip.name);
        Click(stop);
        Engine.Step();
        Assert.False(juke.audio.isPlaying);
        Assert.Equal("00:30", juke.songTimerText.text);
        Click(back);
        Engine.RunSeconds(2);
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }

    // The gallery: "Controller" with five panels in a row, each holding its picture.
    static readonly float[] panelX = { -800, -400, 0, 400, 800 };
    static slideshowController Gallery()
    {
        LoadingScreen();
        var gallery = Host.Add<slideshowController>("Controller");
        gallery.maxImages = 9;
        gallery.backgrounds = new GameObject[5];
        gallery.images = new SpriteRenderer[5];
        for (int i = 0; i < 5; i++)
        {
            var panel = Tween("panel" + i).gameObject;
            panel.transform.position = new Vector3(panelX[i], 0, 0);
            panel.transform.localScale = Vector3.one * (i == 2 ? 1f : 0.6f);
            gallery.backgrounds[i] = panel;
            gallery.images[i] = new GameObject("img", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            gallery.images[i].transform.parent = panel.transform;
        }
        return gallery;
    }

    // The picture on the panel at x, and that the panels still stand one at each place.
    static string Shown(slideshowController gallery, float x = 0)
    {
        var xs = Array.ConvertAll(gallery.backgrounds, b => b.transform.position.x);
        Array.Sort(xs);
        Assert.Equal(panelX, xs);
        int i = Array.FindIndex(gallery.backgrounds, b => b.transform.position.x == x);
        Assert.Equal(x == 0 ? 1f : 0.6f, gallery.backgrounds[i].transform.localScale.x, 3);
        return gallery.images[i].sprite.name;
    }

    [Fact]
    public void Gallery_steps_both_ways_round_the_pictures_and_goes_back()
    {
        Host.Fresh();
        var gallery = Gallery();
        var next = Button<slideshowButton>("next");
        var prev = Button<slideshowButton>("prev");
        var back = Button<slideshowButton>("back");
        next.behaviour = SlideBehaviour.next;
        prev.behaviour = SlideBehaviour.prev;
        back.behaviour = SlideBehaviour.back;
        Engine.Step();
        Assert.Equal("img_0", Shown(gallery));

        for (int i = 1; i <= 3; i++)
        {
            Click(prev);
            Engine.RunSeconds(0.5f);
            Assert.Equal("img_" + i, Shown(gallery));
            Assert.Equal("img_" + (i + 2), Shown(gallery, 800));
        }
        for (int i = 2; i >= -5; i--)
        {
            Click(next);
            Engine.RunSeconds(0.5f);
            Assert.Equal("img_" + (i + 10) % 10, Shown(gallery));
            Assert.Equal("img_" + (i + 8) % 10, Shown(gallery, -800));
        }
        Click(back);
        Engine.RunSeconds(2);
        Assert.Equal(new[] { "dormitorio" }, Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }
}
