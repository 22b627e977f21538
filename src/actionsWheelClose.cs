using UnityEngine;

public class actionsWheelClose : MonoBehaviour {
public GameObject actionsWheel;

private actionsWheel saw;

public void Start () {
	saw = this.actionsWheel.GetComponent("actionsWheel") as actionsWheel;
}

/// <summary>
/// Clicks are ignored while the menu is still opening or closing.
/// </summary>
public void  MyOnMouseUp (){
if((saw.state)=="wait"){
actionsWheel.SendMessage("Close");
}
}
}
