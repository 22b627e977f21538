using UnityEngine;
using System;

[System.Serializable]
public class reflejos : MonoBehaviour {

	public float ang;
	public float velocidad = 10;
	private Vector3 iniScale;
	
	public void Start ()
	{
		iniScale = gameObject.transform.localScale;
	}
	
	public void Update ()
	{
		// Efecto de círculo
		ang = ang + velocidad * Time.deltaTime; // Incrementar el ángulo con respecto al tiempo y a la velocidad
		// Together with the Y scale, this traces a circle of radius 0.1 around the initial scale.
		// At velocidad 10, one cycle takes 36 seconds.
		float newScaleX = iniScale.x + Mathf.Cos(ang*Mathf.Deg2Rad) * 0.1f; // Escala en X
		Vector3 scale = gameObject.transform.localScale;
		scale.x = newScaleX;
		gameObject.transform.localScale = scale; // Ejecutar la transformación
		
		float newScaleY = iniScale.y + Mathf.Sin((ang*1)*Mathf.Deg2Rad) * 0.1f; // Escala en Y
		scale = gameObject.transform.localScale;
		scale.y = newScaleY;
		gameObject.transform.localScale = scale; // Ejecutar la transformación
		
	}
}
