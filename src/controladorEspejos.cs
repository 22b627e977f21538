/*
 * Sets up the mirror room from a saved flag and, once the mask is placed, wakes the Mentira
 * animation, opens every eye and picks one eye as the correct one. Start either leaves the paths
 * hidden and Mentira asleep, or restores the finished state with the eyes already open.
 * ColocarMascara saves the flag that makes a later Start take the second branch. ActivarOjos and
 * Start both call SetRandomEspejo, which shares the chosen index with the eyes and with
 * _Flags.espejoElegido.
 */
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class controladorEspejos : MonoBehaviour
{
	private bool mascaraColocada;
	public GameObject[] caminos;
	public int caminoBueno;
	public Mentira anmMentira;
	public ojoEspejo[] ojos;
	public actionEspejo[] travels;
	public GameObject[] actions;
	public rotulo rotuloFondo;
	private bool ojosActivos;
	
	public virtual void ColocarMascara()
	{
		_Flags.SetConversationFlag(TalkerId.Pereza, 44, 3);
		mascaraColocada = true;
		StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(0));
		// The saved flag makes Start restore the open state on a later load instead of putting
		// Mentira back to sleep.
		_Flags.SetFlagValue("mascaraColocada", "true");
		StartCoroutine_Auto(anmMentira.CambiarEstado(mentiraFSB.despertar));
	}
	
	public virtual void ActivarOjos()
	{
		// The guard means the eyes open and a new correct eye is drawn only on the first call.
		if (ojosActivos)
		{
			return;
		}
		ojosActivos = true;
		SetRandomEspejo();
		for (int i = 0; i < ojos.Length; i++)
		{
			StartCoroutine_Auto(ojos[i].CambiarEstado(ojoFSB.abrir));
		}
		ActivarCaminos();
	}
	
	public virtual void Start()
	{
		_Flags.SetConversationFlag(TalkerId.Pereza, 8, 1);
		_Flags.SetConversationFlag(TalkerId.Pereza, 44, 1);
		GameObject.Find("whiteFade").GetComponent<DTween>().Alpha(1f, 0f, 0f, CurveType.quad);
		GameObject.Find("whiteFade").transform.localScale = new Vector3(100f, 100f, 1f);
		mascaraColocada = _Flags.GetFlagValue("mascaraColocada") == "true";
		if (!mascaraColocada)
		{
			DesactivarCaminos();
			StartCoroutine_Auto(anmMentira.CambiarEstado(mentiraFSB.dormir));
		}
		else
		{
			StartCoroutine_Auto(anmMentira.CambiarEstado(mentiraFSB.mostrarEspejos));
			ActivarCaminos();
			SetRandomEspejo();
			for (int i = 0; i < ojos.Length; i++)
			{
				// Eyes go straight to the open state, skipping the opening animation that
				// ActivarOjos plays.
				StartCoroutine_Auto(ojos[i].CambiarEstado(ojoFSB.abierto));
			}
		}
		if (_Flags.GetFlagValue("entry") == "atalayaInterior")
		{
			StartCoroutine_Auto(GameObject.Find("atril_obj").GetComponent<atril>().Show());
		}
	}
	
	public virtual void ActivarCaminos()
	{
		for (int i = 0; i < caminos.Length; i++)
		{
			actions[i].SetActive(true);
		}
	}
	
	public virtual void DesactivarCaminos()
	{
		for (int i = 0; i < caminos.Length; i++)
		{
			actions[i].SetActive(false);
		}
	}
	
	public virtual void SetRandomEspejo()
	{
		// With int arguments the upper bound is excluded, so elegido is 0 to 4 and ojos needs at
		// least five entries.
		int elegido = Random.Range(0, 5);
		for (int i = 0; i < ojos.Length; i++)
		{
			// Every eye learns the chosen index so that a non-chosen eye can turn its pupil toward
			// it.
			ojos[i].ojoCorrecto = elegido;
			ojos[i].soyElElegido = false;
		}
		ojos[elegido].soyElElegido = true;
		_Flags.espejoElegido = elegido;
	}
	
	public virtual void Main()
	{
	}
}
