/// <summary>
/// Sends the player back to the "loader" location at the "puerta" entry. It sets both flags without
/// saving, loads scene index 0, waits one second, and then logs and sends Alice a MSGTravel message
/// in the same slash-separated form that gameSlot uses.
/// </summary>
[System.Serializable]
public class loaderButton : UnityEngine.MonoBehaviour{
	public virtual System.Collections.IEnumerator MyOnMouseUp(){
		_Flags.SetFlagValueNoSave("location","loader");
		_Flags.SetFlagValueNoSave("entry","puerta");
		UnityEngine.Application.LoadLevel(0);
		yield return new UnityEngine.WaitForSeconds(1);
		UnityEngine.GameObject alice = UnityEngine.GameObject.Find("Alice");
		UnityEngine.Vector3 to = (alice.transform.position + new UnityEngine.Vector3(10,0,0));
		print("BACK TO LOADER : " + _Flags.GetFlagValue("location") + "/" +
		_Flags.GetFlagValue("entry") + "/" +
		alice.transform.position.x+ "/" +
		alice.transform.position.y + "/" +
		(to.x) + "/" +
		(to.y) + "/");
		alice.SendMessage("MSGTravel",(_Flags.GetFlagValue("location") +
		"/" + _Flags.GetFlagValue("entry") + "/" +
		((alice.transform.position.x))+ "/" +
		(alice.transform.position.y) + "/" +
		(to.x) + "/" +
		(to.y) + "/")
		);
	}
}
