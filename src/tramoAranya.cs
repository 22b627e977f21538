/*
 * Drives one draggable strand end. On press, MyOnMouseDown saves tramoId under the PlayerPrefs key
 * tramoActual, makes sure a strand sprite exists, and has each LinkedNodes in nodosAPoseer take
 * its segment. While held, Update tracks the mouse or gamepad pointer, caps it at maxDistance and
 * draws the sprite; FixedUpdate then passes that point to the nodes. Hovering or releasing over
 * another strand is checked through the tramoActual and tramoActualObjectivo keys. A match turns
 * off esJuego on both linked nodes and reports aciertoId to the controller. SetStop freezes
 * everything until Restart.
 */
using UnityEngine;

[System.Serializable]
public class tramoAranya : MonoBehaviour
{
	public int tramoId;
	public LinkedNodes[] nodosAPoseer;
	/// <summary>
	/// Pairs with nodosAPoseer by index: node i takes segment segmentoAPoseer[i], so this array
	/// must be at least as long.
	/// </summary>
	public int[] segmentoAPoseer;
	public tramoAranya nodoEnlace;
	
	private bool meclicked;
	
	private float maxDistance;
	
	public GameObject tipoTramo;
	private GameObject _sprite;
	
	private bool movementAvailable;
	
	public int aciertoId;
	
	public Vector3 tempFixedPos;
	
	private bool stopped = false;
	
	public tramoAranya()
	{
		maxDistance = 50f;
		movementAvailable = true;
		aciertoId = -1;
	}
	
	public virtual void MyOnMouseDown()
	{
		PlayerPrefs.SetInt("tramoActual", tramoId);
		meclicked = true;
		if (_sprite == null)
			_sprite = Instantiate(tipoTramo);
		Vector3 scale = _sprite.transform.localScale;
		scale.y = 0;
		_sprite.transform.localScale = scale;
		for (int i = 0; i < nodosAPoseer.Length; i++)
			nodosAPoseer[i].Poseer(segmentoAPoseer[i]);
	}
	
	public virtual void MyOnMouseUp()
	{
		Liberar();
		string tramoactual = PlayerPrefs.GetInt("tramoActual").ToString();
		string tramoactualobjectivo = PlayerPrefs.GetInt("tramoActualObjectivo").ToString();
		// Ids are compared as decimal strings. They must differ but share their first character,
		// so 12 and 15 match while 12 and 21 do not. A target of -1 never matches a positive id.
		if (tramoactual != tramoactualobjectivo && tramoactual[0] == tramoactualobjectivo[0])
		{
			gameObject.GetComponent<LinkedNodes>().esJuego = false;
			nodoEnlace.gameObject.GetComponent<LinkedNodes>().esJuego = false;
			GameObject.Find("Controller").GetComponent<controladorTelaranya>().AddAcierto(aciertoId);
		}
		
		
		if (_sprite != null)
		{
			Vector3 scale = _sprite.transform.localScale;
			scale.y = 0;
			_sprite.transform.localScale = scale;
		}
		
		nodoEnlace.Liberar();
		PlayerPrefs.SetInt("tramoActualObjectivo", -1);
		PlayerPrefs.SetInt("tramoActual", -1);
		
		// SendMessage by default logs an error if nothing on this object handles DoShake.
		gameObject.SendMessage("DoShake", transform.position);
	}
	
	public virtual void MyOnMouseEnter()
	{
		PlayerPrefs.SetInt("tramoActualObjectivo", tramoId);
		string tramoactual = PlayerPrefs.GetInt("tramoActual").ToString();
		string tramoactualobjectivo = PlayerPrefs.GetInt("tramoActualObjectivo").ToString();
		// Entering another strand while one is held completes the link at once, with the same
		// cleanup as a release.
		if (tramoactual != tramoactualobjectivo && tramoactual[0] == tramoactualobjectivo[0])
		{
			gameObject.GetComponent<LinkedNodes>().esJuego = false;
			nodoEnlace.gameObject.GetComponent<LinkedNodes>().esJuego = false;
			GameObject.Find("Controller").GetComponent<controladorTelaranya>().AddAcierto(aciertoId);
			if (_sprite != null)
			{
				Vector3 scale = _sprite.transform.localScale;
				scale.y = 0;
				_sprite.transform.localScale = scale;
			}
			
			nodoEnlace.Liberar();
			PlayerPrefs.SetInt("tramoActualObjectivo", -1);
			PlayerPrefs.SetInt("tramoActual", -1);
			gameObject.SendMessage("DoShake", transform.position);
			Liberar();
		}
		
	}
	
