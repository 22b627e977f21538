/*
 * A background whose collider starts disabled; on mouse-up, unless Alice reports Frozen(), it
 * starts the controller's SalirEsconderse(true) coroutine and disables its collider again.
 */
using UnityEngine;

[System.Serializable]
public class dummyBackground : MonoBehaviour
{

	public dummyBackground()
	{
	}

	public virtual void Start()
	{
		gameObject.GetComponent<Collider2D>().enabled = false;

	}

	public virtual void MyOnMouseUp()
	{
		if (GameObject.Find("Alice").GetComponent<Alice>().Frozen())
			return;
		
		StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTelaranya>().SalirEsconderse(true));
		gameObject.GetComponent<Collider2D>().enabled = false;
	}

	public virtual void Main()
	{
	}

}
