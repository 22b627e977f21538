/*
 * Plays a short cutscene over the loading camera. Start reparents every externObjects entry under
 * cameraLoading at cameraRefPosition and collapses its x scale to 0. ShowScene(sceneId) freezes
 * Alice and covers the swap with loadingScreen fades. It then expands that scene to temXScale,
 * sends libelula along fireflyPaths[sceneId] for fireflyPathTimes[sceneId] seconds and starts the
 * timed hide, show and sound coroutines. Finally it collapses the scene, destroys all
 * externObjects and unfreezes Alice. The arrays indexed by sceneId must line up.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Pairs a transform with a delay in seconds for ShowObject or HideObject.
/// </summary>
[Serializable]
public class showHideObject
{
	public Transform obj;

	public float time;
}

/// <summary>
/// Pairs a clip with the delay in seconds before PlaySounds plays it.
/// </summary>
[Serializable]
public class SoundsToPlay
{
	public AudioClip obj;

	public float time;
}

public class externScene : MonoBehaviour
{
	public Transform[] externObjects;

	public GameObject[] fireflyPaths;

	public float[] fireflyPathTimes;

	public Vector3 cameraRefPosition;

	private Transform loadingScr;

	public GameObject libelula;

	public showHideObject[] objectsToHide;

	public showHideObject[] objectsToShow;

	public SoundsToPlay[] soundsToPlay;

	public float temXScale;

	public AudioClip[] fx;

	public externScene()
	{
		cameraRefPosition = new Vector3(0f, 0f, 3000f);
		temXScale = 1f;
	}

	public void Start()
	{
		loadingScr = GameObject.Find("cameraLoading").transform;
		for (int i = 0; i < externObjects.Length; i++)
		{
			externObjects[i].parent = loadingScr;
			externObjects[i].localPosition = cameraRefPosition;
			Vector3 localScale = externObjects[i].localScale;
			// An x scale of 0 hides each scene while keeping its y and z, so ShowScene only has to
			// restore x.
			localScale.x = 0;
			externObjects[i].localScale = localScale;
		}
	}

	public virtual void HideAll()
	{
		for (int i = 0; i < objectsToHide.Length; i++)
		{
			StartCoroutine(HideObject(i));
		}
	}

	public virtual void ShowAll()
	{
		for (int i = 0; i < objectsToShow.Length; i++)
		{
			StartCoroutine(ShowObject(i));
		}
	}

	public virtual void PlayAllSounds()
	{
		for (int i = 0; i < soundsToPlay.Length; i++)
		{
			StartCoroutine(PlaySounds(i));
		}
	}

	/// <summary>
	/// ShowScene uses fx[0] as a loop and fx[1] as a one-shot when libelula is set, so fx needs
	/// both entries then.
	/// </summary>
	public virtual void PlayFX(int n)
	{
		fxPlayer.Play(fx[n]);
	}

	public virtual void PlayLoop(int n)
	{
		fxPlayer.PlayLoop(fx[n]);
	}

	public virtual void StopLoop()
	{
		fxPlayer.StopAll();
	}

	public virtual IEnumerator ShowScene(int sceneId)
	{
		GameObject.Find("Alice").GetComponent<Alice>().Freeze();
		GameObject.Find("loadingScreen").GetComponent<loadingScreen>().FadeIn();
		yield return new WaitForSeconds(1f);
		// The scale changes between FadeIn and FadeOut, so it happens while the loading screen
		// covers it.
		Vector3 sceneScale = externObjects[sceneId].localScale;
		sceneScale.x = temXScale;
		externObjects[sceneId].localScale = sceneScale;
		if (libelula)
		{
			Vector3 localScale = this.libelula.transform.localScale;
			// The libelula stays flattened until its duration and path are set below.
			localScale.y = 0;
			this.libelula.transform.localScale = localScale;
		}
		StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().FadeOut(false));
		yield return new WaitForSeconds(1f);
		if (libelula)
		{
			this.libelula.SendMessage("SetDuration", fireflyPathTimes[sceneId]);
		}
		if (libelula)
		{
			this.libelula.SendMessage("FollowSplineRute", fireflyPaths[sceneId]);
		}
		if (libelula)
		{
			this.libelula.GetComponentInChildren<ParticleSystem>().Play();
		}
		// Scheduled through Invoke instead of being called directly; each object's own time sets
		// its delay.
		Invoke("HideAll", 0f);
		Invoke("ShowAll", 0f);
		PlayAllSounds();
		if (libelula)
		{
			Vector3 localScale2 = this.libelula.transform.localScale;
			localScale2.y = 1f;
			this.libelula.transform.localScale = localScale2;
		}
		if (libelula)
		{
			PlayLoop(0);
		}
		// With fireflyPathTimes[sceneId] = 5 this waits 6 s, so the whole scene lasts 1 + 1 + 6 +
		// 1 + 1 = 10 s.
		yield return new WaitForSeconds(fireflyPathTimes[sceneId] + 1f);
		if (libelula)
		{
			PlayFX(1);
		}
		GameObject.Find("loadingScreen").GetComponent<loadingScreen>().FadeIn();
		yield return new WaitForSeconds(1f);
		sceneScale = externObjects[sceneId].localScale;
		sceneScale.x = 0;
		externObjects[sceneId].localScale = sceneScale;
		StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().FadeOut(true));
		yield return new WaitForSeconds(1f);
		if (libelula)
		{
			this.libelula.GetComponentInChildren<ParticleSystem>().Play();
		}
		// Destroys every scene in externObjects, not only sceneId's.
		FreeMemory();
		GameObject.Find("Alice").GetComponent<Alice>().UnFreeze();
	}

	public virtual void FreeMemory()
	{
		for (int i = 0; i < externObjects.Length; i++)
		{
			// Each object is detached from cameraLoading before it is destroyed.
			externObjects[i].parent = null;
			UnityEngine.Object.Destroy(externObjects[i].gameObject);
		}
	}

	public virtual IEnumerator ShowObject(int id)
	{
		// ShowObject flattens its object at once and restores it after time seconds; HideObject
		// does the opposite.
		Vector3 localScale = objectsToShow[id].obj.localScale;
		localScale.y = 0;
		objectsToShow[id].obj.localScale = localScale;
		print("OBT TO SHOW HIDDEN ");
		yield return new WaitForSeconds(objectsToShow[id].time);
		print("OBT TO SHOW SHOWN ");
		Vector3 localScale2 = objectsToShow[id].obj.localScale;
		localScale2.y = 1f;
		objectsToShow[id].obj.localScale = localScale2;
	}

	public virtual IEnumerator HideObject(int id)
	{
		Vector3 localScale = objectsToHide[id].obj.localScale;
		localScale.y = 1f;
		objectsToHide[id].obj.localScale = localScale;
		yield return new WaitForSeconds(objectsToHide[id].time);
		Vector3 localScale2 = objectsToHide[id].obj.localScale;
		localScale2.y = 0;
		objectsToHide[id].obj.localScale = localScale2;
	}

	public virtual IEnumerator PlaySounds(int id)
	{
		yield return new WaitForSeconds(soundsToPlay[id].time);
		fxPlayer.Play(soundsToPlay[id].obj);
	}

	public void Main()
	{
	}
}