	public virtual void MyOnMouseExit()
	{
		// Only the target is cleared, so a release elsewhere compares tramoActual against -1 and
		// finds no match.
		PlayerPrefs.SetInt("tramoActualObjectivo", -1);
	}
	
	public virtual void Update()
	{
		if (stopped)
			return;
		
		if (meclicked)
		{
			Vector3 pos = new Vector3();

			if (!_Flags.PadEnabled()){

				pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			}else{
				
				pos = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
			}
			


			pos.z = transform.position.z;
			float distance = Vector3.Distance(transform.position, pos);
			Vector3 dir = Vector3.Normalize(pos - transform.position);
			// Beyond 4 × maxDistance (200 by default) the drag is dropped. Between 50 and 200, the
			// point is pulled back to 50 units from this object and the sprite spans from there to
			// the pointer. Closer than 50, the pointer is used directly and the sprite is not
			// redrawn. For example, a pointer 120 units to the right stores a point 50 units to
			// the right.
			if (distance > 4 * maxDistance)
			{
				Liberar();
			}
			else if (distance > maxDistance)
			{
				Vector3 fixedPos = maxDistance * dir + transform.position;
				tempFixedPos = fixedPos;
				DrawSprite(fixedPos, pos);
				return;
			}
			
			tempFixedPos = pos;
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (stopped)
			return;
		
		if (meclicked)
		{
			// Node drawing runs in the physics step, using the point Update last stored.
			for (int i = 0; i < nodosAPoseer.Length; i++)
				nodosAPoseer[i].DrawFixed(tempFixedPos);
		}
	}
	
	public virtual void Liberar()
	{
		meclicked = false;
		if (_sprite != null)
		{
			Vector3 scale = _sprite.transform.localScale;
			scale.y = 0;
			_sprite.transform.localScale = scale;
		}
		for (int i = 0; i < nodosAPoseer.Length; i++)
			nodosAPoseer[i].Liberar();
	}
	
	public virtual void DrawSprite(Vector3 _initialPosition, Vector3 _finalPosition)
	{
		//don't draw the sprite if is null
		if (_sprite == null)
			return;
		
		Debug.DrawLine(_initialPosition, _finalPosition, Color.white);
		
		// The sprite sits at the segment's midpoint, its right axis points along the segment, and
		// its x scale equals the length. From (0,0) to (30,40) this gives position (15,20) and x
		// scale 50.
		Vector3 midpoint = (_initialPosition + _finalPosition) / 2;
		_sprite.transform.position = midpoint;
		
		
		
		Vector3 direction = _finalPosition - _initialPosition;
		
		//rotate the sprite to the correct direction
		direction = Vector3.Normalize(direction);
		
		_sprite.transform.right = direction;
		

		//scale the sprite
		Vector3 scale = new Vector3(1, 1, 1);
		scale.x = Vector3.Distance(_initialPosition, _finalPosition);

		_sprite.transform.localScale = scale;
		
		Quaternion rotation = _sprite.transform.rotation;
		// This zeroes the quaternion's raw y component, not a Euler angle.
		rotation.y = 0;
		
		_sprite.transform.rotation = rotation;
	}

	public virtual void SetStop()
	{
		stopped = true;
		Liberar();
		// Stopping sets esJuego back to true on both linked nodes, undoing what a match turned
		// off.
		gameObject.GetComponent<LinkedNodes>().esJuego = true;
		nodoEnlace.gameObject.GetComponent<LinkedNodes>().esJuego = true;
	}

	public virtual void Restart()
	{
		stopped = false;
	}

	public virtual void Main()
	{
	}
	
}
