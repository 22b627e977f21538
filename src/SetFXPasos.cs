/*
 * Each frame checks whether Alice lies inside the box whose left and top edges come from _min and
 * whose right and bottom edges come from _max. While she is inside, Alice's fxPasosSet is set to
 * this zone's value.
 */
using System;
using UnityEngine;

[Serializable]
public class SetFXPasos : MonoBehaviour
{
	public int fxPasosSet = 1;
	public GameObject _Alice;
	public Transform _min;
	public Transform _max;
	private Alice sAlice;
	private bool _in;

	public virtual void Start ()
	{
		sAlice = _Alice.GetComponent<Alice>();
	}

	public virtual void Update ()
	{
		if ((_Alice.transform.position.x > _min.position.x && _Alice.transform.position.y < _min.position.y) && ((_Alice.transform.position.x < _max.position.x && _Alice.transform.position.y > _max.position.y))) {
			sAlice.fxPasosSet = fxPasosSet;
			_in = true;
		} else {
			// _in makes the reset to 0 happen once, on the first frame after Alice leaves, not on
			// every frame she is outside.
			if (_in) {
				sAlice.fxPasosSet = 0;
				_in = false;
			}
		}
	}

	public virtual void Main ()
	{
	}

}
