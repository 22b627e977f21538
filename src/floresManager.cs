using UnityEngine;
using System.Collections;

public class floresManager : MonoBehaviour
{
    public int secuenciaPos = 0;
    private int[] secuencia = new int[] { 1, 2, 3, 4, 5 };
    public rotulo rotuloFondo;
    
    private Alice sAlice;

	// Use this for initialization
	public virtual void Start ()
	{
        if (_Flags.GetFlagValue("libelulaArpa") == "0") StartCoroutine(rotuloFondo.ShowRotulo(13));
        var aliceObject = GameObject.FindWithTag("Alice");
		if (aliceObject) sAlice = aliceObject.GetComponent<Alice>();
		CheckFlorDespierta();
	}
	
	public virtual void CheckFlorDespierta()
    {
        if (_Flags.GetFlagValue("florDespierta") == "true")
        {
            // Si la flor está despierta, quitamos la flor glitch y ponemos la flor bonita
            GameObject.Find("flor5_dummy").renderer.enabled = true;
            GameObject.Find("flor5").GetComponent<Collider2D>().enabled = true;
            GameObject.Find("object_florVolcan").SetActive(false);
        }
    }

	public virtual IEnumerator Nota(int nota)
	{
		// After a full match secuenciaPos stays at the length, so later notes are ignored.
		if (secuenciaPos < secuencia.Length)
		{
			// A note equal to the first entry always restarts the match at position 1, even in
			// mid-sequence; wrong notes reset to 0.
			if (nota == secuencia[0]) secuenciaPos = 1;
			else if (nota == secuencia[secuenciaPos])
			{
				secuenciaPos++;
				if (secuenciaPos == secuencia.Length)
				{
					// Alice stays frozen across the waits while flags, progress, the achievement
					// and the hint are set.
					sAlice.Freeze();
					yield return new WaitForSeconds(1.0f);
                    _Flags.SetConversationFlag(TalkerId.Pereza, 1, 3);
					_Flags.SetFlagValue("miniGameFloresTerminado", "true");
                    GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(30);
                    _Flags.GetAchievement(_Flags.ACH_FLORES);
		            // Mostramos el atril con lo de buscar el telefono
		            StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
					// aparece libelula (si te has perdido, la pistita va en atril)
					yield return new WaitForSeconds(2);
					// The dragonfly is woken 2 s after the hint appears, and Alice is freed 2 s
					// later.
					GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour();
					yield return new WaitForSeconds(2);
					sAlice.UnFreeze();
				}
			}
			else secuenciaPos = 0; // empezar de cero
		}
	}
}
