/*
 * Builds small Unity scenes by hand and checks how texts, conversations, story triggers, the
 * notebook and its drawing sheet, the lectern and sign, the loading screen, music and sound
 * channels, and scripted events behave. Scene builders create the objects by the names or tags the
 * jobs look up, set their fields while inactive, then activate them. Each test starts from
 * Host.Fresh, advances time through Engine.Step and Engine.RunSeconds, and feeds mouse and key
 * input through Input. Persistent state lives in _Flags, which two tests carry across Engine.Reset
 * to check that a later scene reads what an earlier one wrote. Each test ends by asserting that
 * Engine.Errors is empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J31-J38: texts, conversations, story triggers, the notebook and its drawing, lectern and sign,
// loading screen and sound, scripted events.
public class TextsTalkNotebookTests
{
    // ---- scene builders: the objects the jobs find by name or tag, with the fields a scene sets ----

    static void Cam() => Host.Add<Camera>("camera").tag = "MainCamera";

    // "_fxPlayer" with the 16 channels its Play cycles through.
    static void Fx()
    {
        // The fxPlayer sits on an object named "_fxPlayer", and its sixteen child objects each
        // carry an AudioSource and an fxPlayerCanal.
        var fx = Host.Add<fxPlayer>("_fxPlayer");
        for (int i = 0; i < 16; i++)
            new GameObject("canal" + i, typeof(AudioSource), typeof(fxPlayerCanal)).transform.parent = fx.transform;
    }

    /// <summary>
    /// Components added to an inactive object wait to run their Unity start-up callbacks until
    /// SetActive(true). Callers fill in the fields first and then activate the object.
    /// </summary>
    static GameObject Off(string name, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The object stays active, and it always gets a MeshRenderer and a DTween beside the requested
    /// component. Alpha can then read its material.
    /// </summary>
    static T Shown<T>(string name) where T : Component => new GameObject(name, typeof(MeshRenderer), typeof(DTween)).AddComponent<T>();

    // A sprite-sheet animation whose clips have one frame of 0.5 s.
    static animation Anim(string name, params string[] clips)
    {
        // The animation reads the renderer's texture and the mesh's four vertices and UVs, so
        // these are set before the component is added.
        var go = Off(name, typeof(MeshRenderer), typeof(MeshFilter));
        go.GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4);
        go.GetComponent<MeshFilter>().mesh.vertices = new Vector3[4];
        go.GetComponent<MeshFilter>().mesh.uv = new Vector2[4];
        var a = go.AddComponent<animation>();
        a.dummy = new GameObject(name + "_dummy", typeof(MeshRenderer));
        // Every clip shares the one sheet entry below, and each clip name gets the same fixed
        // suffix.
        a.sheetData = "0,0,4,4,0,0";
        a.sheetExposure = clips.Select(c => c + ",false,500,1").ToArray();
        go.SetActive(true);
        return a;
    }

    // Alice on a walkable 8x8 mask, with her cursor, her relax and walk animations and steps; her
    // entry walk is over.
    static Alice AliceIn()
    {
        // Alice's setup looks up a cursorPointer by tag "cursorPointer" with at least one pointer
        // object, so it is created before her.
        var cp = Host.Add<cursorPointer>("cursorPointer");
        cp.tag = "cursorPointer";
        cp.pointers = new[] { new GameObject("hand") };
        var go = Off("Alice");
        go.tag = "Alice";
        go.transform.position = new Vector3(60, -60, 0);
        // All six animations carry both "walk" and "relax" clips. Only the first gets an
        // AnimationSecuence.
        var anims = go.AddComponent<AliceGenAnims>();
        anims.dummy = new GameObject("dummy");
        anims.exceptionalDummie = new GameObject("exceptional").AddComponent<SpriteRenderer>();
        anims.animations = Enumerable.Range(0, 6).Select(i => Anim("anim" + i, "walk", "relax")).ToArray();
        anims.animations[0].gameObject.AddComponent<AnimationSecuence>().secuences = new[] { "0" };
        var a = go.AddComponent<Alice>();
        // Every pixel of the 8x8 mask is white, so each point of the mask counts as the same kind
        // of ground.
        a.mask = new Texture2D(8, 8);
        a.mask.SetPixels(Enumerable.Repeat(Color.white, 64).ToArray());
        a.freezeRectangle = new GameObject("freezeRectangle");
        a.pivotLR = new GameObject("pivotLR");
        a.fxPasos = new AudioClip[5];
        // After one step the start-up code has run. StopWalking then ends the entry walk, so tests
        // begin with Alice standing.
        go.SetActive(true);
        Engine.Step();
        a.StopWalking();
        return a;
    }

    /// <summary>
    /// A size of -1 means no size for that language. The text test shows that in this case the
    /// TextMesh keeps the characterSize it already had.
    /// </summary>
    static TextObject Label(string name, CodigoTexto code, float sizeES = -1, float sizeEN = -1)
    {
        var t = Off(name, typeof(TextMesh), typeof(MeshRenderer), typeof(DTween)).AddComponent<TextObject>();
        t.codigoTexto = code; t.textSize_ES = sizeES; t.textSize_EN = sizeEN;
        t.gameObject.SetActive(true);
        return t;
    }

    static TutoText Tuto(string name, params TextObject[] texts)
    {
        var t = Off(name, typeof(DTween)).AddComponent<TutoText>();
        // When a tutorial hides, it slides to -1000 on its hide axis over one second. The tests
        // check that position after it closes.
        t.hidePos = -1000; t.hideTime = 1;
        // The timing array needs one entry per text, so its length follows the texts and every
        // entry is zero.
        t.textos = texts; t.tiemposTextos = new float[texts.Length];
        t.gameObject.SetActive(true);
        return t;
    }

    /// <summary>
    /// Each page of the node gets a notebook slot, starting at 30. Two pages get ids 30 and 31, and
    /// J32 finds its answer at those positions of "libretaConversaciones".
    /// </summary>
    static talkNodo Node(string name, TalkerId who, int id, string[] pages = null, params talkNodo[] children)
    {
        var n = new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DTween)).AddComponent<talkNodo>();
        n.talkerId = who; n.id = id;
        n.cuaderno = pages ?? new string[0];
        n.idsLibreta = n.cuaderno.Select((p, i) => 30 + i).ToArray();
        // The node starts with no parents, so the child list is the only link between nodes.
        n.nodos = children; n.nodosPadre = new talkNodo[0];
        return n;
    }

    static talkNodo Exit()
    {
        var n = Node("salir", TalkerId.Generico, 0);
        // The exit is a generic node with id 0. Pressing it closes the conversation panel.
        n.exits = true;
        return n;
    }

    // The panels a conversation and the notebook look for ("box", "panel", "panel_pause",
    // "panelConv", "imgCuaderno", "libreta"); the notebook has the tabs for pages 0, 2 and 7.
    static libretaController Panels(params talkNodo[] nodes)
    {
        // The inventory gets an empty object list, so the scene holds no items.
        Host.Add<inventory>("box").objects = new GameObject[0];
        new GameObject("panel", typeof(BoxCollider2D), typeof(inventoryPanel));
        Shown<panel_pause>("panel_pause");
        // The conversation panel is tagged "panelCamara" and is found by the name "panelConv".
        // Conv() below relies on that name.
        var conv = Off("panelConv", typeof(BoxCollider2D), typeof(desbloquearConversaciones));
        conv.tag = "panelCamara";
        var tp = conv.AddComponent<talkPanel>();
        tp.fondoI = Shown<Transform>("fondoI"); tp.fondoD = Shown<Transform>("fondoD"); tp.fondoC = Shown<Transform>("fondoC");
        tp.nodosIniciales = nodes; tp.nodosActivos = new talkNodo[0];
        // Only the top-level nodes and their direct children get the panel. A grandchild would
        // keep a null panel.
        foreach (var n in nodes.Concat(nodes.SelectMany(n => n.nodos))) n.panel = tp;
        conv.SetActive(true);
        // The notebook image's fade object and its panel link are set before activation, like the
        // other components here.
        var img = Off("imgCuaderno", typeof(SpriteRenderer), typeof(DTween));
        var ic = img.AddComponent<imgCuaderno>();
        ic.panel = tp; ic.imagetoFade = new GameObject("fade", typeof(SpriteRenderer), typeof(DTween));
        img.SetActive(true);

        var lc = Off("libreta").AddComponent<libretaController>();
        lc.hojaSuperior = new GameObject("hoja", typeof(SpriteRenderer), typeof(DTween));
        lc.textBox = new GameObject("pages").AddComponent<TextMesh>();
        lc.objsPagina0 = new DTween[0];
        lc.spritesQPetan = new[] { new Sprite(), new Sprite() };
        lc.bloqueadorLibreta = new GameObject("bloqueador").AddComponent<BoxCollider2D>();
        lc.btnSalir = new GameObject("btnSalir").AddComponent<BoxCollider2D>();
        lc.drawObj = new GameObject("dibujo").transform;
        lc.btneraLibreta = new GameObject("botonera").AddComponent<DTween>();
        lc.iconoPintar = new GameObject("iconoPintar").AddComponent<DTween>();
        // The tabs jump to pages 0, 2 and 7 and carry gtBtnId 0, 1 and 2. J34 checks that a tab
        // shows only when its page has been seen.
        lc.pestanyas = new[] { Btn(lc, LibretaBtnBeh.goToPage, 0, 0), Btn(lc, LibretaBtnBeh.goToPage, 2, 1), Btn(lc, LibretaBtnBeh.goToPage, 7, 2) };
        lc.pestanyas[0].selected = true;
        lc.gameObject.SetActive(true);
        return lc;
    }

    static libretaButton Btn(libretaController lc, LibretaBtnBeh beh, int page = 0, int id = 0)
    {
        // The name joins the behaviour and the page, for example "goToPage7". Two buttons with the
        // same behaviour and page get the same name.
        var b = new GameObject(beh + "" + page, typeof(SpriteRenderer), typeof(DTween)).AddComponent<libretaButton>();
        b.controller = lc; b.behaviour = beh; b.pageGoTo = page; b.gtBtnId = id;
        return b;
    }

    static talkPanel Conv() => GameObject.Find("panelConv").GetComponent<talkPanel>();
    /// <summary>
    /// The result lists the names of the active nodes in panel order, joined by commas, for example
    /// "pregunta,otra,salir".
    /// </summary>
    static string Shown(talkPanel tp) => string.Join(",", tp.nodosActivos.Select(n => n.name));
    /// <summary>
    /// Alpha reads the renderer's material colour, so fades are checked on the material and not on
    /// a sprite colour.
    /// </summary>
    static float Alpha(Component c) => c.GetComponent<Renderer>().material.color.a;
    /// <summary>
    /// A clip needs only a length here. The sound tests use that length to tell channels apart and
    /// to let one-shot sounds end.
    /// </summary>
    static AudioClip Clip(float length) => new AudioClip { length = length };

    static void Press(GameObject o)
    {
        // Down and up go to separate frames, so a handler that waits a frame between the two sees
        // both.
        o.SendMessage("MyOnMouseDown");
        Engine.Step();
        o.SendMessage("MyOnMouseUp");
    }

    static void Click()
    {
        // The button is held for 0.3 s and then let go. One more step lets the code react to the
        // release.
        Input.SetMouseButton(0, true);
        Engine.RunSeconds(0.3f);
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    static void Key(KeyCode k)
    {
        // Press and release each get their own frame, so code that checks for a key going down
        // sees it exactly once.
        Input.SetKey(k, true); Engine.Step();
        Input.SetKey(k, false); Engine.Step();
    }

    static void Texts(string lang)
    {
        // Texts are preloaded first. The language is then stored in the config and the texts are
        // loaded for it, in that order.
        LangManager.PreloadTexts();
        _Flags.SetConfigStatus("language", lang);
        LangManager.LoadTexts(lang);
    }

    // ---- J31 texts ----

    [Fact]
    public void J31_labels_follow_the_language_and_a_tutorial_shows_one_text_per_click_then_frees_Alice()
    {
        // In each test, Host.Fresh resets the scene and the stored flags before anything is built.
        Host.Fresh();
        Texts("ES");
        Cam(); Fx();
        var alice = AliceIn();
        // Only the second label has sizes: 3 in ES and 4 in EN.
        var tuto = Tuto("tuto_1", Label("t0", CodigoTexto.tutorialMover), Label("t1", CodigoTexto.tutorialToca, 3, 4));
        var mesh = tuto.textos[1].GetComponent<TextMesh>();
        // The line limit is set before the first step, so it is used when the text is first laid
        // out.
        tuto.textos[1].maxLineSize = 20;
        // After one step the labels have laid out their text in the current language, ES.
        Engine.Step();
        Assert.Equal(3, mesh.characterSize);
        Texts("EN");
        // Switching to EN resizes the live label at once, with no step in between.
        Assert.Equal(4, mesh.characterSize);
        // With a 20-character limit the EN tutorial text comes out wrapped by CuadrarTexto, and it
        // contains at least one line break.
        Assert.Equal(LangManager.CuadrarTexto(LangManager.tutorialToca, 20), mesh.text);
        Assert.Contains("\n", mesh.text);

        // Starting the tutorial freezes Alice at once, even before its slide-in runs.
        tuto.StartCoroutine(tuto.ShowTuto());
        Assert.True(alice.freeze);
        // After about 2 s the tutorial sits at x 0. Only the first text is visible (alpha 1), and
        // the second is hidden (alpha 0).
        Engine.RunSeconds(2.1f);
        Assert.Equal(0, tuto.transform.localPosition.x);
        Assert.Equal((1f, 0f), (Alpha(tuto.textos[0]), Alpha(tuto.textos[1])));
        // A click moves to the next text. After a 1 s fade the first text is at alpha 0 and the
        // second at alpha 1, and Alice is still frozen.
        Click();
        Engine.RunSeconds(1.1f);
        Assert.Equal((0f, 1f), (Alpha(tuto.textos[0]), Alpha(tuto.textos[1])));
        Assert.True(alice.freeze);
        // A click on the last text closes the tutorial. Within 0.6 s Alice is free and the panel
        // is at hidePos, -1000.
        Click();
        Engine.RunSeconds(0.6f);
        Assert.False(alice.freeze);
        // The slide-out moves the panel along x, the default axis here.
        Assert.Equal(-1000, tuto.transform.localPosition.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J31_a_tutorial_hidden_along_z_slides_in_and_out_on_z()
    {
        Host.Fresh();
        Texts("ES");
        Cam(); Fx();
        AliceIn();
        var tuto = Tuto("tuto_z", Label("t0", CodigoTexto.tutorialMover));
        // With the z axis the shown position is the z the panel started at (5), not 0, and the
        // hidden one is hidePos on z.
        tuto.hideAxis = HideAxis.z;
        tuto.transform.localPosition = new Vector3(0, 0, 5);
        Engine.Step();
        tuto.StartCoroutine(tuto.ShowTuto());
        Engine.RunSeconds(2.1f);
        Assert.Equal(5, tuto.transform.localPosition.z);
        Click();
        Engine.RunSeconds(0.6f);
        Assert.Equal(-1000, tuto.transform.localPosition.z);
    }

    [Fact]
    public void Text_rules_wrapping_unset_sizes_and_the_notice_texts()
    {
        // The wrapping checks need no scene. CuadrarTexto is called directly.
        Host.Fresh();
        // A line longer than the limit breaks at its last space; a newline starts a new line; a word
        // longer than a line stays whole.
        Assert.Equal("aaa bbb\nccc", LangManager.CuadrarTexto("aaa bbb ccc", 8));
        // The existing line break splits the text into "ab" and "cd ef", and both fit within 5.
        Assert.Equal("ab\ncd ef", LangManager.CuadrarTexto("ab\ncd ef", 5));
        // "abcdefghij" is longer than the 4-character limit, yet it stays whole, and the break
        // comes at the following space.
        Assert.Equal("abcdefghij\nk", LangManager.CuadrarTexto("abcdefghij k", 4));

        // "DE" gets no size from any label here, which shows the fallback to the mesh's own
        // characterSize.
        Texts("DE");
        var sign = Label("sign", CodigoTexto.rotuloAracne);
        // With autoSetLines off, the 2-character limit is never applied, and the sign text stays
        // one piece.
        sign.autoSetLines = false; sign.maxLineSize = 2;
        var mesh = sign.GetComponent<TextMesh>();
        mesh.characterSize = 7;
        // The two notice labels show fixed texts that do not follow the language. DE still gives
        // the two strings asserted below.
        var on = Label("on", CodigoTexto.avisoWiimoteOn);
        var off = Label("off", CodigoTexto.avisoWiimoteOff);
        Engine.Step();
        // No size for this language: the mesh keeps its own; no wrapping asked: the text stays whole.
        Assert.Equal((7f, LangManager.rotuloAracne), (mesh.characterSize, mesh.text));
        Assert.Equal("Wiimote activado", on.GetComponent<TextMesh>().text);
        Assert.Equal("Wiimote desactivado", off.GetComponent<TextMesh>().text);
        Assert.Empty(Engine.Errors);
    }

    // ---- J32 conversation ----

    [Fact]
    public void J32_a_node_opens_its_notebook_answer_and_its_children_and_the_exit_closes_and_resets()
    {
        // The J32 scene has Alice, a SteamManager and tutorial "tuto_7", which the end of the
        // first talk with Pereza brings in.
        Host.Fresh();
        Cam(); Fx(); AliceIn();
        var steam = Host.Add<SteamManager>("SteamManager");
        var tuto = Tuto("tuto_7");
        var child = Node("hijo", TalkerId.Pereza, 12);
        // "pregunta" has two notebook pages, "a" and "b", stored in slots 30 and 31, and one
        // child, "hijo".
        var ask = Node("pregunta", TalkerId.Pereza, 11, new[] { "a", "b" }, child);
        var exit = Exit();
        // Nodes "cerrada" (id 20) and "de_arpa" (talker Arpa) are set up among the starting nodes,
        // but the test expects neither to be shown for Pereza.
        Panels(ask, Node("otra", TalkerId.Pereza, 13), Node("cerrada", TalkerId.Pereza, 20), Node("de_arpa", TalkerId.Arpa, 0), exit);
        var tp = Conv();
        Engine.RunSeconds(2);

        // After 2 s of start-up the panel is opened for Pereza, and 1 s later it is visible.
        tp.StartCoroutine(tp.Open(TalkerId.Pereza));
        Engine.RunSeconds(1);
        Assert.True(tp.visible);
        // The list shows the starting nodes for Pereza except "cerrada", in order, with the exit
        // last.
        Assert.Equal("pregunta,otra,salir", Shown(tp));

        // Pressing the node sets its conversation flag to "2" while its answer is open. It also
        // sets Pereza's flag 11 to "1" and marks notebook slots 30 and 31 in
        // "libretaConversaciones".
        Press(ask.gameObject);
        Engine.RunSeconds(1);
        Assert.Equal("2", _Flags.GetConversationFlag(TalkerId.Pereza, 11));
        Assert.Equal("1", _Flags.GetPerezaFlag(11));
        Assert.Equal("11", _Flags.GetFlagValue("libretaConversaciones").Substring(30, 2));
        // The notebook path for slot 31 is built from the talker name and the page:
        // "Conversaciones/Pereza/b".
        Assert.Equal("Conversaciones/Pereza/b", _Flags.pathsLibreta[31]);
        var img = GameObject.Find("imgCuaderno");
        // The answer shows its first page as a sprite on "imgCuaderno". The chosen node leaves the
        // list, and its child takes its place before the exit.
        Assert.Equal("a", img.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("otra,hijo,salir", Shown(tp));
        // Each mouse-up on the image moves one page forward. After the last page, its scale drops
        // to (0,0,1).
        img.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1.1f);
        Assert.Equal("b", img.GetComponent<SpriteRenderer>().sprite.name);
        img.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1.1f);
        Assert.Equal(Vector3.forward, img.transform.localScale);

        // The exit closes the panel within 3.2 s and turns off its collider. The open node's flag
        // goes from "2" back to "1".
        Press(exit.gameObject);
        Engine.RunSeconds(3.2f);
        Assert.False(tp.visible);
        Assert.False(tp.GetComponent<Collider2D>().enabled);
        // The assertion below expects the tutorial flag set and exactly one unlock, 19, sent to
        // the SteamManager, and it expects "tuto_7" slid in to x 0.
        Assert.Equal("1", _Flags.GetConversationFlag(TalkerId.Pereza, 11));
        // The first talk with Pereza ends with the paths tutorial.
        Assert.Equal(("true", 19), (_Flags.GetFlagValue("tutoCaminos"), steam.unlocked.Single()));
        Assert.Equal(0, tuto.transform.localPosition.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Conversation_rules_locked_panels_finished_nodes_and_the_last_option()
    {
        // "tutoCaminos" is already true, so finishing this talk does not start the paths tutorial.
        Host.Fresh();
        Cam(); Fx(); AliceIn();
        _Flags.SetFlagValue("tutoCaminos", "true");
        var only = Node("unica", TalkerId.Arpa, 1, new[] { "respuesta" });
        var lc = Panels(Node("hecha", TalkerId.Arpa, 0), only, Exit());
        var tp = Conv();
        // Arpa's node 0 is set to 3 before the panel starts. In the list below it does not appear.
        _Flags.SetConversationFlag(TalkerId.Arpa, 0, 3);
        Engine.RunSeconds(2);
        // Not over the open notebook.
        lc.ShowMe();
        // While the notebook is shown, Open does nothing, and the panel stays hidden. The notebook
        // is then hidden before the second try.
        tp.StartCoroutine(tp.Open(TalkerId.Arpa));
        Engine.RunSeconds(1);
        Assert.False(tp.visible);
        lc.StartCoroutine(lc.HideMe(false));
        Engine.RunSeconds(1.1f);

        tp.StartCoroutine(tp.Open(TalkerId.Arpa));
        Engine.RunSeconds(1);
        // Only "unica" and the exit are offered. "hecha" is left out because its flag is 3.
        Assert.Equal("unica,salir", Shown(tp));
        // Once the answer to the last option is closed only the exit is left, and the panel closes
        // by itself; the finished option (3) stays finished, the taken one is offered again.
        Press(only.gameObject);
        Engine.RunSeconds(1);
        // Closing the single answer page leaves just the exit. Within 2 s the panel has closed
        // without the exit being pressed.
        GameObject.Find("imgCuaderno").SendMessage("MyOnMouseUp");
        Engine.RunSeconds(2);
        Assert.False(tp.visible);
        // The expected value is the stored "conversaciones_1" string as a whole, with "hecha"
        // still at 3.
        Assert.Equal("311", _Flags.GetFlagValue("conversaciones_1"));
        Assert.Empty(Engine.Errors);
    }

    // ---- J33 story triggers ----

    static EventTriggers Trigger(TriggerBehaviour b, int id, float x)
    {
        // Each trigger is named by its id. Its behaviour and id are set while it is inactive, and
        // it is placed at Alice's y of -60.
        var et = Off("trigger" + id).AddComponent<EventTriggers>();
        et.triggerBehaviour = b; et.triggerId = id;
        // Every trigger here shares Alice's y, so only x decides whether she is inside. The edge
        // test shows the zone reaching 50 units each side.
        et.transform.position = new Vector3(x, -60, 0);
        et.gameObject.SetActive(true);
        return et;
    }

    [Fact]
    public void J33_a_trigger_fires_once_when_Alice_enters_its_zone_and_stays_fired_in_the_next_scene()
    {
        Host.Fresh();
        Cam(); Fx();
        var alice = AliceIn();
        Tuto("tuto_1");
        // The trigger at x 500 is 440 units from Alice at x 60, so in the first 0.5 s nothing
        // fires.
        Trigger(TriggerBehaviour.tutoPereza, 2, 500);
        Engine.RunSeconds(0.5f);
        Assert.False(alice.freeze);

        // Moving to x 460 puts Alice 40 units from the trigger, inside its zone. In the same step
        // she is frozen and character 2 of "triggerStatus" becomes '1'.
        alice.transform.position = new Vector3(460, -60, 0);
        Engine.Step();
        Assert.True(alice.freeze);
        Assert.Equal("001000", _Flags.GetFlagValue("triggerStatus").Substring(0, 6));
        // The tutorial finishes sliding in after 2.1 s. One click closes it, and Alice is free 0.6
        // s later.
        Engine.RunSeconds(2.1f);
        Click();
        Engine.RunSeconds(0.6f);
        Assert.False(alice.freeze);
        // Alice leaves the zone at x 100 and comes back to x 500. The trigger does not fire a
        // second time, and she stays free.
        alice.transform.position = new Vector3(100, -60, 0);
        Engine.Step();
        alice.transform.position = new Vector3(500, -60, 0);
        Engine.RunSeconds(0.5f);
        Assert.False(alice.freeze);

        // The next scene's trigger reads that it already fired.
        Engine.Reset();
        // After Engine.Reset the flags are kept, so the new trigger with id 2 reads its '1' and
        // does nothing, even with Alice standing on it at x 60.
        Cam(); Fx();
        alice = AliceIn();
        Tuto("tuto_1");
        // This trigger is placed at Alice's own x, so she starts inside its zone.
        Trigger(TriggerBehaviour.tutoPereza, 2, 60);
        Engine.RunSeconds(0.5f);
        Assert.False(alice.freeze);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Trigger_rules_the_zone_edges_and_the_lectern_and_maze_behaviours()
    {
        Host.Fresh();
        Cam(); Fx();
        var alice = AliceIn();
        Host.Add<SteamManager>("SteamManager");
        Host.Add<statsManager>("StatsManager");
        // Lectern 3 exists before the trigger that brings it out. Its flag "atril_3" reads "false"
        // until the lectern has shown.
        Lectern(3);
        // The trigger with id 4 sits at x 300, so its zone edges are at 250 and 350.
        Trigger(TriggerBehaviour.sacarAtril, 4, 300);
        // The trigger with id 5 sits at x 600, so x 649 lies 49 units away, just inside its zone.
        Trigger(TriggerBehaviour.laberintopereza, 5, 600);
        Engine.Step();
        // Exactly on an edge is outside.
        alice.transform.position = new Vector3(250, -60, 0);
        // At x 250, exactly 50 units from the trigger, Alice is outside, and character 4 of
        // "triggerStatus" stays '0'.
        Engine.Step();
        Assert.Equal('0', _Flags.GetFlagValue("triggerStatus")[4]);
        // At x 251, 49 units away, the trigger fires, and its status character becomes '1'.
        alice.transform.position = new Vector3(251, -60, 0);
        Engine.RunSeconds(3.9f);
        Assert.Equal('1', _Flags.GetFlagValue("triggerStatus")[4]);
        // The lectern flag turns "true" only after about 5 s in all, once the lectern has come
        // out.
        Assert.Equal("false", _Flags.GetFlagValue("atril_3"));
        Engine.RunSeconds(1.2f);
        Assert.Equal("true", _Flags.GetFlagValue("atril_3"));

        alice.transform.position = new Vector3(649, -60, 0);
        Engine.Step();
        // The maze trigger sets Pereza's conversation flags 23, 24 and 25 to 3. It also sends one
        // unlock, 2, to the SteamManager and puts '1' at character 31 of config "flagsProgreso3".
        Assert.Equal("333", string.Concat(new[] { 23, 24, 25 }.Select(i => _Flags.GetConversationFlag(TalkerId.Pereza, i))));
        Assert.Equal(2, GameObject.Find("SteamManager").GetComponent<SteamManager>().unlocked.Single());
        Assert.Equal('1', _Flags.GetConfigStatus("flagsProgreso3")[31]);
        Assert.Empty(Engine.Errors);
    }

    // ---- J34 notebook ----

    [Fact]
    public void J34_the_notebook_opens_turns_its_seen_pages_and_tabs_and_closes()
    {
        // The notebook scene adds a notePad that opens the notebook on mouse-up. It also adds
        // keyControllers, which lets Return open the notebook.
        Host.Fresh();
        Cam(); Fx();
        var alice = AliceIn();
        var lc = Panels();
        // Next, previous and quit are extra buttons on the same controller, and each has page 0
        // and id 0.
        var next = Btn(lc, LibretaBtnBeh.next); var prev = Btn(lc, LibretaBtnBeh.previous); var quit = Btn(lc, LibretaBtnBeh.quit);
        // The pad's panel is the inventory panel that Panels created by name.
        var pad = Off("notePad").AddComponent<notePad>();
        pad.panel = GameObject.Find("panel"); pad.glow = new GameObject("glow", typeof(MeshRenderer));
        pad.gameObject.SetActive(true);
        Host.Add<keyControllers>("keys");
        // Of the 135 characters, only 0, 7 and 8 are '1', so pages 0, 7 and 8 count as seen.
        _Flags.SetFlagValue("libretaConversaciones", "1000000110" + new string('0', 125));
        Engine.RunSeconds(1);

        // Opening parents the notebook under the camera and sets Alice's inMiniGame. The page
        // counter starts at "1 / 58".
        pad.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(0.5f);
        Assert.True(lc.visible);
        Assert.True(alice.inMiniGame);
        Assert.Equal("camera", lc.transform.parent.name);
        Assert.Equal("1 / 58", lc.textBox.text);
        // Tab pages 0, 2 and 7: page 2 has not been seen, so only its tab is hidden.
        Assert.Equal(new[] { true, false, true }, lc.pestanyas.Select(t => t.gameObject.activeSelf));

        // Next skips the unseen pages 1 to 6 and lands on page index 7, shown as "8 / 58". There
        // the page-7 tab becomes selected.
        next.SendMessage("MyOnMouseDown");
        Engine.RunSeconds(1.1f);
        // The top sheet takes the sprite named for page 7.
        Assert.Equal("8 / 58", lc.textBox.text);
        Assert.Equal("libelula_telarana", lc.hojaSuperior.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(lc.pestanyas[2].selected);
        next.SendMessage("MyOnMouseDown");
        Engine.RunSeconds(1.1f);
        next.SendMessage("MyOnMouseDown");
        Engine.RunSeconds(1.1f);
        // Page 8 is the last one seen, so a third next stays on page 8.
        Assert.Equal(8, lc.actPage);
        prev.SendMessage("MyOnMouseDown");
        Engine.RunSeconds(1.1f);
        // Previous goes back to the seen page 7.
        Assert.Equal(7, lc.actPage);
        lc.pestanyas[0].SendMessage("MyOnMouseDown");
        Engine.RunSeconds(1.1f);
        // Clicking a tab jumps to its page and moves the selection from the old tab to the new
        // one.
        Assert.Equal((0, true, false), (lc.actPage, lc.pestanyas[0].selected, lc.pestanyas[2].selected));

        // Quit hides the notebook and takes it out from under the camera. Alice stays in the
        // mini-game for about one more second.
        quit.SendMessage("MyOnMouseDown");
        Engine.RunSeconds(0.5f);
        Assert.False(lc.visible);
        Assert.Null(lc.transform.parent);
        Assert.True(alice.inMiniGame);
        Engine.RunSeconds(1);
        Assert.False(alice.inMiniGame);

        // Return opens the notebook through keyControllers.
        Key(KeyCode.Return);
        Assert.True(lc.visible);
        lc.StartCoroutine(lc.HideMe(false));
        Engine.RunSeconds(1.1f);
        // The collar used on Alice herself.
        alice.SendMessage("MSGUse", "Alice/60/-60/1/icon_collar");
        // The message string, with slashes between its parts, names Alice as the target and the
        // collar icon as the item. Using the collar on Alice opens the notebook.
        Engine.RunSeconds(1);
        Assert.True(lc.visible);
        Assert.Empty(Engine.Errors);
    }

    // ---- J35 drawing ----

    // The drawing sheet: a 4x2 quad in front of the camera whose 40x20 texture the pencil inks.
    static libreta_pinta Sheet(libretaController lc)
    {
        // The BoxCollider gives the sheet a surface that screen points can hit. The drawing is
        // read from the quad's texture.
        var hoja = new GameObject("hoja_pinta", typeof(MeshRenderer), typeof(BoxCollider));
        // The sheet stands 10 units in front of the camera, so mouse positions map onto the quad.
        hoja.transform.position = new Vector3(0, 0, 10);
        hoja.transform.localScale = new Vector3(4, 2, 1);
        // The texture is 40x20 texels, 800 in all, and Inked reads each of them.
        hoja.GetComponent<Renderer>().material.mainTexture = new Texture2D(40, 20);
        // drawObj is deactivated before libreta_pinta is added. Its sheet and colours are then in
        // place before it starts.
        lc.drawObj.gameObject.SetActive(false);
        var p = lc.drawObj.gameObject.AddComponent<libreta_pinta>();
        // An inked texel has alpha above 0. The erase colour has alpha 0, so erased texels count
        // as empty.
        p.hoja = hoja.transform; p.inkColor = Color.black; p.deleteColor = new Color(0, 0, 0, 0);
        lc.drawObj.gameObject.SetActive(true);
        return p;
    }

    /// <summary>
    /// A texel at column x and row y gets index x + 40*y. Texel (5,17), for example, gives 685, so
    /// i % 40 is the column and i / 40 the row.
    /// </summary>
    static int[] Inked(libreta_pinta p)
    {
        var tex = (Texture2D)p.hoja.GetComponent<Renderer>().material.mainTexture;
        // Texels are read from the texture in CPU memory, so this reads whatever the pencil last
        // wrote there.
        return Enumerable.Range(0, 800).Where(i => tex.GetPixel(i % 40, i / 40).a > 0).ToArray();
    }

    /// <summary>
    /// The camera and fxPlayer come first, then the statsManager and Alice, and the panels last.
    /// </summary>
    static libretaController Notebook()
    {
        Cam(); Fx();
        Host.Add<statsManager>("StatsManager");
        AliceIn();
        return Panels();
    }

    // A stroke on the sheet from screen x to screen x2 at screen y.
    static void Stroke(float x, float x2, float y)
    {
        // Pressing and moving take separate frames, so the sheet sees a press at x and then a drag
        // to x2 on the same row.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.mousePosition = new Vector3(x2, y, 0);
        Engine.Step();
        // The release takes its own frame, which ends the stroke before the next one starts.
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    static libreta_pinta_ico_lapiz Tool(libreta_pinta sheet, bool eraser)
    {
        // The pencil and the eraser are the same component. soyGoma decides which one a mouse-up
        // selects.
        var t = Off("tool" + eraser, typeof(MeshRenderer)).AddComponent<libreta_pinta_ico_lapiz>();
        t.controller = sheet; t.soyGoma = eraser;
        t.gameObject.SetActive(true);
        return t;
    }

    [Fact]
    public void J35_pencil_eraser_and_clear_change_the_sheet_and_the_drawing_is_saved_with_the_game()
    {
        Host.Fresh();
        // The drawing is saved under the current location, "arbol", so the location is set before
        // anything is built.
        _Flags.SetFlagValue("location", "arbol");
        // Only page 0 counts as seen, so the tab for page 0 is the one used to leave the drawing.
        _Flags.SetFlagValue("libretaConversaciones", "1" + new string('0', 134));
        var lc = Notebook();
        var sheet = Sheet(lc);
        var pencil = Tool(sheet, false); var eraser = Tool(sheet, true);
        var clear = Off("borrar", typeof(MeshRenderer)).AddComponent<libreta_pinta_ico_borrar>();
        clear.controller = sheet; clear.gameObject.SetActive(true);
        // This button has no page. Pressing it switches the notebook from pages to the drawing
        // sheet.
        var draw = Btn(lc, LibretaBtnBeh.goToDrawing);
        Engine.RunSeconds(1);
        lc.ShowMe();
        // The notebook is shown first. Opening the drawing then scales drawObj to one within 1.1
        // s.
        draw.SendMessage("MyOnMouseDown");
        Engine.RunSeconds(1.1f);
        Assert.Equal(Vector3.one, lc.drawObj.localScale);

        // The sheet spans screen x 358..666 and y 307..461 (texel 2.6 px wide).
        Stroke(400, 600, 340);
        // A horizontal stroke of 200 screen pixels inks between 8 and 10 texels.
        Assert.InRange(Inked(sheet).Length, 8, 10);
        // Selecting the eraser and stroking at x 420 removes texels at the left end. The texels
        // left are all at column 14 or more.
        eraser.SendMessage("MyOnMouseUp");
        Stroke(420, 420, 340);
        int[] left = Inked(sheet);
        Assert.True(left.Length > 0 && left.All(i => i % 40 >= 14));
        // Clear empties the whole texture at once, and no texel stays inked.
        clear.SendMessage("MyOnMouseUp");
        Assert.Empty(Inked(sheet));
        // The pencil is selected again, and a stroke at screen y 440 inks texels, all of them in
        // row 17.
        pencil.SendMessage("MyOnMouseUp");
        Stroke(380, 640, 440);
        int[] drawing = Inked(sheet);
        Assert.All(drawing, i => Assert.Equal(17, i / 40));

        // Back to the pages: the drawing is saved with the game and read back by the next sheet.
        lc.pestanyas[0].SendMessage("MyOnMouseDown");
        // Going back to a page hides the drawing by scaling drawObj to zero.
        Engine.RunSeconds(1.1f);
        Assert.Equal(Vector3.zero, lc.drawObj.localScale);
        // Save stores the flags and the drawing. Clearing _Flags.libreta afterwards means the
        // drawing can come back only from what was saved.
        _Flags.Save();
        _Flags.libreta = "";
        // After the reset, Continue loads the saved game, and then a new sheet is built. On its
        // first step the sheet shows exactly the saved texels.
        Engine.Reset();
        lc = Notebook();
        _Flags.Continue();
        var again = Sheet(lc);
        Engine.Step();
        Assert.Equal(drawing, Inked(again));
        Assert.Empty(Engine.Errors);
    }

    // ---- J36 lectern and sign ----

    static atril Lectern(int id)
    {
        // A lectern needs a renderer, a tween and a 2D collider, and its text is a Label with code
        // atril.
        var at = Off("atril_obj", typeof(MeshRenderer), typeof(DTween), typeof(BoxCollider2D)).AddComponent<atril>();
        at.atrilId = id; at.texto = Label("atrilTexto", CodigoTexto.atril);
        // The scale (2,2,1) is the lectern's full size. The tests expect it back once the lectern
        // is out.
        at.transform.localScale = new Vector3(2, 2, 1);
        at.gameObject.SetActive(true);
        return at;
    }

    [Fact]
    public void J36_the_lectern_comes_out_once_and_shows_its_hint_and_the_sign_fades_in_and_out()
    {
        Host.Fresh();
        var at = Lectern(7);
        var sign = Shown<rotulo>("rotulo");
        sign.texto = Label("rotuloTexto", CodigoTexto.rotuloPereza);
        Engine.Step();
        // With "atril_7" not yet true, the first step shrinks the lectern to zero scale and turns
        // its collider off.
        Assert.Equal(Vector3.zero, at.transform.localScale);
        Assert.False(at.GetComponent<Collider2D>().enabled);

        // Show grows the lectern back to (2,2,1) within 1.6 s, turns on its collider and sets
        // "atril_7" to "true". Its hint text is then at full alpha.
        at.StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
        Engine.RunSeconds(1.6f);
        Assert.Equal(new Vector3(2, 2, 1), at.transform.localScale);
        Assert.True(at.GetComponent<Collider2D>().enabled);
        Assert.Equal("true", _Flags.GetFlagValue("atril_7"));
        Assert.Equal(1, Alpha(at.texto));
        // The hint stays up for a while and has faded to 0 within 7 more seconds.
        Engine.RunSeconds(7);
        Assert.Equal(0, Alpha(at.texto));

        // With argument 1, the sign and its text reach alpha 1 within 1.2 s. Within 3 more seconds
        // both are back at 0.
        sign.StartCoroutine(GameObject.Find("rotulo").GetComponent<rotulo>().ShowRotulo(1));
        Engine.RunSeconds(1.2f);
        Assert.Equal((1f, 1f), (Alpha(sign), Alpha(sign.texto)));
        Engine.RunSeconds(3);
        Assert.Equal((0f, 0f), (Alpha(sign), Alpha(sign.texto)));

        // Next scene: the lectern that is out stays out, and Alice looking at it shows the hint.
        Engine.Reset();
        // Engine.Reset keeps "atril_7" as "true", so after its first step the new lectern keeps
        // its full scale.
        at = Lectern(7);
        Engine.Step();
        Assert.Equal(new Vector3(2, 2, 1), at.transform.localScale);
        // ShowText alone brings the hint to alpha 1 within 0.6 s.
        at.StartCoroutine(at.ShowText());
        Engine.RunSeconds(0.6f);
        Assert.Equal(1, Alpha(at.texto));
        Assert.Empty(Engine.Errors);
    }

    // ---- J37 loading screen and sound ----

    [Fact]
    public void J37_loading_tip_and_fades_music_crossfade_song_unlock_and_fx_channels()
    {
        Host.Fresh();
        Texts("ES");
        Cam(); Fx();
        // The loading screen is parented under an object named "Background".
        var ls = Off("loadingScreen", typeof(MeshRenderer), typeof(DTween));
        ls.transform.parent = new GameObject("Background").transform;
        var l = ls.AddComponent<loadingScreen>();
        // The tip, the cat and the loading camera are set before activation. The camera is what
        // the screen turns on and off.
        l.tipText = Shown<TextMesh>("tip"); l.cat = Shown<DTween>("cat"); l.cameras = new[] { new GameObject("loadCam").AddComponent<Camera>() };
        // Tips are wrapped to 20 characters with the same CuadrarTexto rule the labels use.
        l.maxLineSize = 20;
        ls.SetActive(true);
        var mp = Host.Add<musicPlayer>("_musicPlayer");
        Engine.Step();
        var music = Off("music").AddComponent<_Music>();
        // Both clips in the mix are 10 s long, and song id 3 is set to unlock.
        music.mix = new[] { Clip(10), Clip(10) }; music.unlockableMusicIds = new[] { 3 };
        music.gameObject.SetActive(true);

        // Within 1.1 s of showing, the tip is filled, the loading camera is on and the screen is
        // at alpha 1.
        l.StartCoroutine(l.ShowLoadingScreen());
        Engine.RunSeconds(1.1f);
        Assert.Equal(LangManager.CuadrarTexto(LangManager.GetRandomTip(), 20), l.tipText.text);
        Assert.True(l.cameras[0].enabled);
        Assert.Equal(1, Alpha(l));
        // Hiding turns the camera off, fades the screen to 0 and empties the tip text within 1.6
        // s.
        l.StartCoroutine(l.HideLoadingScreen());
        Engine.RunSeconds(1.6f);
        Assert.Equal((false, 0f, ""), (l.cameras[0].enabled, Alpha(l), l.tipText.text));

        // The music player has at least two AudioSources. The first mix plays on source 1 at a
        // volume above 0.05.
        var src = mp.GetComponents<AudioSource>();
        Assert.Equal(music.mix[0], src[1].clip);
        Assert.True(src[1].isPlaying && src[1].volume > 0.05f);
        // Song id 3 sets character 3 of config "canciones", which gives "0001". It also sets
        // "anysongunlocked" to "true".
        Assert.Equal("0001", _Flags.GetConfigStatus("canciones").Substring(0, 4));
        Assert.Equal("true", _Flags.GetConfigStatus("anysongunlocked"));
        // newMix takes a UnityScript Array of clips, here one clip of 5 s.
        var mix = new UnityScript.Lang.Array();
        mix.push(Clip(5));
        // Within 5 s the new mix plays on source 0, and source 1 has stopped, so the two sources
        // have swapped.
        mp.newMix(mix);
        Engine.RunSeconds(5);
        Assert.True(src[0].isPlaying && src[0].volume > 0.1f);
        Assert.False(src[1].isPlaying);

        // The 1 s clip is played three times: plain, placed at pos 1, and as a loop whose channel
        // number comes back.
        var a = Clip(1);
        fxPlayer.Play(a);
        fxPlayer.Play(a, 1f);
        int loop = fxPlayer.PlayLoop(a);
        // Each sound takes the next free channel; the one placed at pos 1 stands at the right edge.
        var ch = fxPlayer.sCanal;
        // The three sounds sit on consecutive channels, wrapping past 15: the two one-shot sounds
        // on the two channels before the loop's. If the loop is on 1, for example, they sit on 15
        // and 0.
        Assert.Equal(new[] { (loop + 14) % 16, (loop + 15) % 16, loop }, Enumerable.Range(0, 16).Where(i => ch[i].audio.isPlaying));
        // The sound placed at pos 1 stands at the world x of screen point (1024, 384), the right
        // edge used here.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(1024, 384, 0)).x, ch[(loop + 15) % 16].transform.position.x);
        Engine.RunSeconds(1.1f);
        // After 1.1 s the two one-shot sounds of 1 s have ended, and only the loop still plays.
        Assert.Equal(new[] { loop }, Enumerable.Range(0, 16).Where(i => ch[i].audio.isPlaying));
        // After StopLoop the assertion expects channel 2 to be silent.
        fxPlayer.StopLoop(loop);
        Assert.False(ch[2].audio.isPlaying);
        // With every channel busy a new sound takes the channel at the cursor instead of waiting.
        for (int i = 0; i < 16; i++) fxPlayer.Play(a);
        // The 16 plays fill every channel. Play runs on a worker thread and must return within
        // 1000 ms, so it does not wait for a channel to free up.
        Assert.True(System.Threading.Tasks.Task.Run(() => fxPlayer.Play(Clip(2))).Wait(1000));
        // Exactly one channel plays the 2 s clip, so the new sound replaced a single channel.
        Assert.Single(ch, c => c.audio.isPlaying && c.audio.clip.length == 2);
        Assert.Empty(Engine.Errors);
    }

    // ---- J38 scripted events ----

    [Fact]
    public void J38_an_event_named_by_a_button_opens_Pereza_s_dialog_and_the_bedroom_runs_its_timed_events()
    {
        Host.Fresh();
        Cam(); Fx();
        var alice = AliceIn();
        // Pereza's animation has "dormir" and "bostezar" clips and two 1 s sounds.
        var pereza = Off("puppet_pereza").AddComponent<Pereza>();
        pereza.animationController = Anim("pereza_anim", "dormir", "bostezar");
        pereza.fx = new[] { Clip(1), Clip(1) };
        pereza.gameObject.SetActive(true);
        // The button calls "EventoSuelta" on the eventos object by name. A node with id 49 and the
        // exit are ready in the conversation panel.
        var ev = Host.Add<eventos>("eventos");
        Panels(Node("n49", TalkerId.Pereza, 49), Exit());
        var btn = Off("boton", typeof(BoxCollider2D)).AddComponent<RunFunctionOnMouse>();
        btn.funcObject = ev.gameObject; btn.functionToRun = "EventoSuelta";
        btn.gameObject.SetActive(true);
        Engine.RunSeconds(2);
        // Within 1 s of the mouse-up, the conversation panel is visible and offers "n49" and the
        // exit.
        btn.SendMessage("MyOnMouseUp");
        Engine.RunSeconds(1);
        Assert.True(Conv().visible);
        Assert.Equal("n49,salir", Shown(Conv()));

        // The bedroom: its events run by name at their times, counted from 2 s after the start.
        Engine.Reset();
        // This scene is built again after Engine.Reset, so nothing from the Pereza scene is in it.
        Cam(); Fx();
        alice = AliceIn();
        // The controller looks up "object_jukebox" by name, so the scene needs an object with that
        // name.
        new GameObject("object_jukebox");
        // The controller is built inactive, so all its fields are set before it starts.
        var d = Off("Controller").AddComponent<controladorDormitorio>();
        d.fx = new[] { Clip(0.5f), Clip(0.5f), Clip(0.5f), Clip(0.5f) };
        d.continueBtn = new GameObject("continuar"); d.opciones = new GameObject("opciones").transform; d.bg = new GameObject("bg").transform;
        d.cartelesIntro = new DTween[0]; d.objDia = new GameObject("dia").transform; d.objNoche = new GameObject("noche").transform;
        d.aliceCama = new GameObject("aliceCama", typeof(MeshRenderer)); d.aliceBrazo = new GameObject("aliceBrazo", typeof(MeshRenderer));
        d.puerta = Anim("puerta", "abrir", "cerrar"); d.armario = Anim("armario", "abrir", "cerrar");
        // The tutorial "tuto_dedo" has no texts, so a single click closes it.
        d.tutoDedo = Tuto("tuto_dedo");
        // Each event is a method name with a time. The times count from 2 s after start, so
        // AbrirPuerta runs at 3 s, SacarTutoDedo at 4 s and AbrirArmario at 5 s.
        d.events = new[] { ("AbrirPuerta", 1f), ("SacarTutoDedo", 2f), ("AbrirArmario", 3f) }
            .Select(e => new eventSecuence { @event = e.Item1, time = e.Item2 }).ToArray();
        d.gameObject.SetActive(true);
        // One step after activation Alice is frozen.
        Engine.Step();
        Assert.True(alice.freeze);
        // By 3.1 s the door plays "abrir", and its first sound plays on the first busy fx channel.
        Engine.RunSeconds(3.1f);
        Assert.Equal("abrir", d.puerta.GetAniName());
        Assert.Equal(d.fx[0], fxPlayer.sCanal.First(c => c.audio.isPlaying).audio.clip);
        // By 6.1 s the tutorial has slid in to x 0 and the wardrobe plays "abrir".
        Engine.RunSeconds(3);
        Assert.Equal(0, d.tutoDedo.transform.localPosition.x);
        Assert.Equal("abrir", d.armario.GetAniName());
        Engine.RunSeconds(1);
        // About 2 s after the last event, the options are at scale 1.5 on x and the background at
        // 100.
        Assert.Equal((1.5f, 100f), (d.opciones.localScale.x, d.bg.localScale.x));
        // One click closes the tutorial, and within 0.6 s Alice is free.
        Click();
        Engine.RunSeconds(0.6f);
        Assert.False(alice.freeze);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J38_EventAtenea_writes_nothing_past_the_end_of_Atenea_s_conversations()
    {
        Host.Fresh();
        var ev = Host.Add<eventos>("eventos");
        var btn = Off("boton", typeof(BoxCollider2D)).AddComponent<RunFunctionOnMouse>();
        // The button calls "EventAtenea" by name on the eventos object.
        btn.funcObject = ev.gameObject; btn.functionToRun = "EventAtenea";
        btn.gameObject.SetActive(true);
        Engine.Step();
        // The flag is read before the click and compared afterwards, so any change at all fails
        // the test.
        string before = _Flags.GetFlagValue("conversaciones_2");
        btn.SendMessage("MyOnMouseUp");
        Assert.Equal(before, _Flags.GetFlagValue("conversaciones_2"));
        Assert.Empty(Engine.Errors);
    }
}
