/*
 * Calls Play(0) on parpado's animation component right away, then every 1 to 9 whole seconds.
 */
using UnityEngine;

[System.Serializable]
public class parpadoOjo : MonoBehaviour {
public GameObject parpado;
private float pausa;
private animation sParpado;
	public void Start () 
	{
		sParpado = parpado.GetComponent<animation>();
	}
	
	public void Update () 
	{
		if(pausa > 0)
		{
			pausa-=Time.deltaTime;
		}
		else 
		{
	 		pausa = Random.Range(1,10);
	 		sParpado.Play(0);
	 	}
	}
}
