/*
 * Moves a fog sprite to the preset position for a given blow, doubling its height and fading it as
 * it goes.
 */
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class nieblaTrastero : MonoBehaviour
{
	public Vector2[] posiciones;
	public int estado;
	private DTween tweener;
	
	public virtual void Start ()
	{
		tweener = GetComponent<DTween>();
		// Slot 0 is replaced with the starting position, so Soplar(0) returns the fog home.
		posiciones[0] = new Vector2(transform.localPosition.x,transform.localPosition.y);
	}
	
	public virtual void Soplar(int numeroSoplado, float _time)
	{
		estado = numeroSoplado;
		Vector3 inicio = transform.localPosition;
		// Varies the duration by ±20%: a _time of 2 gives between 1.6 and 2.4 seconds.
		float tiempoVariable = UnityEngine.Random.Range(_time*0.8f, _time*1.2f);
		Vector3 nuevoScale = transform.localScale;
		nuevoScale.y*=2;
		// The alpha fades to 80% of its current value, so repeated blows keep dimming the fog.
		tweener.LocalPosScaleAndFade(inicio, new Vector3(posiciones[estado].x,posiciones[estado].y,inicio.z),transform.localScale,nuevoScale,renderer.material.color.a,renderer.material.color.a*0.8f,tiempoVariable, CurveType.smoother);
	}
	
	public virtual void Main () {}
}
