/*
 * Makes a book vanish and drops the books stacked on it. Disappear fades this book and its shadow
 * and starts Caer on each entry in librosSuperiores. Caer slides that book down by anchuraLibros,
 * squashes and stretches it, and plays a sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class libro : MonoBehaviour
{
public libro[] librosSuperiores;

public float anchuraLibros = 25f;

private DTween tweener;

public bool debugAct;

public DTween sombraLibros;

public AudioClip fx;
	
public ParticleSystem[] particles;

public virtual void  Start ()
{
	tweener = GetComponent<DTween>();
}

public virtual void  Disappear ()
{
	print (" LIBRO DISSAPEAR " + gameObject.name);
	for(var i=0; i < librosSuperiores.Length; i++)
	{
		StartCoroutine (librosSuperiores[i].Caer (anchuraLibros));
	}
	
	
	GetComponent<DTween>().Alpha (1f, 0f, 0f, CurveType.quad);
	if(sombraLibros != null) sombraLibros.Alpha (1f, 0f, 0f, CurveType.quad);
}

public virtual void  Update ()
{
	// debugAct lets Disappear be triggered from the Inspector; it is cleared first so it fires
	// only once.
	if(debugAct)
	{
		debugAct = false;
		Disappear();
	}
}

public virtual IEnumerator  Caer (float dist)
{
	print (" LIBRO CAER " + gameObject.name);
	
	// Example: at y 100 with dist 25, the tween runs to 75 over 0.15 s, and y is also set to 75
	// directly after 0.2 s so the book ends exactly there.
	var dest = transform.position.y - dist;
	tweener.PositionY (transform.position.y , dest , 0.15f , CurveType.linear);
	
	yield return new WaitForSeconds (0.1f);
	
	tweener.Scale (new Vector3(1 , 1 , 1) , new Vector3(1 , 0.99f , 1) , 0.1f , CurveType.quad);
	
	yield return new WaitForSeconds (0.1f);
	
		Vector3 position = transform.position;
			position.y = dest;
			transform.position = position;
	
	tweener.Scale (new Vector3(1 , 0.99f , 1) , new Vector3(1 , 1.1f , 1) , 0.1f , CurveType.quad);
	fxPlayer.Play (fx , -0.5f);
	
	yield return new WaitForSeconds (0.1f);
	tweener.Scale (new Vector3(1 , 1.1f , 1) , new Vector3(1 , 1 , 1) , 0.05f , CurveType.quad);
	
	yield return new WaitForSeconds (0.25f);
	
	// Particles are stopped only when this book has a shadow tween assigned.
	if(sombraLibros != null)
	{
		for(var i=0; i < particles.Length; i++)
		{
			particles[i].Stop();
		}
	}
	
		
}

public virtual void  ForzarOculto ()
{
	GetComponent<DTween>().Alpha (0.5f, 0f, 0f, CurveType.quad);
	if(sombraLibros != null) sombraLibros.Alpha (0.5f, 0f, 0f, CurveType.quad);
}
}
