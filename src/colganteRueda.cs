/*
 * Acts as the reset button for the three-wheel puzzle. Each frame it reads the positions of the
 * three rueda wheels, and when all three are at 0 it plays the win sequence once. Pressing the
 * button spins every wheel back to its start. Start removes the button when the pendant flag is
 * "false" and leaves it inert unless the libelulaArpa flag is "4". Being inert only blocks clicks,
 * so the win check still runs.
 */
using UnityEngine;

using System;

using System.Collections;


[Serializable]
public class colganteRueda : MonoBehaviour {
    public AudioClip[] sounds;

    public GameObject ruedaG;
    public GameObject ruedaM;
    public GameObject ruedaP;
    public GameObject fx;

    private rueda ruedaGs;
    private rueda ruedaMs;
    private rueda ruedaPs;

    private bool finalizado;
    public Vector3 ruedasPos;

    private bool _active = true;

    public virtual void Start() {
        if (_Flags.GetFlagValue("colganteColocadoRueda") == "false") Destroy(gameObject);
        else if (_Flags.GetFlagValue("libelulaArpa") != "4") _active = false;
        ruedaGs = ruedaG.GetComponent<rueda>();
        ruedaMs = ruedaM.GetComponent<rueda>();
        ruedaPs = ruedaP.GetComponent<rueda>();
    }

    public virtual void Update() {
        // Mirrors ruedaG, ruedaM and ruedaP into the public field's x, y and z.
        ruedasPos.x = ruedaGs.position;
        ruedasPos.y = ruedaMs.position;
        ruedasPos.z = ruedaPs.position;

        // finalizado latches, so the win coroutine starts only once even though the wheels stay at
        // 0.
        if (ruedaGs.position == 0 && ruedaMs.position == 0 && ruedaPs.position == 0 && !finalizado) {
            finalizado = true;
            StartCoroutine(fin());
        }
    }

    public IEnumerator fin() {
        print("juego terminado");
        yield return new WaitForSeconds(1);
        fxPlayer.Play(sounds[0]);
        GameObject.Find("camera").GetComponent<camera>().HideAvisoMando();
        GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(24);
        _Flags.GetAchievement(_Flags.ACH_RUEDAS);
        StartCoroutine(GameObject.Find("loaderFinal").GetComponent<loaderFinal>().Show());
        _Flags.SetConversationFlag(TalkerId.Pereza, 7, 3);
    }

    public virtual void MyOnMouseEnter() {
	    if (!_active) return;
        fx.SendMessage("ShowEffect");
    }

    public virtual void MyOnMouseDown() {
        if (!_active) return;
        // Press feedback shrinks the button to 95% and darkens it; MyOnMouseUp restores both.
        transform.localScale = new Vector2(0.95f, 0.95f);
        GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f);
    }

    public virtual void MyOnMouseUp() {
        if (!_active) return;
        fxPlayer.Play(sounds[1]);
        transform.localScale = new Vector2(1, 1);
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
        ruedaGs.Reset();
        ruedaMs.Reset();
        ruedaPs.Reset();
    }
}
