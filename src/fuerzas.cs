/*
 * Holds a strength value, 1000 by default; Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class fuerzas : MonoBehaviour
{
	public float strength;
	
	public fuerzas()
	{
		strength = 1000f;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
	
}
