/*
 * Turn-based Unity puzzle pieces. A manivela turns 90 degrees per click and plays the steam
 * animations for its current direction. When it is in its required position, it hands the
 * selection to the manivela whose id is one higher, so a chain of cranks plays in sequence.
 * Otherwise it asks the controller to reset. Antena objects change sprite on hover and send clicks
 * to the window controller according to their compAntena value. The plain serializable classes
 * nest windows into rows (piso) of a building.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Chooses what an antena click does in MyOnMouseUp; nada matches no branch, so the click does
/// nothing.
/// </summary>
public enum compAntena{nada,sgteVentana,sgtePiso,Encender_Apagar};

[Serializable]
public class manivela : MonoBehaviour
{
	/// <summary>
	/// Start links this crank to the one whose id is id + 1; if several match, the last one found
	/// wins.
	/// </summary>
	public int id;

	public float rotInicial;

	public float rotNecesaria;

	/// <summary>
	/// An optional second accepted angle: InMyPlace only checks it when it is greater than 0, so
	/// the default -1 disables it.
	/// </summary>
	public float rotNecesariaB = -1f;

	private float rotacionXPulsar = 90f;

	public float actrotation;

	public animation[] vaporAnimsN;

	public animation[] vaporAnimsS;

	public animation[] vaporAnimsE;

	public animation[] vaporAnimsO;

	private controladorSalaMaquinas controlador;

	public animation manivelaAnimation;

	public Transform effect;

	public bool rotable = true;

	private bool cancelVapores;

	public bool selected;

	private float waitTime = 1f;

	public manivela nextManiv;

	/// <summary>
	/// Pushes effect to z = -2000 after waiting 0.1 s, setting the starting pose and finding the
	/// controller and next crank.
	/// </summary>
	public virtual IEnumerator Start()
	{
		actrotation = rotInicial;
		yield return new WaitForSeconds(0.1f);
		PlayRotation();
		controlador = GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>();
		int i = 0;
		manivela[] manivelas = (manivela[])UnityEngine.Object.FindObjectsOfType(typeof(manivela));
		for (int length = manivelas.Length; i < length; i++)
		{
			if (manivelas[i].id == id + 1)
			{
				nextManiv = manivelas[i];
			}
		}
		Vector3 position = effect.position;
		position.z = -2000f;
		effect.position = position;
	}

	public virtual void MyOnMouseEnter()
	{
		effect.gameObject.SendMessage("ShowEffect");
	}

	public virtual void MyOnMouseUp()
	{
		Rotar();
		fxPlayer.Play(audio.clip);
	}

	private void PlayRotation()
	{
		// Maps angle to clip index: 90→0, 180→1, 270→2, and 0 gives -1, which wraps to clip 3.
		int clip = (int)(actrotation / 90.0 - 1.0);
		if (clip < 0)
		{
			clip = 3;
		}
		manivelaAnimation.Play(clip);
	}

	public virtual void Rotar()
	{
		if (rotable)
		{
			// Wraps past a full turn: 270 + 90 = 360 becomes 0, so a start on a multiple of 90
			// cycles 0/90/180/270.
			actrotation += rotacionXPulsar;
			if (actrotation >= 360f)
			{
				actrotation -= 360f;
			}
			PlayRotation();
			// Every click restarts the steam sequence; for an unselected crank it only unlocks all
			// cranks.
			StartCoroutine_Auto(ActivarVapor());
		}
	}

	/// <summary>
	/// Reaches every manivela in the scene, this one included.
	/// </summary>
	public virtual void LockAll()
	{
		int i = 0;
		manivela[] manivelas = (manivela[])UnityEngine.Object.FindObjectsOfType(typeof(manivela));
		for (int length = manivelas.Length; i < length; i++)
		{
			manivelas[i].Lock();
		}
	}

	public virtual void UnlockAll()
	{
		int i = 0;
		manivela[] manivelas = (manivela[])UnityEngine.Object.FindObjectsOfType(typeof(manivela));
		for (int length = manivelas.Length; i < length; i++)
		{
			manivelas[i].Unlock();
		}
	}

	public virtual void Lock()
	{
		rotable = false;
	}

	public virtual void Unlock()
	{
		rotable = true;
	}

	public virtual bool InMyPlace()
	{
		// Uses exact float equality, so actrotation must land precisely on the target.
		bool inPlace = actrotation == rotNecesaria;
		if (!inPlace)
		{
			inPlace = rotNecesariaB > 0f;
			if (inPlace)
			{
				inPlace = rotNecesariaB == actrotation;
			}
		}
		return inPlace;
	}

	public virtual void ResetSelected()
	{
		selected = false;
	}

	public virtual void SetSelected()
	{
		selected = true;
		StartCoroutine_Auto(ActivarVapor());
	}

	public virtual IEnumerator ActivarVapor()
	{
		// Once the flag is set, the coroutine exits without unlocking anything.
		if (_Flags.GetFlagValue("miniGameVaporTerminado") == "true")
		{
			yield break;
		}
		if (!selected)
		{
			UnlockAll();
			yield break;
		}
		controlador.CancelarVapor();
		float rotacion = actrotation;
		animation[] anims = null;
		// Direction table: 0 or 360 uses E, 90 uses N, 180 uses O, and 270 uses S; any other angle
		// leaves anims null and skips playback.
		if (rotacion == 0f || rotacion == 360f)
		{
			anims = vaporAnimsE;
		}
		else if (rotacion == 90f)
		{
			anims = vaporAnimsN;
		}
		else if (rotacion == 180f)
		{
			anims = vaporAnimsO;
		}
		else if (rotacion == 270f)
		{
			anims = vaporAnimsS;
		}
		if (anims != null)
		{
			for (int i = 0; i < anims.Length; i++)
			{
				anims[i].Play("vapor");
				fxPlayer.Play(anims[i].audio.clip);
				// The animations are spaced waitTime apart, so three of them take about 3 s.
				yield return new WaitForSeconds(waitTime);
			}
		}
		// On success, waits one more second, then moves the selection to the next crank, which
		// starts its own ActivarVapor.
		if (InMyPlace() && nextManiv != null)
		{
			yield return new WaitForSeconds(waitTime);
			selected = false;
			nextManiv.SetSelected();
		}
		else
		{
			print("ACTIVO VAPOR " + gameObject.name);
			controlador.ResetVapor();
		}
		// Runs after both branches, so cranks unlock once this crank's sequence ends.
		UnlockAll();
	}

	public virtual void CancelarVapores()
	{
		cancelVapores = true;
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public class viento : MonoBehaviour
{
	public float _time;

	public nieblaTrastero[] nieblas;

	public int idSoplido = 1;

	/// <summary>
	/// Freezes Alice, tells each niebla to blow with this id and duration, waits _time, unfreezes
	/// her and hides this object.
	/// </summary>
	public virtual IEnumerator Blow()
	{
		print("******************** BLOW " + idSoplido + " *********************************");
		GameObject.Find("Alice").GetComponent<Alice>().Freeze();
		for (int i = 0; i < nieblas.Length; i++)
		{
			nieblas[i].Soplar(idSoplido, _time);
		}
		yield return new WaitForSeconds(_time);
		GameObject.Find("Alice").GetComponent<Alice>().UnFreeze();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the fogs and itself at once, without freezing Alice.
	/// </summary>
	public virtual void Ocultar()
	{
		for (int i = 0; i < nieblas.Length; i++)
		{
			nieblas[i].gameObject.SetActive(false);
		}
		gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public class antena : MonoBehaviour
{
	public AudioClip fx;

	public Sprite mouseOverSprite;

	/// <summary>
	/// Taken from the renderer in Start and restored on exit or DeActivateLight.
	/// </summary>
	private Sprite relaxSprite;

	public compAntena accion = compAntena.nada;

	public Transform effect;

	private controladorVentanas controlador;

	private bool onceClickController;

	public virtual void Start()
	{
		relaxSprite = GetComponent<SpriteRenderer>().sprite;
		controlador = GameObject.Find("Controller").GetComponent<controladorVentanas>();
		Vector3 position = effect.position;
		position.z = -2000f;
		effect.position = position;
	}

	public virtual void MyOnMouseEnter()
	{
		if (controlador.GameRunning())
		{
			// Any antena other than sgteVentana first turns off the light on the object named
			// Barranco_Antena_01.
			if (accion != compAntena.sgteVentana)
			{
				GameObject.Find("Barranco_Antena_01").GetComponent<antena>().DeActivateLight();
			}
			effect.gameObject.SendMessage("ShowEffect");
			GetComponent<SpriteRenderer>().sprite = mouseOverSprite;
			controlador.SetAntenaSelected(accion);
		}
	}

	/// <summary>
	/// Same as MyOnMouseEnter but does not report the selection to the controller.
	/// </summary>
	public virtual void FakeMouseEnter()
	{
		if (controlador.GameRunning())
		{
			if (accion != compAntena.sgteVentana)
			{
				GameObject.Find("Barranco_Antena_01").GetComponent<antena>().DeActivateLight();
			}
			effect.gameObject.SendMessage("ShowEffect");
			GetComponent<SpriteRenderer>().sprite = mouseOverSprite;
		}
	}

	public virtual void ActivateLight()
	{
		GetComponent<SpriteRenderer>().sprite = mouseOverSprite;
	}

	public virtual void DeActivateLight()
	{
		GetComponent<SpriteRenderer>().sprite = relaxSprite;
	}

	public virtual void MyOnMouseExit()
	{
		if (controlador.GameRunning())
		{
			GetComponent<SpriteRenderer>().sprite = relaxSprite;
		}
	}

	public virtual void MyOnMouseUp()
	{
		// Debounce: clicks are ignored until RestoreOneClickController clears the flag 0.2 s
		// later; Invoke finds that method by its name string.
		if (!onceClickController)
		{
			onceClickController = true;
			Invoke("RestoreOneClickController", 0.2f);
			if (accion == compAntena.sgteVentana)
			{
				controlador.NextWindow();
				return;
			}
			if (accion == compAntena.sgtePiso)
			{
				controlador.NextFloor();
			}
			else if (accion == compAntena.Encender_Apagar)
			{
				// Runs on this antena's MonoBehaviour, so deactivating this object stops the
				// coroutine.
				StartCoroutine_Auto(controlador.SwitchWindow());
			}
		}
	}

	public virtual void RestoreOneClickController()
	{
		onceClickController = false;
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public class ventana
{
	public bool status;

	public SpriteRenderer obj;

	public bool esSolucion;
}

[Serializable]
public class winRowStruct
{
	public ventana[] ventanas;
}

[Serializable]
public class buildingStruct
{
	/// <summary>
	/// Indexed as piso[row].ventanas[column]; each ventana holds its on/off status, renderer and
	/// whether it is part of the solution.
	/// </summary>
	public winRowStruct[] piso;
}
