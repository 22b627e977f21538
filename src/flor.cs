/*
 * Clickable flower: MyOnMouseUp starts PlaySound, which plays fxNota and the "toca" animation for
 * 1.6 s before switching to "valanceo". Unless soyDelLaberinto is set, a click also does three
 * things: while miniGameFloresTerminado is "false" it sends Power to piezaPuente and Nota(nota) to
 * its parent, it updates Pereza conversation flags, and it walks Alice back if she stands right of
 * x = 600. MyOnMouseEnter forwards ShowEffect to effect, and CheckPosition waits for Alice to stop
 * before forcing orientation 90.
 */
using UnityEngine;
using System.Collections;

public class flor : MonoBehaviour
{
    public AudioClip fxNota;
    public int nota;
    public GameObject piezaPuente;
    public Transform ani;
    public Transform effect;

    private animation sAni;
    public bool soyDelLaberinto;

    // Use this for initialization
    public virtual void Start()
    {
        Vector3 position = effect.position;
        position.z = -2000;
        effect.position = position;
        sAni = ani.GetComponent<animation>();
    }

    public virtual IEnumerator PlaySound()
    {
        fxPlayer.Play(fxNota, transform);
        sAni.Stop(true); sAni.Play("toca"); yield return new WaitForSeconds(1.6f); sAni.Play("valanceo");
    }

    public virtual void MyOnMouseEnter()
    {
        effect.gameObject.SendMessage("ShowEffect");
    }

    public virtual IEnumerator CheckPosition()
    {
        Alice _alice = GameObject.Find("Alice").GetComponent<Alice>();

        while (_alice.going) yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);
        _alice.ForceOrientation(90);
    }

    public virtual IEnumerator MyOnMouseUp()
    {
        StartCoroutine(PlaySound());
    	
        // Flowers flagged soyDelLaberinto only play their note and animation.
        if (soyDelLaberinto) yield break;
        
        Alice _alice = GameObject.Find("Alice").GetComponent<Alice>();

        if (_Flags.GetFlagValue("miniGameFloresTerminado") == "false")
        {
        	piezaPuente.SendMessage("Power");
        	transform.parent.SendMessage("Nota", nota);
        }
        
        // The first branch runs while flag 1 is still "0", so the second branch can only fire on a
        // later click.
        if (_Flags.GetConversationFlag(TalkerId.Pereza, 1) == "0")
        {
            _Flags.SetConversationFlag(TalkerId.Pereza, 1 , 1);
            _Flags.SetConversationFlag(TalkerId.Pereza, 16 , 1);
        }
        else if (_Flags.GetPerezaFlag(18) == "1" && _Flags.GetFlagValue("florDespierta") == "true") // floresdespierta == true
        {
            _Flags.SetConversationFlag(TalkerId.Pereza, 17, 1);
            _Flags.SetConversationFlag(TalkerId.Pereza, 16, 3);
            _Flags.SetConversationFlag(TalkerId.Pereza, 18, 3);
        }
        
        if (_alice.transform.position.x > 600f)
        {
            _alice.FreezeMiniGame();
            _alice.WalkTo(new Vector3(600f, -700f, 0f), false);
            while (_alice.going) yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.1f);
            _alice.SetLRScale(1);
            _alice.UnFreezeMiniGame();
        }
    }
}
