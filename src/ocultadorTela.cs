/*
 * Pauses and resumes an object in one of two ways, chosen by soloRender. It either hides and shows
 * the renderer, or turns off every HingeJoint2D and makes the Rigidbody2D kinematic and asleep.
 * Restart undoes only the mode soloRender has when it is called.
 */
using UnityEngine;

[System.Serializable]
public class ocultadorTela : MonoBehaviour
{
	//This flag stablish if the collider must be activated or the visual way
	public bool soloRender;
	
	public ocultadorTela()
	{
		soloRender = true;
	}
	
	public virtual void SetStop()
	{
		if (soloRender)
			gameObject.renderer.enabled = false;
		else
		{
			foreach (HingeJoint2D hj in GetComponents<HingeJoint2D>())
			{
				hj.enabled = false;
			}
			// Kinematic plus Sleep keeps the body from moving until Restart turns kinematic off
			// and wakes it.
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Rigidbody2D>().Sleep();
		}


	}
	
	public virtual void Restart()
	{
		if (soloRender)
			gameObject.renderer.enabled = true;
		else
		{
			foreach (HingeJoint2D hj in GetComponents<HingeJoint2D>())
			{
				hj.enabled = true;
			}
			GetComponent<Rigidbody2D>().isKinematic = false;
			GetComponent<Rigidbody2D>().WakeUp();
		}
		
		
	}
	
	public virtual void Main()
	{
	}
	
}
