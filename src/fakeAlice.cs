/*
 * Runs a balance minigame: Empujar adds to a balance value, and while that value stays inside
 * margenesEquilibrio the character climbs and the ropes scroll down. Past that inner range the
 * walking sprites swap to a tottering animation. Past margenesEquilibrioCaida the fall plays, a
 * loading screen shows and ResetLevel runs two seconds later. Reaching endPos records completion
 * flags and an achievement, then travels to the next scene. Either outcome clears inGame, which
 * stops pushes and the end checks, though climbing itself checks only the balance.
 */
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class fakeAlice : MonoBehaviour
{
	public float speed = 5f;
	public float equilibrio;
	public float endPos;
	private bool inGame;
	public Vector2 margenesEquilibrio = new Vector2(-30f, 30f);
	public Vector2 margenesEquilibrioCaida = new Vector2(-200f, 200f);
	public Transform cuerdas;
	public float cuerdaspeed = 2f;
	public animation piernas;
	private int piernasFSM;
	public animation torso;
	public animation caida;
	public Transform cabeza;
	public Transform caidaMirror;

	/// <summary>
	/// Head tilt in degrees for the tottering animation, indexed by caida.f, so that value must
	/// stay within 0 to 16.
	/// </summary>
	private int[] inclinacionesCabeza = new int[17]
	{
		8, 9, 9, 10, 10, 12, 13, 15, 16, 15, 13, 12, 10, 10, 9, 9, 8
	};
	
	private bool tambaleando;
	
	public virtual void Start()
	{
		equilibrio = 0f;
		inGame = true;
	}
	
	public virtual void Empujar(float _empuje)
	{
		if (inGame)
		{
			// The push is scaled by frame time, so a push of 10 applied every frame for one second
			// adds about 10 to the balance.
			equilibrio += _empuje * Time.deltaTime;
		}
	}
	
	public virtual void Update()
	{
		if ((equilibrio > margenesEquilibrio.x) && (equilibrio < margenesEquilibrio.y))
		{
			float y = transform.position.y + (Time.deltaTime * speed);
			Vector3 position = transform.position;
			position.y = y;
			transform.position = position;
			// The ropes stop once their local y passes -2000.
			if (cuerdas.localPosition.y > -2000f)
			{
				float cuerdasY = cuerdas.localPosition.y - (Time.deltaTime * cuerdaspeed);
				Vector3 cuerdasPosition = cuerdas.localPosition;
				cuerdasPosition.y = cuerdasY;
				cuerdas.localPosition = cuerdasPosition;
			}
		}
		if (inGame)
		{
			UpdateAliceAnimations();
			// A fall past the lower margin plays unmirrored, and one past the upper margin plays
			// mirrored.
			if (equilibrio < margenesEquilibrioCaida.x)
			{
				Debug.Log(" FIN DEL JUEGO ");
				inGame = false;
				// The delay gives the fall and the loading screen time to show before the scene
				// changes.
				Invoke("ResetLevel", 2f);
				Caerse(false);
				StartCoroutine_Auto(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
			}
			else if (equilibrio > margenesEquilibrioCaida.y)
			{
				Debug.Log(" FIN DEL JUEGO ");
				inGame = false;
				Invoke("ResetLevel", 2f);
				StartCoroutine_Auto(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
				Caerse(true);
			}
			if (transform.localPosition.y >= endPos)
			{
				Debug.Log("JUEGO SUPERADO");
				_Flags.SetConversationFlag(TalkerId.Pereza, 10, 3);
				GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(28);
				_Flags.GetAchievement(_Flags.ACH_CUERDA);
				_Flags.SetFlagValue("miniGameEquilibrioTerminado", "true");
				StartCoroutine_Auto(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().ShowLoadingScreen());
				inGame = false;
				PlayerPrefs.SetInt("DormitorioOrigen", 0);
				StartCoroutine_Auto(_Flags.Travel("precipicio", "gigante"));
			}
		}
	}
	
	public virtual void ResetLevel()
	{
		// The scene the retry travels to depends on the caidaPrecipicio flag.
		if (_Flags.GetFlagValue("caidaPrecipicio") == "false")
		{
			_Flags.SetConversationFlag(TalkerId.Pereza, 10, 1);
			// On a failure with Pereza flag 56 not equal to "1", it becomes 1. On the next failure
			// flag 57 is set and 56 moves to 3, so the failure after that sets 56 back to 1.
			if (_Flags.GetPerezaFlag(56) == "1")
			{
				_Flags.SetConversationFlag(TalkerId.Pereza, 57, 1);
				_Flags.SetConversationFlag(TalkerId.Pereza, 56, 3);
			}
			else
			{
				_Flags.SetConversationFlag(TalkerId.Pereza, 56, 1);
			}
			PlayerPrefs.SetInt("DormitorioOrigen", 1);
			StartCoroutine_Auto(_Flags.Travel("cama", "dormitorio"));
		}
		else
		{
			StartCoroutine_Auto(_Flags.Travel("atalayaAzotea", "precipicio"));
		}
	}

	private void UpdateAliceAnimations() 
	{
		// piernasFSM is 0 for walking, 1 for tottering toward the lower margin and 2 for tottering
		// toward the upper one. Each branch runs only when the state changes, so animations
		// restart only on transitions. A balance exactly on a margin matches no branch and keeps
		// the current state.
		if ((equilibrio > margenesEquilibrio.x) && (equilibrio < margenesEquilibrio.y) && (piernasFSM != 0))
		{
			Andar();
			piernasFSM = 0;
		}
		else if ((equilibrio < margenesEquilibrio.x) && (piernasFSM != 1))
		{
			CasiCaerse(false);
			piernasFSM = 1;
		}
		else if ((equilibrio > margenesEquilibrio.y) && (piernasFSM != 2))
		{
			CasiCaerse(true);
			piernasFSM = 2;
		}
		if (tambaleando)
		{
			int sign = 1;
			// Upper-side tottering mirrors the sprite, so the head tilt is negated.
			if (piernasFSM == 2)
			{
				sign = -1;
			}
			int index = (int)caida.f;
			cabeza.rotation = Quaternion.Euler(Vector3.forward * (sign * inclinacionesCabeza[index]));
			return;
		}
		float balance = Mathf.Clamp(equilibrio, -24f, 24f);
		// Maps a balance of -24..24 onto torso frames 0..16. A balance of 0 gives frame 8 and a
		// level head, and 12 gives frame 12 and a head rotation of -4 degrees.
		int e = (int)((balance + 24f) / 3f);
		torso.Play(e);
		torso.transform.localPosition = new Vector3(-260f, 310f, -500f);
		cabeza.rotation = Quaternion.Euler((Vector3.forward * (e - 8)) * -1f);
	}
	
	private void Andar()
	{
		tambaleando = false;
		piernas.gameObject.SetActive(true);
		torso.gameObject.SetActive(true);
		caida.gameObject.SetActive(false);
		caida.Play(string.Empty);
		piernas.Play(4);
	}
	
	private void Caerse(bool _mirrored)
	{
		tambaleando = false;
		piernas.gameObject.SetActive(false);
		torso.gameObject.SetActive(false);
		cabeza.gameObject.SetActive(false);
		caida.gameObject.SetActive(true);
		if (_mirrored)
		{
			// The body slides 50 units toward the side of the fall over 0.3 seconds, and the x
			// scale of caidaMirror flips the sprite for the upper side.
			GetComponent<DTween>().PositionX(transform.position.x, transform.position.x + 50f, 0.3f, CurveType.quad);
			Vector3 scale = caidaMirror.localScale;
			scale.x = -1;
			caidaMirror.localScale = scale;
		}
		else
		{
			GetComponent<DTween>().PositionX(transform.position.x, transform.position.x - 50f, 0.3f, CurveType.quad);
			Vector3 scale = caidaMirror.localScale;
			scale.x = 1;
			caidaMirror.localScale = scale;
		}
		caida.Play("caida");
		// The fall sprite then shrinks to 30 percent of its scale over one second.
		caidaMirror.GetComponent<DTween>().Scale(caidaMirror.localScale, caidaMirror.localScale * 0.3f, 1f, CurveType.quad);
	}
	
	private void CasiCaerse(bool _mirrored)
	{
		// This flag makes UpdateAliceAnimations drive the head from inclinacionesCabeza instead of
		// from the torso frame.
		tambaleando = true;
		piernas.gameObject.SetActive(false);
		torso.gameObject.SetActive(false);
		caida.gameObject.SetActive(true);
		if (_mirrored)
		{
			Vector3 scale = caidaMirror.localScale;
			scale.x = -1;
			caidaMirror.localScale = scale;
		}
		else
		{
			Vector3 scale = caidaMirror.localScale;
			scale.x = 1;
			caidaMirror.localScale = scale;
		}
		caida.Play("tambaleo");
	}
	
	public virtual void Main()
	{
	}
}
