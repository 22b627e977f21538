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

    static T Asset<T>(string name, GameObject parent) where T : Component => Asset(name, parent).AddComponent<T>();

    static SteamManager Steam;

    // What every minigame scene holds: stats, achievements, sound channels, the camera, the
    // pointer and Alice with her minigame prefabs.
    static Alice Scene(params GameObject[] miniGame)
    {
        Host.Fresh();
        Host.Add<statsManager>("StatsManager");
        Steam = Host.Add<SteamManager>("SteamManager");
        var fx = new GameObject("_fxPlayer");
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
        cam.transform.position = new Vector3(512, -384, -10);
        cam.AddComponent<Camera>().orthographicSize = 384;
        cam.AddComponent<camera>().enabled = false; // its follow and fades are not these jobs
        var cursor = Host.Add<cursorPointer>("cursorPointer");
        cursor.tag = "cursorPointer";
        cursor.pointers = new[] { new GameObject("mano") };

        // Every animation slot of Alice plays one short clip.
        var anim = Host.Add<animation>("anims");
        anim.enabled = false;
        anim.sheetExposure = new[] { "a,false,100,1", "b,false,100,1", "c,false,100,1" };
        var sec = anim.gameObject.AddComponent<AnimationSecuence>();
        sec.secuences = new[] { "0", "0", "0", "0", "0" };
        sec.animController = anim;
        var go = new GameObject("Alice") { tag = "Alice" };
        go.SetActive(false);
        var gen = go.AddComponent<AliceGenAnims>();
        gen.dummy = new GameObject("dummy");
        gen.animations = Enumerable.Repeat(anim, 19).ToArray();
        gen.exceptionalDummie = go.AddComponent<SpriteRenderer>();
        var alice = go.AddComponent<Alice>();
        alice.mask = new Texture2D(20, 20);
        alice.mask.SetPixels(Enumerable.Repeat(Color.white, 400).ToArray());
        alice.freezeRectangle = new GameObject("freeze");
        alice.pivotLR = new GameObject("pivotLR");
        alice.fx = alice.fxPasos = Enumerable.Range(0, 8).Select(i => new AudioClip()).ToArray();
        alice.miniGame = miniGame;
        go.transform.position = new Vector3(200, -200, 0);
        go.SetActive(true);
        Engine.Step();
        return alice;
    }

    // The input code's message for an action of the wheel on an object: object/x/y/facing.
    static T Open<T>(Alice alice, string msg, string obj) where T : Component
    {
        alice.SendMessage(msg, obj + "/300/-300/1");
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType(typeof(T)), 600), obj + " opened nothing");
        Engine.Step();
        return (T)Object.FindObjectOfType(typeof(T));
    }

    static void Mouse(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

    // ---- J39 cables ----

    static GameObject CablesPrefab()
    {
        var root = Asset("cables");
        var m = Asset<cablesManager>("manager", root);
        m.ficha = Enumerable.Range(1, 25).Select(n => Asset("ficha" + n)).ToArray();
        m.rueda = Enumerable.Range(0, 4).Select(n => Asset("rueda" + n, root)).ToArray();
        m.fx = new[] { new AudioClip(), new AudioClip() };
        return root;
    }

    // One drag over the 140-unit tiles of the board at (0, 0): row r left/right or column c
    // up/down by n tiles.
    static void Drag(char dir, int line, int n)
    {
        float x0 = 70, y0 = -70, x1, y1;
        switch (dir)
        {
            case 'L': x0 = 630; y0 = -70 - 140 * line; x1 = x0 - 140 * n; y1 = y0; break;
            case 'R': y0 = -70 - 140 * line; x1 = x0 + 140 * n; y1 = y0; break;
            case 'U': x0 = 70 + 140 * line; y0 = -630; x1 = x0; y1 = y0 + 140 * n; break;
            default: x0 = 70 + 140 * line; x1 = x0; y1 = y0 - 140 * n; break;
        }
        Mouse(x0, y0);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Mouse(x1, y1);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Engine.RunSeconds(0.6f);
    }

    static string Row(GameObject manager, int r) =>
        string.Join(",", manager.transform.Cast<Transform>().Skip(r * 5).Take(5).Select(t => t.name.Replace("ficha", "").Replace("(Clone)", "")));

    // Drags (row L/R or column U/D, line, tiles) that bring the game's starting board to its
    // solution on the "normal" level.
    const string Solution = "L21 D21 L21 U11 R01 U11 L01 D12 R21 D11 D21 L01 U21 R02 U21 L01 U31 R01 D31 D21 L01 U41 L12 U31 R11 D31 R11 D11 R21 U11 L21 U21 L11 D21 R11 D41 R21 U41 L21 U11 R21 U11 L21 D12 R21 D11 R41 U11 R41 U11 L41 D11 L41 U11 R42 D11 U21 R31 U41 R31 D41 L32 D21";

    [Fact]
    public void J39_cables_take_the_box_and_slide_the_board_to_its_solution()
    {
        var alice = Scene(CablesPrefab());
        var cables = Open<cablesManager>(alice, "MSGCatch", "object_cajaCables");
        Assert.Equal("22,13,14,9,21", Row(cables.gameObject, 0));
        Drag('L', 0, 1);
        Assert.Equal("13,14,9,21,22", Row(cables.gameObject, 0));
        Drag('R', 0, 1);
        // A column holding tile 18 (19) pulls the column to its right (left) along.
        foreach (var d in Solution.Split(' ')) Drag(d[0], d[1] - '0', d[2] - '0');
        Assert.Equal("true", _Flags.GetFlagValue("miniGameCablesTerminado"));
        Engine.RunSeconds(1);
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[23]);
        Assert.Contains(_Flags.ACH_CABLES, Steam.unlocked);
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 4));
        Assert.False(cables);
        System.IO.File.AppendAllText("/tmp/i8scratch/log", string.Join("\n", Engine.Errors));
        Assert.Empty(Engine.Errors);
    }

    // ---- J40 cable solution card ----

    [Fact]
    public void J40_looking_at_the_box_zooms_the_solution_card_and_a_click_returns_it()
    {
        var alice = Scene();
        var card = new GameObject("solucion_cables");
        card.SetActive(false);
        card.AddComponent<BoxCollider2D>();
        var zoom = card.AddComponent<solucionCajaCables>();
        card.transform.position = new Vector3(100, -600, 0);
        card.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        card.transform.eulerAngles = new Vector3(0, 0, 30);
        card.SetActive(true);

        alice.SendMessage("MSGSee", "object_cajaCables/300/-300/1");
        Assert.True(Engine.RunUntil(() => zoom.on, 600));
        Engine.RunSeconds(2);
        Assert.True(Vector3.Distance(card.transform.position, new Vector3(684, -385, -3000)) < 0.01f);
        Assert.True(Vector3.Distance(card.transform.localScale, Vector3.one) < 0.01f);
        Assert.True(card.GetComponent<BoxCollider2D>().enabled);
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
        Mouse(s.transform.position.x, s.transform.position.y);
        s.SendMessage("MyOnMouseDown");
        Engine.Step();
        Mouse(s.transform.position.x, s.transform.position.y + 60);
        Engine.Step();
        s.SendMessage("MyOnMouseUp");
        Engine.Step();
    }

    [Fact]
    public void J41_padlock_the_symbols_dragged_to_the_code_open_it()
    {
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
        for (int i = 0; i < 3; i++)
        {
            wheels[i].otraA = wheels[(i + 1) % 3].gameObject;
            wheels[i].otraB = wheels[(i + 2) % 3].gameObject;
        }
        // One turn of the big wheel back solves it: it and the small one +1, the middle one -1.
        wheels[0].initPosition = 1;
        wheels[1].initPosition = 7;
        wheels[2].initPosition = 1;
        var pendant = Asset<colganteRueda>("colganteRueda", manager.colgante.gameObject);
        pendant.gameObject.AddComponent<SpriteRenderer>();
        pendant.sounds = new[] { new AudioClip(), new AudioClip() };
        pendant.ruedaG = wheels[0].gameObject;
        pendant.ruedaM = wheels[1].gameObject;
        pendant.ruedaP = wheels[2].gameObject;
        Asset<minigameBackButton>("atras", root).minigameManager = root.transform;
        return root;
    }

    // A drag to the right above the wheel's centre turns it one step back.
    static void TurnBack(rueda w)
    {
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
        _Flags.SetFlagValue("colganteColocadoRueda", "true");
        _Flags.SetFlagValue("libelulaArpa", "4");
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
        TurnBack(wheels[0]);
        Assert.Equal(new[] { 0, 0, 0 }, wheels.Select(w => w.position));
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600));
        Assert.Equal("final", Engine.LevelsRequested[0]);
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[24]);
        Assert.Contains(_Flags.ACH_RUEDAS, Steam.unlocked);
        Assert.Equal("3", _Flags.GetConversationFlag(TalkerId.Pereza, 7));
        System.IO.File.AppendAllText("/tmp/i8scratch/log", string.Join("\n", Engine.Errors));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J44_the_pendant_resets_the_wheels_and_the_back_button_leaves()
    {
        var alice = WheelsScene();
        var manager = Open<ruedaManager>(alice, "MSGSee", "object_ruedaDummy");
        Assert.True(alice.inMiniGame);
        var wheels = manager.GetComponentsInChildren<rueda>();
        TurnBack(wheels[1]);
        Assert.Equal(new[] { 0, 6, 2 }, wheels.Select(w => w.position));
        manager.GetComponentInChildren<colganteRueda>().SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1);
        Assert.Equal(new[] { 1, 7, 1 }, wheels.Select(w => w.position));
        Assert.Equal(new[] { 45f, 315f, 45f }, wheels.Select(w => Mathf.Round(w.transform.eulerAngles.z)));
        manager.GetComponentInChildren<minigameBackButton>().SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1);
        Assert.False(manager);
        Assert.False(alice.inMiniGame);
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 7));
        Assert.Empty(Engine.LevelsRequested);
        Assert.Empty(Engine.Errors);
    }
}
