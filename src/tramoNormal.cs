/*
 * Lets an object be dragged while selected, stretching up to maxTramos recorded joint objects to
 * follow it. AddJointList records each joint's starting length and y scale. Update moves the
 * object to the mouse or gamepad pointer and rescales every joint by its distance from
 * posicionInicial. Once that distance exceeds maxLength, Restore returns the object and joints to
 * their recorded state and sends DoShake; mouse-up also calls Restore.
 */
using UnityEngine;

[System.Serializable]
public class tramoNormal : MonoBehaviour
{
	public GameObject[] tramosRelacionados;
	public float[] escalasInicialesTramos;
	public float[] longitudesInicialesTramos;	
	private Vector3 posicionInicial;
	private int listLength;
	private bool selected;
	private float maxLength;
	private int maxTramos;
	private bool stopped;
	
	public tramoNormal()
	{
		maxLength = 50f;
		maxTramos = 10;
	}

	public virtual void Start()
	{
		// Start replaces any arrays set in the inspector with ten empty slots. Joints added before
		// Start are lost, and an eleventh AddJointList call goes past the end of the arrays.
		tramosRelacionados = new GameObject[maxTramos];
		escalasInicialesTramos = new float[maxTramos];
		longitudesInicialesTramos = new float[maxTramos];
	}

	public virtual void AddJointList(GameObject _tempEbra, Vector3 punto_1, Vector3 punto_2)
	{
		// The initial scale is the height LinkedNodes gives the joint, its length over 2.2, so
		// restoring puts it back as drawn.
		tramosRelacionados[listLength] = _tempEbra;
		longitudesInicialesTramos[listLength] = Vector3.Distance(punto_1, punto_2);
		escalasInicialesTramos[listLength] = longitudesInicialesTramos[listLength] / 2.2f;
		listLength++;
	}
	
	public virtual void Update()
	{
		if (stopped)
			return;
		
		
		if (!selected)
			return;
		
		Vector3 pos = new Vector3();
		
		if (!_Flags.PadEnabled()){
			
			pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
		}else{
			
			pos = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
		}

		pos.z = transform.position.z;
		
		// The pointer sets the position directly, with no smoothing or limit before the distance
		// check.
		transform.position = pos;
		
		float distance = Vector3.Distance(transform.position, posicionInicial);
		

		RescalateJoints(distance);
		
		
		// Joints are rescaled before this check, so on the frame that passes maxLength, Restore
		// resets them in the same frame.
		if (distance > maxLength)
			Restore();
	}
	
	public virtual void RescalateJoints(float _distance)
	{		
		for (int i = 0; i < tramosRelacionados.Length; i++)
		{
			// Slots past listLength stay null and are skipped.
			if (tramosRelacionados[i] != null)
			{
				// Scale grows in proportion to drag distance. A joint recorded at length 22 with
				// scale 10 becomes scale 20 at distance 44.
				float newSize = escalasInicialesTramos[i] * _distance / longitudesInicialesTramos[i];
				
				Vector3 scale = tramosRelacionados[i].transform.localScale;
				scale.y = newSize;
				tramosRelacionados[i].transform.localScale = scale;
			}
		}
	}
	
	public virtual void RestoreJoints()
	{
		for (int i = 0; i < tramosRelacionados.Length; i++)
		{
			if (tramosRelacionados[i] != null)
			{
				float newSize = escalasInicialesTramos[i];
				
				Vector3 scale = tramosRelacionados[i].transform.localScale;
				scale.y = newSize;
				tramosRelacionados[i].transform.localScale = scale;
			}
		}
	}
	
	public virtual void MyOnMouseDown()
	{
	}
	
	public virtual void MyOnMouseUp()
	{
		// Releasing when not selected does nothing, so no DoShake is sent.
		if (selected)
		{
			
			Restore();
		}
	}
	
	
	public virtual void Restore()
	{
		selected = false;
		transform.position = posicionInicial;
		RestoreJoints();
		
		gameObject.SendMessage("DoShake", transform.position);
	}

	public virtual void SetStop()
	{
		stopped = true;
	}

	public virtual void Main()
	{
	}
	
}
