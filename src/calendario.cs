/*
 * Lets the player tear calendar sheets off one at a time by dragging them, and each tear drops a
 * book and shows a wall crack. calendarioSeleccionado drives Update as a state machine: 0 is idle,
 * 1 is dragging, 2 to 4 swing the calendar back to upright with a damped bounce, and 5 waits for
 * RestoreCalendario to reset it to 0. A drag past 150 units, or a press on sheet 12, runs
 * MyOnMouseExit, which tears the sheet and finds the next one by the name calen plus its number.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class calendario : MonoBehaviour
{
public int calendarioSeleccionado;

private Vector3 up;

private Quaternion initRotation;

private float backSpeed = 200f;

private float bounceMargin = 15f;

private Transform actSheet;

private int actSheetid = 1;

public libro[] libros;

public Transform[] grietas;

private float localZ;

private float modif = 1f;

private float ang;

public ParticleSystem particulas;

public Vector3[] particulasPosition;

public AudioClip[] fxGrieta;

public AudioClip fxCalendario;

private Vector3 inputMouseMargin = new Vector3(0,0,0);

public efectoObjetos effect;

public Texture2D newMask;

public virtual void  Start ()
{
	up = transform.up;
	initRotation = transform.localRotation;
	actSheet = GameObject.Find ("calen" + actSheetid).transform;
	localZ = actSheet.position.z - 1;	
}

public virtual void  MyOnMouseDown ()
{
	// Ignores presses until the previous swing has finished and RestoreCalendario has set the
	// state back to 0.
	if(calendarioSeleccionado != 0) return;
	
	print ("CALENDARIO -- MOUSE DOWN -- " + calendarioSeleccionado + " -- " + actSheetid);
	calendarioSeleccionado = 1;
	GameObject.Find ("Alice").GetComponent<Alice>().FreezeMiniGame();
	
	// Stores the pointer's world-space offset from the calendar pivot, from the gamepad cursor or
	// the mouse; Update subtracts it from the sheet position every frame.
	if(!_Flags.PadEnabled()) inputMouseMargin = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position; else 
	inputMouseMargin = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos())- transform.position;
	
	inputMouseMargin.z = 0;
	
	// Enlarges the collider while dragging; MyOnMouseUp sets it back to 90.
	GetComponent<CircleCollider2D>().radius = 9000;
	// Sheet 12 is torn off on the first press instead of being dragged.
	if(actSheetid == 12) StartCoroutine (MyOnMouseExit());
}

public virtual void  MyOnMouseEnter ()
{
	print ("CALENDARIO -- MOUSE ENTER -- " + calendarioSeleccionado + " -- " + actSheetid);
	StartCoroutine (effect.ShowEffect());
}


public virtual IEnumerator  MyOnMouseUp ()
{
	GetComponent<CircleCollider2D>().radius = 90;
	
	if(calendarioSeleccionado == 1)
	{
		print ("CALENDARIO -- MOUSE UP -- " + calendarioSeleccionado + " -- " + actSheetid);
		calendarioSeleccionado = 2;
		
		actSheet.localPosition = new Vector3(0 , 0, 0);
		
		yield return new WaitForSeconds(0.5f);
	}
}

public virtual void  RestoreCalendario ()
{
	calendarioSeleccionado = 0;
	GameObject.Find ("Alice").GetComponent<Alice>().UnFreezeMiniGame();	
}

public virtual IEnumerator  MyOnMouseExit ()
{
	if(calendarioSeleccionado == 1)
	{
		print ("CALENDARIO -- MOUSE EXIT -- " + calendarioSeleccionado + " -- " + actSheetid);
		fxPlayer.Play (fxCalendario, -0.5f);
		calendarioSeleccionado = 2;
		// Unparenting keeps the torn sheet in place while the calendar swings back.
		actSheet.parent = null;
		actSheet.GetComponent<DTween>().Alpha (1f, 0f, 0.5f, CurveType.sin);
		libros[actSheetid-1].Disappear ();
		
		if(actSheetid>=1)
		{
				// libros, grietas, fxGrieta and particulasPosition are all indexed by actSheetid
				// minus 1, so each needs an entry for every sheet.
				particulas.transform.localPosition = particulasPosition[actSheetid-1];
				particulas.Play();
	
				yield return new WaitForSeconds(0.5f);
			
				// Hides the previous crack so only the current sheet's crack is visible.
				if(actSheetid>=2) grietas[actSheetid-2].localScale = new Vector3(0 , 0, 0);
				grietas[actSheetid-1].localScale = new Vector3(1 , 1, 1);
				fxPlayer.Play (fxGrieta[actSheetid-1] , 0.9f);
		}
			
		
		if(actSheetid == 12) // is alice -- DISTANCIA FIJA ALICE CALLEJON SIN SALIDA
		{
				_Flags.SetFlagValue ("miniGameCelda" , "12");
				GameObject.Find("Controller").GetComponent<controladorCelda>().SwitchSwitch(true);
				GetComponent<Collider2D>().enabled = false;
		
				GameObject.Find ("Alice").GetComponent<Alice>().ChangeMask( newMask );
			
				yield return new WaitForSeconds(0.5f);
				GameObject.Find ("Alice").GetComponent<Alice>().UnFreezeMiniGame();
			
		}
		else
		{
			// Moves to the next sheet, and that sheet's z minus 1 becomes the drag depth.
			actSheetid += 1;
			actSheet = GameObject.Find ("calen" + actSheetid).transform;
			localZ = actSheet.position.z - 1;			
			yield return new WaitForSeconds(0.5f);
		}
	}
}

public virtual void  Update ()
{
	switch(calendarioSeleccionado)
	{
	case 1:
		if(_Flags.PadEnabled()) actSheet.position = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
		else
		actSheet.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		Vector3 sheetPosition = actSheet.position;
			sheetPosition.z = localZ;
			actSheet.position = sheetPosition;
		
		var pivot = transform.position;
		pivot.z = localZ;
		var dist = Vector3.Distance(pivot , actSheet.position);
		// Dragging more than 150 units from the pivot tears the sheet off.
		if(dist>150) StartCoroutine (MyOnMouseExit());
		else
		{
			modif = 1;
			var pointerX = 0f;
		if(_Flags.PadEnabled()) pointerX = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos()).x ; else
		pointerX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		
		// Vector3.Angle returns no sign, so modif sets the side of the tilt, which is negative
		// when the pointer is left of the pivot.
		if(pointerX < transform.position.x) modif = -1;
			ang = modif * Vector3.Angle(up , (pivot - actSheet.position));
			transform.eulerAngles = new Vector3( 0 , 0 , ang );
		}
	        
		actSheet.position -= inputMouseMargin;
		
		break;
	
	case 2:
		// Example with modif 1 and backSpeed 200: ang falls 200 degrees per second until it is
		// below -15. State 3 then raises it past 7.5, and state 4 lowers it below 0. State 5 then
		// calls RestoreCalendario after 0.2 seconds.
		ang -= modif * Time.deltaTime * backSpeed;
		transform.eulerAngles = new Vector3( 0 , 0 , ang );
		
		if(modif == 1 && ang < -1*bounceMargin) calendarioSeleccionado = 3;
		else if(modif == -1 && ang > bounceMargin) calendarioSeleccionado = 3;
		break;
		
		case 3:
			ang += modif * Time.deltaTime * backSpeed;
			transform.eulerAngles = new Vector3( 0 , 0 , ang );
			
			if(modif == -1 && ang < -1*(bounceMargin/2)) calendarioSeleccionado = 4;
			if(modif == 1 && ang > (bounceMargin/2)) calendarioSeleccionado =4;
		break;
		
		case 4:
			ang -= modif * Time.deltaTime * backSpeed;
			transform.eulerAngles = new Vector3( 0 , 0 , ang );
			
			if(modif == 1 && ang < 0) 
			{
				calendarioSeleccionado = 5;
				Invoke ("RestoreCalendario" , 0.2f);
			}
			if(modif == -1 && ang > 0) 
			{
				calendarioSeleccionado = 5;
				Invoke ("RestoreCalendario" , 0.2f);
			}
			
		break;
	}
}
}
