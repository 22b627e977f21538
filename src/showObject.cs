using UnityEngine;
using System.Collections;

/// <summary>
/// Holds one child per object, named as the object without its "object_"/"icon_" prefix, kept at
/// zero scale. ShowObject zooms that child in, keeps it on screen for showTime and zooms it out.
/// </summary>
[System.Serializable]
public class showObject : MonoBehaviour
{
	public float effectTime = 0.5f;
	public float showTime = 2f;

	public virtual IEnumerator ShowObject(string cual)
	{
		Transform obj = transform.Find(cual);
		DTween tweener = obj.GetComponent<DTween>();
		tweener.Scale(new Vector3(0, 0, 0), new Vector3(1, 1, 1), effectTime, CurveType.smooth);
		yield return new WaitForSeconds(effectTime + showTime);
		tweener.Scale(new Vector3(1, 1, 1), new Vector3(0, 0, 0), effectTime, CurveType.smooth);
		yield return new WaitForSeconds(effectTime);
	}
}
