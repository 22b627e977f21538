using UnityEngine;
using System;

[System.Serializable]
public class ola : MonoBehaviour {

	private float posIni; // Posición en X de la ola desde la que se medirá el movimiento
	public float longitud = 100;
	public float ang;
	public float velocidad = 10; // Velocidad de crecimiento del ángulo
	private float alfa = 1;
	
	public void Start ()
	{
		posIni = gameObject.transform.position.x; // Guardar la posición en X al iniciar el juego
	}
	
	public void Update ()
	{
		ang = ang + velocidad * Time.deltaTime; // Incrementar el ángulo con respecto al tiempo y a la velocidad
		// Swings between posIni minus longitud and posIni plus longitud.
		float newPosX = posIni + Mathf.Cos(ang*Mathf.Deg2Rad) * longitud; // Posición en X
		Vector3 posicion = gameObject.transform.position;
		posicion.x = newPosX;
		gameObject.transform.position = posicion; // Ejecutar la transformación
		
		// Alpha stays between 0 and 1 and runs 45 degrees ahead of the position. At ang 0 it is
		// about 0.85.
		alfa = 0.5f + Mathf.Cos((ang+45)*Mathf.Deg2Rad) * 0.5f;
		Color c = gameObject.renderer.material.color;
		c.a = alfa;
		gameObject.renderer.material.color = c;
	}
}
