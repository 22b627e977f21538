// The keys (J16) and the console's pad (J18), on the PauseScene builders of PauseQuitBedroomTests.cs.
using UnityEngine;
using Xunit;

public class InputTests
{
    /// <summary>
    /// Holds the key for a single engine step and releases it, then lets 0.1 seconds run before the
    /// caller checks what the press changed.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Step();
        Input.SetKey(key, false);
        Engine.RunSeconds(0.1f);
    }

    /// <summary>
    /// Holds the pad button for one step, releases it, and runs just one more step, with no extra
    /// time afterwards as the key version has.
    /// </summary>
    static void Press(string button)
    {
        Input.SetButton(button, true);
        Engine.Step();
        Input.SetButton(button, false);
        Engine.Step();
    }

    /// <summary>
    /// Builds the inventory box: a panel with a collider, the three background parts, and one item
    /// object named icon_gafas.
    /// </summary>
    static inventory Box()
    {
        // The panel gets its collider in the set-up callback, before the box is built and refers
        // to the panel.
        var panel = PauseScene.Obj<inventoryPanel>("panel", p => p.gameObject.AddComponent<BoxCollider2D>());
        return PauseScene.Obj<inventory>("box", b =>
        {
            b.panel = panel.gameObject;
            b.bgLeft = new GameObject("bgLeft");
            b.bgCenter = new GameObject("bgCenter");
            b.bgRight = new GameObject("bgRight");
            b.objects = new[] { new GameObject("icon_gafas") };
        });
    }

    /// <summary>
    /// The conversation panel has a collider, three backgrounds made by PauseScene.Tween and no
    /// nodes; the active and initial node fields hold the same empty array.
    /// </summary>
    static talkPanel Conversation() => PauseScene.Obj<talkPanel>("panelConv", t =>
    {
        t.gameObject.AddComponent<BoxCollider2D>();
        t.fondoI = PauseScene.Tween("fondoI").transform;
        t.fondoC = PauseScene.Tween("fondoC").transform;
        t.fondoD = PauseScene.Tween("fondoD").transform;
        t.nodosActivos = t.nodosIniciales = new talkNodo[0];
    });

    [Fact]
    public void Space_toggles_the_box_Escape_the_pause_and_Return_opens_and_closes_the_notebook()
    {
        Host.Fresh();
        PauseScene.Base();
        PauseScene.Cam();
        PauseScene.Cursor();
        Alice alice = PauseScene.MakeAlice();
        inventory box = Box();
        libretaController libreta = PauseScene.Libreta();
        Conversation();
        panel_pause pause = PauseScene.Pause();
        // The keys object is made after the box, notebook, conversation and pause panels it acts
        // on, and Alice arrives last.
        PauseScene.Obj<keyControllers>("keys");
        PauseScene.Arrive(alice);

        Press(KeyCode.Space);
        Assert.True(box.IsOpen());
        Press(KeyCode.Space);
        Assert.False(box.IsOpen());
        Press(KeyCode.Escape);
        Assert.True(pause.IsVisible());
        Press(KeyCode.Escape);
        Assert.False(pause.IsVisible());
        // Return both shows the notebook and puts Alice into mini-game mode; the second Return
        // comes a second later, and its result is checked after another second has run.
        Press(KeyCode.Return);
        Assert.True(libreta.IsVisible());
        Assert.True(alice.inMiniGame);
        Engine.RunSeconds(1);
        Press(KeyCode.Return);
        Engine.RunSeconds(1);
        Assert.False(libreta.IsVisible());
        Assert.False(alice.inMiniGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Keys_do_nothing_while_Alice_is_frozen_or_the_box_and_watch_are_put_away()
    {
        Host.Fresh();
        PauseScene.Base();
        PauseScene.Cam();
        PauseScene.Cursor();
        Alice alice = PauseScene.MakeAlice();
        inventory box = Box();
        Conversation();
        PauseScene.Libreta();
        panel_pause pause = PauseScene.Pause();
        PauseScene.Obj<keyControllers>("keys");
        PauseScene.Arrive(alice);

        // While Alice is frozen, Space and Escape change nothing.
        alice.Freeze();
        Press(KeyCode.Space);
        Press(KeyCode.Escape);
        Assert.False(box.IsOpen());
        Assert.False(pause.IsVisible());

        alice.UnFreeze();
        // Once she is unfrozen, a box and a watch scaled to zero still make both keys do nothing.
        box.transform.localScale = Vector3.zero;
        GameObject.Find("watch").transform.localScale = Vector3.zero;
        Press(KeyCode.Space);
        Press(KeyCode.Escape);
        Assert.False(box.IsOpen());
        Assert.False(pause.IsVisible());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Makes one wheel action as a child of the wheel, with a collider. The action's public
    /// actionsWheel field is set by reflection because T is only known as a Component; GetField
    /// returns null if T has no such field, and SetValue then throws.
    /// </summary>
    static GameObject WheelAction<T>(string name, actionsWheel wheel) where T : Component => PauseScene.Obj<T>(name, a =>
    {
        a.gameObject.AddComponent<BoxCollider2D>();
        a.GetType().GetField("actionsWheel").SetValue(a, wheel.gameObject);
    }, wheel.transform).gameObject;

    static actionsWheel Wheel() => PauseScene.Obj<actionsWheel>("ActionsWheel", w =>
    {
        w.actions = new GameObject("actions");
        w.block = new GameObject("block");
        w.actionEye = WheelAction<actionEye>("Eye", w);
        w.actionHand = WheelAction<actionHand>("Hand", w);
        w.actionMouth = WheelAction<actionMouth>("Mouth", w);
        // Field names are joined from two parts, so "actionEye" and "Enabled" give the field
        // actionEyeEnabled; the six sprite objects take those same names.
        foreach (var f in new[] { "actionEye", "actionHand", "actionMouth" })
            foreach (var state in new[] { "Enabled", "Disabled" })
                w.GetType().GetField(f + state).SetValue(w, PauseScene.Obj<SpriteRenderer>(f + state).gameObject);
    });

    // The pad's pointer on the camera; one stick step moves it cursSpeed pixels.
    static GamePadController Pad(params string[] items)
    {
        PauseScene.Base();
        // The pad controller goes on the camera, and its pointer is set to a new object.
        PauseScene.Cam().gameObject.AddComponent<GamePadController>().puntero = new GameObject("puntero").transform;
        var pad = Camera.main.GetComponent<GamePadController>();
        pad.cursSpeed = new Vector2(10, 10);
        PauseScene.Cursor(items);
        Wheel();
        return pad;
    }

    [Fact]
    public void Pad_moves_the_pointer_clicks_what_is_under_it_and_fires_the_wheel_actions()
    {
        Host.Fresh();
        GamePadController pad = Pad();
        Alice alice = PauseScene.MakeAlice();
        panel_pause pause = PauseScene.Pause();
        var watch = GameObject.Find("watch");
        // A 40 by 40 collider centred at (160, 120) is the target the stick has to reach.
        watch.AddComponent<BoxCollider2D>().size = new Vector2(40, 40);
        watch.transform.position = new Vector3(160, 120, 0);
        PauseScene.Arrive(alice);
        _Flags.SetPadMode(true);
        // In pad mode, the cursor pointer becomes a child of the pad's pointer.
        Assert.Equal(pad.puntero, GameObject.FindWithTag("cursorPointer").transform.parent);

        // Sixteen steps of full right stick and 0.75 up at cursSpeed 10 give 16 × 10 = 160 across
        // and 16 × 0.75 × 10 = 120 up, which puts the pointer on the watch.
        Input.SetAxis("StickLH", 1);
        Input.SetAxis("StickLV", 0.75f);
        Engine.Run(16);
        Input.SetAxis("StickLH", 0);
        Input.SetAxis("StickLV", 0);
        Assert.Equal(new Vector3(160, 120, 100), pad.puntero.position);
        // Fire1 clicks the watch under the pointer, and the pause panel shows half a second later.
        Press("Fire1");
        Engine.RunSeconds(0.5f);
        Assert.True(pause.IsVisible());
        Press("PadPause");
        Assert.False(pause.IsVisible());

        var wheel = GameObject.Find("ActionsWheel").GetComponent<actionsWheel>();
        wheel.SendMessage("Open", "object_espejo0/300/-400/false/true/false/0/0/1/0/0/1/300/-400/1/");
        // The wheel is opened by message and must reach its wait state within the limit of 300.
        Assert.True(Engine.RunUntil(() => wheel.state == "wait", 300));
        // PadBtnR leaves the wheel waiting; PadBtnU closes it, after which Alice must reach x =
        // 300 and be free to move.
        Press("PadBtnR");
        Assert.Equal("wait", wheel.state);
        Press("PadBtnU");
        Assert.Equal("close", wheel.state);
        Assert.True(Engine.RunUntil(() => alice.transform.position.x == 300 && !alice.freeze, 600));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Pad_shoulders_cycle_only_through_the_items_Alice_carries_once_she_has_the_collar()
    {
        Host.Fresh();
        Pad("icon_gafas", "icon_palo", "icon_collar");
        Alice alice = PauseScene.MakeAlice();
        PauseScene.Arrive(alice);
        _Flags.SetPadMode(true);
        var cursor = GameObject.FindWithTag("cursorPointer").GetComponent<cursorPointer>();
        _Flags.SetObjectLocationNoSave("gafas", "Alice");

        // With only the glasses carried and no collar, R1 leaves the cursor empty.
        Press("PadBtnR1");
        Assert.Equal("", cursor.GetCursor());

        _Flags.SetObjectLocationNoSave("collar", "Alice");
        Press("PadBtnR1");
        // Once the collar is carried, R1 cycles glasses → collar → glasses and skips the stick,
        // which Alice lacks. L1 goes back one item, to the collar.
        Assert.Equal("icon_gafas", cursor.GetCursor());
        Press("PadBtnR1");
        Assert.Equal("icon_collar", cursor.GetCursor());
        Assert.False(cursor.pointers[2].activeSelf);
        Press("PadBtnR1");
        Assert.Equal("icon_gafas", cursor.GetCursor());
        Press("PadBtnL1");
        Assert.Equal("icon_collar", cursor.GetCursor());
        Assert.True(cursor.pointers[3].activeSelf);
        Assert.False(cursor.pointers[1].activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
