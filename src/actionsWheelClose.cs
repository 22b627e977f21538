/*
 * Closes the actions wheel on a click, but only once it has finished opening and reached "wait".
 */
using UnityEngine;

public class actionsWheelClose : MonoBehaviour {
public GameObject actionsWheel;

private actionsWheel sActionsWheel;

public void Start () {
	sActionsWheel = actionsWheel.GetComponent<actionsWheel>();
}

public void  MyOnMouseUp (){
if((sActionsWheel.state)=="wait"){
actionsWheel.SendMessage("Close");
}
}
}
