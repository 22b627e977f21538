/*
 * Runs a room puzzle whose progress is one integer status, stored as text in the "miniGameEnvidia"
 * flag. On Start, ReadMissionStatus reads that flag and rebuilds the scene to match: Alice's mask
 * texture, which collider arrays are switched on, which vents are hidden, and the scales of the
 * light and the remote. SoplarVapor moves the status forward only when the vent that was blown
 * fits the current step. UsarLampara and UsarPuertaCoche make the later moves, and each transition
 * saves the status straight away. The status numbers do not rise with progress, so the order is
 * set by these transitions and not by the values.
 */
using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class controladorTrastero : MonoBehaviour
{
	public Texture2D mask_final;
	public Texture2D mask_envidia;
	public Texture2D mask_vapor_0;
	public Texture2D mask_vapor_1;
	/// <summary>
	/// These arrays are filled in from outside the class. This class only ever enables them, each
	/// status turning on the set it needs.
	/// </summary>
	public Collider2D[] collidersMaskFinal;
	public Collider2D[] collidersMaskVapor0;
	public Collider2D[] collidersMaskVapor1;
	public Collider2D[] collidersMaskenvidia;
	/// <summary>
	/// Never assigned, so it keeps the int default of 0, which is also the starting value of
	/// missionStatus.
	/// </summary>
	private int MS_SIN_VAPOR 				;
	private int VAPOR_SIN_FUERZA			;
	private int MS_VAPOR_3 					;
	private int MS_VAPOR_2 					;
	private int MS_VAPOR_1 					;
	private int MS_VAPOR_0 					;
	private int LAMPARA_APAGADA 			;
	private int MS_FIN 						;
	public  int missionStatus;
	private Alice Alice;
	public GameObject mascara;
	public animation mascaraAnim;
	public viento vapor_0;
	public viento vapor_1;
	public viento vapor_2;
	public GameObject vaporAmbientePoco;
	public GameObject vaporAmbienteMucho;
	public GameObject lampara;
	public GameObject fondoVapor;
	public Transform libEfecto;
	public DTween ventanilla;
	public Transform mando;
	public animation mandoAnims;
	public Transform luz_1;
	public Transform luz_2;
	
	/// <summary>
	/// Progress runs 1 → 6 → 2 → 3 through the three blows, then 3 → 7 via the lamp. The door sets
	/// 4 directly. 0 and 5 are the states before blowing starts.
	/// </summary>
	public controladorTrastero ()
	{
		VAPOR_SIN_FUERZA 				= 5;
		MS_VAPOR_3		 				= 1;
		MS_VAPOR_2		 				= 6;
		MS_VAPOR_1		 				= 2;
		MS_VAPOR_0		 				= 3;
		LAMPARA_APAGADA  				= 7;
		MS_FIN 							= 4;
		missionStatus					= MS_SIN_VAPOR;
	}
	
	/// <summary>
	/// Writes the status as decimal text, so MS_VAPOR_2 stores "6". ReadMissionStatus parses it
	/// back.
	/// </summary>
	private void SaveMissionStatus() => _Flags.SetFlagValue("miniGameEnvidia",missionStatus.ToString());
	//Readear solo los datos necesarios. NO cargar aquí los sprites y demás, porque EL CONTROLADOR CAMBIA CADA FRAME SUS VALORES
	private void ReadMissionStatus() {
		Alice = GameObject.Find("Alice").GetComponent<Alice>();
		//Readear
		missionStatus = UnityBuiltins.parseInt( _Flags.GetFlagValue ("miniGameEnvidia"));
		print( "VAPOR STATUS : " + missionStatus );
		//Si el status es cero, es que arrancamos de 0
		if (missionStatus == MS_SIN_VAPOR)
		{
			Alice.ChangeMask(mask_envidia);
			vaporAmbientePoco.SetActive(false);
			vaporAmbienteMucho.SetActive(false);
			//animaciones
			vapor_0.Ocultar();
			vapor_1.Ocultar();
			vapor_2.Ocultar();
			// Scale 0 hides the remote; only statuses 7 and 4 show it.
			mando.localScale = new Vector3(0,0,0);
			luz_1.localScale= new Vector3(1,1,1);
			lampara.GetComponent<Collider2D>().enabled = false;
			// activamos los colliders del príncipio
			int k = 0;
			while (k < collidersMaskenvidia.Length) {
				collidersMaskenvidia[k].enabled = true;
				k++;
			}
			fondoVapor.SetActive(false);
		}
		else if (missionStatus == VAPOR_SIN_FUERZA)
		{
			Alice.ChangeMask(mask_envidia);
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(false);
			//animaciones
			vapor_0.Ocultar();
			vapor_1.Ocultar();
			vapor_2.Ocultar();
			mando.localScale = new Vector3(0,0,0);
			luz_1.localScale= new Vector3(1,1,1);
			lampara.GetComponent<Collider2D>().enabled = false;
			// activamos los colliders del príncipio
			int k = 0;
			while (k < collidersMaskenvidia.Length) {
				collidersMaskenvidia[k].enabled = true;
				k++;
			}
		}
		else if (missionStatus == MS_VAPOR_3)
		{
			Alice.ChangeMask(mask_vapor_0);
			CheckVapor();
			mando.localScale = new Vector3(0,0,0);
			luz_1.localScale= new Vector3(1,1,1);
			lampara.GetComponent<Collider2D>().enabled = false;
			vapor_1.GetComponent<Collider2D>().enabled = false;
			vapor_2.GetComponent<Collider2D>().enabled = false;
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(true);
		}
		else if (missionStatus == MS_VAPOR_2)
		{
			Alice.ChangeMask(mask_vapor_0);
			mascara.GetComponent<Collider2D>().enabled = false; //La máscara para que no la cojas
			CheckVapor();
			mando.localScale = new Vector3(0,0,0);
			luz_1.localScale= new Vector3(1,1,1);
			lampara.GetComponent<Collider2D>().enabled = false;
			vapor_2.GetComponent<Collider2D>().enabled = false;
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(true);
			//animaciones
			vapor_0.Ocultar();
			// activamos los colliders de las máscaras
			int i = 0;
			while(i < collidersMaskVapor0.Length) {
				collidersMaskVapor0[i].enabled = true;
				i++;
			}
		}
		else if (missionStatus == MS_VAPOR_1)
		{
			Alice.ChangeMask(mask_vapor_1);
			CheckVapor();
			mando.localScale = new Vector3(0,0,0);
			luz_1.localScale= new Vector3(1,1,1);
			lampara.GetComponent<Collider2D>().enabled = false;
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(true);
			//animaciones
			vapor_0.Ocultar();
			vapor_1.Ocultar();
			GameObject.Find("libelula").GetComponent<libelula>().DesactivarLibelula();
			//activamos los colliders de las máscaras
			int j = 0;
			while(j < collidersMaskVapor1.Length) {
				collidersMaskVapor1[j].enabled = true;
				j++;
			}
		}
		else if (missionStatus == MS_VAPOR_0)
		{
			// activamos los colliders de las máscaras
			Alice.ChangeMask(mask_final);
			CheckVapor();
			vapor_0.Ocultar();
			vapor_1.Ocultar();
			vapor_2.Ocultar();
			if (mando!=null) mando.localScale = new Vector3(0,0,0);
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(true);
			luz_1.localScale= new Vector3(1,1,1);
			int i = 0;
			while(i < collidersMaskFinal.Length) {
				collidersMaskFinal[i].enabled = true;
				i++;
			}
		}
		else if (missionStatus == LAMPARA_APAGADA)
		{
			Alice.ChangeMask(mask_final);
			if (mascaraAnim!=null) mascaraAnim.Play("cae");
			if (mandoAnims!=null) mandoAnims.Play("encendido");
			CheckVapor();
			vapor_0.Ocultar();
			vapor_1.Ocultar();
			vapor_2.Ocultar();
			if (mando!=null) mando.localScale = new Vector3(1,1,1);
			luz_1.localScale= new Vector3(0,0,0);
			lampara.GetComponent<Collider2D>().enabled = false;
			// activamos los colliders del final
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(true);
			int i = 0;
			while(i < collidersMaskFinal.Length) {
				collidersMaskFinal[i].enabled = true;
				i++;
			}
		}
		//Si la partida ha terminado, está todo activado
		else if (missionStatus == MS_FIN)
		{
			// activamos los colliders de las máscaras
			Alice.ChangeMask(mask_final);
			CheckVapor();
			if (mando!=null) mando.localScale = new Vector3(1,1,1);
			luz_1.localScale= new Vector3(0,0,0);
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(true);
			int i = 0;
			while(i < collidersMaskFinal.Length) {
				collidersMaskFinal[i].enabled = true;
				i++;
			}
		}
		
		// Independent of status: when this flag is "5", the libEfecto object is hidden whatever
		// branch ran.
		if (_Flags.GetFlagValue ("libelulaEnvidia") == "5") libEfecto.localScale = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Picks the ambient vapor from the separate "miniGameVapor" flag. For example, "6" or "7"
	/// turns both objects on, while "5" leaves only the small one.
	/// </summary>
	public virtual void CheckVapor()
	{
		if (UnityBuiltins.parseInt(_Flags.GetFlagValue ("miniGameVapor")) >= 6)
		{
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(true);
		}
		else
		{
			vaporAmbientePoco.SetActive(true);
			vaporAmbienteMucho.SetActive(false);
		}
	}
	
	public virtual void Start () 
	{
		this.ReadMissionStatus();
	}
	
	/// <summary>
	/// Called with the vent id that was blown. It acts only on the pairs status 1/id 0, status 6/id
	/// 1 and status 2/id 2; any other pair does nothing.
	/// </summary>
	public virtual System.Collections.IEnumerator SoplarVapor(int _idViento)
	{
		if (missionStatus == MS_VAPOR_3 && _idViento == 0)
		{
			Alice.ChangeMask(mask_vapor_0);
			print("Vapor soplado 0");
			yield return new WaitForSeconds(1f);
			// Blow runs as its own coroutine and is not awaited, so the status changes while the
			// animation plays.
			StartCoroutine_Auto(vapor_0.Blow());
			missionStatus = MS_VAPOR_2;
			libEfecto.localScale = new Vector3(1,1,1);
			// Enabling the next vent's collider is what makes the following step clickable.
			vapor_1.GetComponent<Collider2D>().enabled = true;
			SaveMissionStatus();
			int i = 0;
			while(i < collidersMaskVapor1.Length) {
				collidersMaskVapor1[i].enabled = true;
				i++;
			}
		}
		else if (missionStatus == MS_VAPOR_2 && _idViento == 1)
		{
			Alice.ChangeMask(mask_vapor_1);
			print("Vapor soplado 1");
			yield return new WaitForSeconds(1f);
			StartCoroutine_Auto(vapor_1.Blow());
			missionStatus = MS_VAPOR_1;
			vapor_2.GetComponent<Collider2D>().enabled = true;
			SaveMissionStatus();
			libEfecto.localScale = new Vector3(1,1,1);
			GameObject.Find("libelula").GetComponent<libelula>().DesactivarLibelula();
			int i = 0;
			while(i < collidersMaskVapor0.Length) {
				collidersMaskVapor0[i].enabled = true;
				i++;
			}
		}
		else if (missionStatus == MS_VAPOR_1 && _idViento == 2)
		{
			// Last vent: status becomes 3, progress flag 36 is set, the atril is shown and a
			// conversation flag is updated before the status is saved.
			Alice.ChangeMask(mask_final);
			int i = 0;
			while(i < collidersMaskFinal.Length) {
				collidersMaskFinal[i].enabled = true;
				i++;
			}
			print("Vapor soplado 2");
			yield return new WaitForSeconds(1f);
			StartCoroutine_Auto(vapor_2.Blow());
			missionStatus = MS_VAPOR_0;
			GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(36);
			StartCoroutine_Auto(GameObject.Find ("atril_obj").GetComponent<atril>().Show());
			_Flags.SetConversationFlag(TalkerId.Pereza, 4, 3);
			SaveMissionStatus();
		}
	}
	
	/// <summary>
	/// Shows and activates the dragonfly, then hides libEfecto one second later.
	/// </summary>
	public virtual System.Collections.IEnumerator UsarLibRuedas() 
	{
		GameObject.Find("libelula").transform.localScale = new Vector3(1,1,1);
		GameObject.Find("libelula").GetComponent<libelula>().ActivarLibelula();
		yield return new WaitForSeconds(1f);
		libEfecto.localScale = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Alice stays frozen for the whole sequence, about 2.5 seconds of waits. The window's Y scale
	/// shrinks from 1 to 0 over one second.
	/// </summary>
	public virtual System.Collections.IEnumerator UsarPuertaCoche() 
	{
		Alice.Freeze();
		// Starts the washer light blinking. lucesLavadora reads the mask location that is saved
		// below, so it keeps blinking after a reload.
		GameObject.Find("trastero_luz_lavadora").GetComponent<lucesLavadora>().running = true;
		ventanilla.Scale(new Vector3(1,1,1), new Vector3(1,0,1), 1f, CurveType.quad);
		yield return new WaitForSeconds(1f);
		print("Aparece la máscara");
		Vector3 localPos = mascara.transform.localPosition;
		localPos.z = -500;
		mascara.transform.localPosition = localPos;
		yield return new WaitForSeconds(0.5f);
		mascaraAnim.Play("cae");
		// Aqui activamos el final
		missionStatus = MS_FIN;
		SaveMissionStatus();
		_Flags.SetObjectLocation ("mascara", "trastero");
		_Flags.SetFlagValue("mascaraLiberada", "true");
		yield return new WaitForSeconds(1f);
		Alice.UnFreeze();
	}
	
	/// <summary>
	/// Toggles luz_1 by comparing its x scale to exactly 1: a scale of 1 becomes 0, and any other
	/// scale becomes 1. The toggle runs at every status.
	/// </summary>
	public virtual void UsarLampara() {
	//Cambiamos el flash
		if (luz_1.localScale.x == 1)
			luz_1.localScale = new Vector3(0,0,0);
		else
			luz_1.localScale = new Vector3(1,1,1);
			
	//Si estamos en el final, encendemos la luz	
		if (missionStatus == MS_VAPOR_0)
		{
			// Only status 3 advances here. The remote appears at half scale, while a reload in
			// status 7 shows it at full scale.
			missionStatus = LAMPARA_APAGADA;
			SaveMissionStatus();
			print("Enciendo la luz");
			if (mando!=null)
				mando.localScale = new Vector3(0.5f,0.5f,1);
			if (mandoAnims!=null) mandoAnims.Play("encendido");
		}
	}
	 
	/// <summary>
	/// The same scale toggle as UsarLampara, applied to luz_2, with no effect on the status.
	/// </summary>
	public virtual void UsarLamparaInicial() {
		if (luz_2.localScale.x == 1)
			luz_2.localScale = new Vector3(0,0,0);
		else
			luz_2.localScale = new Vector3(1,1,1);
	}
	
	public virtual void Main () {}
}
