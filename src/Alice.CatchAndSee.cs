/*
 * Runs Alice's reactions when the player picks up, uses or looks at a scene object, choosing the
 * reaction by the string held in actionObject. ParseCatch and ParseSee are coroutines that zero
 * the stop timer and freeze Alice, then run a per-object sequence: they play animations and wait
 * for their lengths, read and write string flags in the shared _Flags state, and call room
 * controllers found by name. Each coroutine unfreezes Alice once at the end. CatchIt and SeeIt are
 * follow-up steps: CatchIt can remove the object and show it entering the inventory, and SeeIt
 * starts minigame prefabs or adds waits for looked-at objects. All four need actionObject set
 * first and the named scene objects present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Alice : characterInGame
{

	//metodos
	public virtual IEnumerator ParseCatch(){

		// The stop timer is zeroed and Alice frozen before any branch runs; the single UnFreeze
		// after the switch releases her only after the chosen branch's yields finish, so she stays
		// locked through its whole sequence.
		SetStopTimer (0f);
		Freeze ();
		// Each case must match the exact scene object name in actionObject; any name not listed
		// falls to the default pickup sequence.
		switch (actionObject)
		{
			//los espejos muestran las diferentes localizaciones a las que accedes mediante el
			case "object_espejo0":
			// The five mirror cases differ only in the index compared: only the mirror whose
			// number equals _Flags.espejoElegido sets travel to atalayaInterior with entry
			// "espejos", and every other mirror sends Alice to dormitorio at "cama". With
			// espejoElegido 2, object_espejo2 goes to atalayaInterior and object_espejo0 goes to
			// dormitorio.
			if (_Flags.espejoElegido == 0) {
				travelEntry="espejos";
				travelLocation="atalayaInterior";		
			} else {
				travelEntry="cama";
				travelLocation="dormitorio";
			}

			// ParseEspejo is started without being awaited, so this coroutine reaches UnFreeze at
			// once while the mirror sequence runs on its own.
			StartCoroutine ( ParseEspejo() );
			break;
			case "object_espejo1":
			if (_Flags.espejoElegido == 1) {
				travelEntry="espejos";
				travelLocation="atalayaInterior";		
			} else {
				travelEntry="cama";
				travelLocation="dormitorio";
			}			
			StartCoroutine ( ParseEspejo() );
			break;
			case "object_espejo2":
			if (_Flags.espejoElegido == 2) {
				travelEntry="espejos";
				travelLocation="atalayaInterior";		
			} else {
				travelEntry="cama";
				travelLocation="dormitorio";
			}			
			StartCoroutine ( ParseEspejo() );
			break;
			case "object_espejo3":
			if (_Flags.espejoElegido == 3) {
				travelEntry="espejos";
				travelLocation="atalayaInterior";		
			} else {
				travelEntry="cama";
				travelLocation="dormitorio";
			}			
			StartCoroutine ( ParseEspejo() );
			break;
			case "object_espejo4":
			if (_Flags.espejoElegido == 4) {
				travelEntry="espejos";
				travelLocation="atalayaInterior";		
			} else {
				travelEntry="cama";
				travelLocation="dormitorio";
			}			
			StartCoroutine ( ParseEspejo() );
			break;
		case "object_fake":
			StartCoroutine(SayNO());
			break;
			case "object_ruedaDummy":
			// Flags are stored as strings, so the test compares with "true". The wheel gives back
			// the pendant only when it was placed there; the flag is then cleared and
			// object_collar is shown entering the inventory.
			if(_Flags.GetFlagValue("colganteColocadoRueda") =="true"){
				StartCoroutine(PlayFX(1,0.5f));
				animationManager.CambiarEstado(aliceFSB.accionar);
				// The one-second wait lets the action animation play before the pendant is taken
				// off the wheel.
				yield return new WaitForSeconds(1f);
				StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(0));
				_Flags.SetFlagValue("colganteColocadoRueda","false");
				StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("object_collar"));
			}
			else
				StartCoroutine(SayNO());

			break;
			
			case "object_ordenador":
				animationManager.CambiarEstado(aliceFSB.accionar);
				// The full action animation plays before "Enciende" is sent by SendMessage, which
				// looks the receiver method up by name on the found object.
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject a500=GameObject.Find("amiga500");
				a500.SendMessage("Enciende");

			break;
			case "object_jukebox":
			Freeze();
			animationManager.CambiarEstado(aliceFSB.accionar);
			// The bailarina starts one second before the action animation ends, and five more
			// seconds pass before the dormitorio controller runs ShowJuke.
			yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1f);
			StartCoroutine(GameObject.Find("bailarina").GetComponent<bailarina>().Usar());
				yield return new WaitForSeconds(5f);
			StartCoroutine(GameObject.Find("Controller").GetComponent<controladorDormitorio>().ShowJuke());
			break;
			case "object_cuadro":
				Freeze();
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1f);
				yield return new WaitForSeconds(5f);
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorDormitorio>().ShowSlide());
			break;
			case "object_armario":
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				CatchIt(false);
				GameObject.Find("Controller").GetComponent<controladorDormitorio>().AbrirArmario();
			break;
			case "object_vaso":
				StartCoroutine(PlayFX(2,0.75f));
				_Flags.SetConversationFlag(TalkerId.Pereza,18,1);
				_Flags.SetConversationFlag(TalkerId.Pereza,16,3);
				animationManager.CambiarEstado(aliceFSB.recoger_3);
				// The wait stops 1.8 seconds short of the pickup animation, so the glass is taken
				// and sent to the inventory mid-animation. The next 1.8-second wait covers the
				// remainder before the idle pose.
				yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1.8f);
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				CatchIt (true);
				yield return new WaitForSeconds(1.8f);
				
				animationManager.CambiarEstado(aliceFSB.relaxE_O);
			break;
			case "object_mascara":
				// The mask can be picked up only once "mascaraLiberada" reads "true"; otherwise
				// Alice refuses.
				if(_Flags.GetFlagValue("mascaraLiberada") == "true")
				{
					Freeze();
					animationManager.CambiarEstado(aliceFSB.recoger_3);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1.7f);
					GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(1);
					CatchIt (true);
					yield return new WaitForSeconds(2f);
					UnFreeze();
				}
				else StartCoroutine(SayNO());	
			break;
			case "object_cajaCables":
				GameObject.Find("camera").GetComponent<camera>().ShowAvisoMando();
				// CatchIt(false) only logs, so the cable box stays in the scene while the
				// miniGame[0] prefab runs.
				Instantiate(miniGame[0]);//pasillos.cables
				CatchIt(false);
			break;
			
			case "object_ventilador":
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// The fan reacts only while "ventiladorActivo" is "false". Within that branch, the
				// controller activates it only if the cables minigame flag is "true"; otherwise
				// Alice just plays the lift animation. When the fan is already active, Alice
				// refuses after the animation.
				if(_Flags.GetFlagValue("ventiladorActivo") =="false"){	
					//comprobar si ya lo hemos reparado o no
					//si lo hemos reparado, animacion de activarlo					
					if(_Flags.GetFlagValue("miniGameCablesTerminado") == "true"){
						PlayFX(1);
						animationManager.CambiarEstado(aliceFSB.levantar);
						yield return new WaitForSeconds(animationManager.GetSecuenceTime());
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ActivarVentilador();
					}
					else{
						PlayFX(1);
						animationManager.CambiarEstado(aliceFSB.levantar);
						yield return new WaitForSeconds(animationManager.GetSecuenceTime());
						PlayFX(1);
					}
				}
				else
				{
					animationManager.CambiarEstado(aliceFSB.levantar);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					StartCoroutine(SayNO());
				}
				// Every ventilador path ends here; CatchIt(false) only logs and never removes the
				// object.
				CatchIt(false);
			break;
			case "object_collar_obj":

                
				StartCoroutine(PlayFX(5,0.9f));
				StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());//el atril se va
				GameObject.Find("Rama_07").GetComponent<rama_colgante>().BackToOriginalPosition();
				// The clip length is fetched first, and that same value is both passed to the play
				// call and waited on, so the sequence resumes exactly when the clip ends.
				float _tempTime=especificAnimationManager.GetAnimationTime(3, 0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(3,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime);
				// The tuto_6 text shows only on the first take, because the flag is set to "true"
				// right after the test.
				if(_Flags.GetFlagValue("haCogidoCollar")=="false")StartCoroutine(GameObject.Find("tuto_6").GetComponent<TutoText>().ShowTuto());	
				_Flags.SetFlagValue("haCogidoCollar","true");
				
				
				print("empieza el baile del arbol ");
				
				// Rama_07 runs Coger while specific animation (4,0) plays. After that animation
				// and the colganteLibelula3 state finish, "collar" is shown entering the
				// inventory.
				StartCoroutine(GameObject.Find("Rama_07").GetComponent<rama_colgante>().Coger());				
				_tempTime=especificAnimationManager.GetAnimationTime(4, 0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(4,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime);//esperamos q termina la animacion
				animationManager.CambiarEstado(aliceFSB.colganteLibelula3);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				animationManager.CambiarEstado(aliceFSB.relax);
				StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("collar"));
				yield return new WaitForSeconds(2f);
			break;
			case "object_palo":
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				print("Abre el inventario y usa el palo en pereza");
				CatchIt(true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(1);
				PlayFX(1);//palo
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				StartCoroutine(GameObject.Find("tuto_2").GetComponent<TutoText>().ShowTuto());
	
				
				// The inventory box's local Y is reset to zero after the tuto_2 text starts,
				// keeping its X and Z.
				Vector3 pos = GameObject.Find("box").transform.localPosition;
				pos.y = 0;
				GameObject.Find("box").transform.localPosition = pos;
			break;
			case "object_vela":
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				animationManager.CambiarEstado(aliceFSB.recoger_3);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				_Flags.SetFlagValue("haCogidoVela","true");
				animationManager.CambiarEstado(aliceFSB.relax);
				CatchIt(true);
			break;
			case "object_arenaDummy":
				// Sand can be taken only while its recorded location is not "Alice". Taking it
				// sets "haCogidoArena" and a Pereza conversation flag, then shows "arena" entering
				// the inventory.
				if(_Flags.GetObjectLocation("arena") != "Alice")
				{
					animationManager.CambiarEstado(aliceFSB.recoger_1);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					animationManager.CambiarEstado(aliceFSB.recoger_2);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					_Flags.SetFlagValue("haCogidoArena","true");
					_Flags.SetConversationFlag(TalkerId.Pereza,36,3);
					StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("arena"));
					CatchIt(false);
				}
				else
					StartCoroutine(SayNO());

			break;

			case "object_interruptor":
				// The celda controller decides whether the switch can be used. OnUseInterruptor
				// starts one second before the specific animation ends, and the last second is
				// waited afterwards.
				if(GameObject.Find("Controller").GetComponent<controladorCelda>().CanUseSwitch()){
				print("Apaga la luz");
				
				_tempTime=especificAnimationManager.GetAnimationTime(0, 0);
				especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime);
				yield return new WaitForSeconds(_tempTime-1f);
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorCelda>().OnUseInterruptor());
				yield return new WaitForSeconds(1f);
				
				animationManager.CambiarEstado(aliceFSB.relax);
				CatchIt(false);
				}
				else
					StartCoroutine(SayNO());
			break;
			case "object_telefonoMesa":
				print("Descuelga el teléfono");
				// The phone is usable only after "miniGameCeldaTerminado" reads "true".
				if(_Flags.GetFlagValue("miniGameCeldaTerminado") == "true"){
					GameObject.Find("Controller").GetComponent<controladorCelda>().OnUseTelefono();
					CatchIt(false);
				}
				else{	
					StartCoroutine(SayNO());
				}
			break;
			case "object_bailarina":
				// Both outcomes play the action animation. On success the bailarina starts half a
				// second before it ends; on refusal the wait is one second longer than the
				// animation.
				if(GameObject.Find("Controller").GetComponent<controladorCelda>().CanUseBailarina()){
					animationManager.CambiarEstado(aliceFSB.accionar);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()-0.5f);
					StartCoroutine(GameObject.Find("bailarina").GetComponent<bailarina>().Usar());
					yield return new WaitForSeconds(0.5f);
					CatchIt(false);
				}
				else
				{
					animationManager.CambiarEstado(aliceFSB.accionar);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()+1f);
					StartCoroutine(SayNO());
				}
			break;
			case "object_escondite":
				// escondida is set at once, before the hiding animation ends and before the
				// controller's Esconderse is called.
				escondida=true;
				print("Escondite");
				_tempTime=especificAnimationManager.GetAnimationTime(1, 0);
				especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime);
				yield return new WaitForSeconds(_tempTime);//esperamos q termina la animacion
				GameObject.Find("Controller").GetComponent<controladorTelaranya>().Esconderse();
				CatchIt(false);
			break;			
			case "object_reloj":
				print("Reloj Arena");
				// The hourglass is handled only while the controller reports Alice in the hiding
				// spot. SetDummy(false) here is paired with SetDummy(true) after either inner
				// branch.
				if(GameObject.Find("Controller").GetComponent<controladorTelaranya>().EnElEscondite())
				{
					print("Reloj Arena escondida");
				GameObject.Find("Controller").GetComponent<controladorTelaranya>().SetDummy(false);
					// When AteneaMirandoTela is false, Atenea covers the hourglass while Alice's
					// animation plays. When it is true, Atenea is blocked, the hourglass is hidden
					// during animation (2,1) and restored after it, then Atenea is unblocked and a
					// flag is set.
					if(!GameObject.Find("Controller").GetComponent<controladorTelaranya>().AteneaMirandoTela()){
					print("Reloj Arena mirando tela");
					GameObject.Find("psi_atenea").GetComponent<Atenea>().CambiarEstado(ateneaFSB.cubrirReloj);
					_tempTime=especificAnimationManager.GetAnimationTime(1, 6);
					StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,6,_tempTime,false));
					yield return new WaitForSeconds(_tempTime);//esperamos q termina la animacion
					}
					
					else{
						Freeze();
						Transform reloj=GameObject.Find("object_reloj").transform;
						controladorTelaranya cTela =GameObject.Find("Controller").GetComponent<controladorTelaranya>();
						print("Reloj Arena no mirando tela");
						cTela.BloquearAtenea();
						_tempTime=especificAnimationManager.GetAnimationTime(1, 4);
					 	StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,4,_tempTime,false));
						yield return new WaitForSeconds(_tempTime);//esperamos q termina la animacion
						// Only the X component of localScale changes, so setting it to 0 hides the
						// hourglass and setting it back to 1 shows it again, while Y and Z keep
						// their values.
						Vector3 escalaReloj = reloj.localScale;
						escalaReloj.x=0;
						reloj.localScale = escalaReloj;
						_tempTime=especificAnimationManager.GetAnimationTime(2, 1);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(2,1,_tempTime,false));
						yield return new WaitForSeconds(_tempTime);//esperamos q termina la animacion
						escalaReloj = reloj.localScale;
						escalaReloj.x=1;
						reloj.localScale = escalaReloj;
						_tempTime=especificAnimationManager.GetAnimationTime(1, 5);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,5,_tempTime,false));
						Freeze();
						yield return new WaitForSeconds(_tempTime);//esperamos q termina la animacion
						cTela.DesbloquearAtenea();
						_Flags.SetConversationFlag(TalkerId.Pereza,19,3);
						UnFreeze();
					}
					GameObject.Find("Controller").GetComponent<controladorTelaranya>().SetDummy(true);
					yield return new WaitForSeconds(2f);
					UnFreeze();
				}
				else{
					// Outside the hiding spot, Atenea covers the hourglass after one second and
					// Alice refuses 3.5 seconds later.
					animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
					print("Reloj Arena. No escondido");
					yield return new WaitForSeconds(1);
					GameObject.Find("psi_atenea").GetComponent<Atenea>().CambiarEstado(ateneaFSB.cubrirReloj);
					yield return new WaitForSeconds(3.5f);
					StartCoroutine(SayNO());
					CatchIt(false);
				}
			break;
			case "object_tela":
				// Once the tela minigame flag reads "true", the web gets only a refusal; before
				// that, the controller's minigame coroutine is started.
				if(_Flags.GetFlagValue("miniGameTelaTerminado") == "true")
					{
						StartCoroutine(SayNO());
						CatchIt(false);
					}
					else{
						print("Usar telaraña");
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTelaranya>().EmpezarMiniJuego());
				CatchIt(false);
					}
			break;
			case "object_ventana":

                // int.Parse throws if the flag string is not an integer. The window opens only for
                // values 0 or 2, and any other value gets a refusal.
                int vent = int.Parse(_Flags.GetFlagValue("miniGameVentanas"));
				 if( vent== 0 || vent== 2){
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorVentanas>().AbrirVentana();
				CatchIt(false);
			}
			else StartCoroutine(SayNO());
			break;
			
			case "object_trampilla":
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().AbrirTrampilla();
				animationManager.CambiarEstado(aliceFSB.levanta);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				CatchIt(false);
			break;
			
			
			case "object_manivela":
				// The crank pickup sets two conversation flags and calls CatchIt(true) between the
				// two pickup animations. It tells the controller CogerManivela after the second
				// one ends.
				StartCoroutine(PlayFX(2,1f));
				_Flags.SetConversationFlag(TalkerId.Pereza,4,1);
				_Flags.SetConversationFlag(TalkerId.Pereza,33,1);
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				
				CatchIt (true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().CogerManivela();
			break;
			case "object_engranaje":
				// The gear works only when PuedoAbrirPuerta allows it. AbrirPuerta starts one
				// second before the crank animation ends, and a Pereza flag is set after the final
				// second.
				if(GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().PuedoAbrirPuerta()){
					animationManager.CambiarEstado(aliceFSB.accionarManivela);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1f);
					StartCoroutine(GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().AbrirPuerta());
					PlayFX(3);//manivela
					yield return new WaitForSeconds(1f);
					_Flags.SetConversationFlag(TalkerId.Pereza,33,3);
					CatchIt(false);
				}
				else StartCoroutine(SayNO());
			break;
			case "object_tuberia":
				PlayFX(7);//manivela
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().UsarTuboVentilador());
				animationManager.CambiarEstado(aliceFSB.levanta);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// Disabling the pipe's 2D collider stops it from being clicked again.
				GameObject.Find("object_tuberia").GetComponent<Collider2D>().enabled = false;
				CatchIt(false);
			break;
			case "object_manilla_roja":
				Freeze();
				
				_Flags.SetConversationFlag(TalkerId.Pereza,34,1);
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				CatchIt (true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				yield return new WaitForSeconds(0.5f);
				UnFreeze();
			break;
			case "object_manija_completa":
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().UsarManivelaRoja();
				CatchIt(false);
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
			break;
			case "object_manija_azul":
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().UsarManivelaAzul();
				CatchIt(false);
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
			break;
			case "object_comida":
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// Food is taken only when PillarComidaPerros returns true. Both paths set Pereza
				// flag 47, to 3 on success and 1 otherwise, and both end by waiting the current
				// animation length.
				if(GameObject.Find("Controller").GetComponent<controladorMonos>().PillarComidaPerros()){
					CatchIt(true);
					GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
					animationManager.CambiarEstado(aliceFSB.recoger_2);
					_Flags.SetConversationFlag(TalkerId.Pereza,47,3);
					_Flags.SetConversationFlag(TalkerId.Pereza,9,3);
				}
				else{
					_Flags.SetConversationFlag(TalkerId.Pereza,47,1);
					animationManager.CambiarEstado(aliceFSB.levantar);
					yield return new WaitForSeconds(2f);
				}
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
			break;
			case "object_lampara":
				StartCoroutine(PlayFX(3,1f));
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarLampara();
				
			break;
			
			case "object_lamparaInicial":
				Freeze();
				StartCoroutine(PlayFX(3,1f));
				_tempTime=especificAnimationManager.GetAnimationTime(1, 0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime,false));
				// UsarLamparaInicial is called one second before the specific animation ends, and
				// the following 0.99-second wait covers the remainder.
				yield return new WaitForSeconds(_tempTime-1f);
				GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarLamparaInicial();
				yield return new WaitForSeconds(0.99f);
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				UnFreeze();
			break;

            case "object_buitreMalo":
                _Flags.SetConversationFlag(TalkerId.Pereza, 54, 1);
				StartCoroutine(SayNO());
			break;

            // resto de acciones
			default:
				// An object without its own case is a plain pickup: the catch sound plays,
				// CatchIt(true) runs after the first pickup animation, and then the second pickup
				// animation is awaited.
				fxPlayer.Play(fxCoger);
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				CatchIt(true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				print("default");
			break;
		}
		// This runs after every branch, including those that already called UnFreeze themselves.
		UnFreeze();
	}
	
	/// <summary>
	/// When moveToAlice is true, this finds the scene object named by actionObject, sends it
	/// "Delete", and starts the inventory animation for an item of the same name; with false it
	/// only logs. GameObject.Find returns null when no active object has that name, so the
	/// SendMessage call then throws.
	/// </summary>
	public virtual void CatchIt (bool moveToAlice)
	{

		if (moveToAlice) {
			GameObject obj=GameObject.Find (actionObject);
			obj.SendMessage("Delete");
			StartCoroutine(GameObject.Find ("box").GetComponent<inventory> ().NewObjectTheatre (actionObject));
		}
		print ("He cogido " + actionObject);
	}


	public virtual IEnumerator ParseSee ()
	{
		// This uses the same frame as ParseCatch: the timer is zeroed, Alice is frozen, and one
		// UnFreeze follows the switch. An unlisted object gets no action beyond that pair.
		SetStopTimer (0f);
		GameObject obj = null;
		float _tempTime;
		Freeze ();

		switch (actionObject)
		{
	// Looking at any mirror does nothing but freeze and unfreeze.
	case "object_espejo0":
	case "object_espejo1":
	case "object_espejo2":
	case "object_espejo3":
	case "object_espejo4":
			
				break;
			case "object_grietaSinTerminar":
				_tempTime=especificAnimationManager.GetAnimationTime(1, 0);
				especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime);
				yield return new WaitForSeconds(_tempTime);//esperamos q termina la animacion
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				yield return new WaitForSeconds(1);
			break;
			
			
			case "object_ordenador":
			// Unlike the catch path, looking at the computer also starts a sound before "Enciende"
			// is sent.
			StartCoroutine(PlayFX(2,0.5f));
				animationManager.CambiarEstado(aliceFSB.accionar);
			yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject a500=GameObject.Find("amiga500");
				a500.SendMessage("Enciende");
			
			break;
			case "entradaLaberinto":
			yield return new WaitForSeconds(1f);
			_Flags.SetConversationFlag(TalkerId.Pereza,23,1);
			StartCoroutine(SayNO());
			break;
			case "psi_arpa":
			Freeze();
		animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
			yield return new WaitForSeconds(1f);
			
			// playSong is sent by message, and SeeIt is started without being awaited, so its
			// six-second wait runs alongside the three-second wait here.
			obj=GameObject.Find("psi_arpa");
			obj.SendMessage("playSong");
			StartCoroutine(SeeIt());
			yield return new WaitForSeconds(3f);
				
			UnFreeze();
			break;
			case "object_panal":
			animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
			yield return new WaitForSeconds(1f);
			break;
			case "object_arenaDummy":
				// Looking at the sand starts its minigame through SeeIt only while the conchas
				// minigame flag reads "false".
				if(_Flags.GetFlagValue("miniGameConchasTerminado")=="false")
					StartCoroutine(SeeIt());
				else
					StartCoroutine(SayNO());
			break;
			case "object_ruedaDummy":
				StartCoroutine(SeeIt());
			break;
			
			case "object_charco":
			// The first look at the puddle makes the flor play "crece", plays the ig_flor5 sound
			// and sets "florLabDespierta". Later looks only turn Alice's head and force gota_01 to
			// play.
			if(_Flags.GetFlagValue("florLabDespierta") == "true"){

				animationManager.CambiarEstado(aliceFSB.vueltaCabeza);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				StartCoroutine( GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(3f));
			}
			else{
			animationManager.CambiarEstado(aliceFSB.relaxE_O);
			yield return new WaitForSeconds(1);
			GameObject.Find("flor").GetComponent<animation>().Play("crece");
			print("miro charco");
			yield return new WaitForSeconds(2);
			StartCoroutine(GameObject.Find("ig_flor5").GetComponent<flor>().PlaySound());
			_Flags.SetFlagValue("florLabDespierta","true");
			}
			break;
			case "object_puertaPlayaDummy":
				StartCoroutine(SeeIt());
			break;
			case "object_cajaCables":
				obj=GameObject.Find("solucion_cables");
				obj.SendMessage("_Activate");
			break;
			case "atril_obj":
				obj=GameObject.Find("atril_obj");
				// Both atril cases share this sequence: a 0.2-second wait lets the look animation
				// begin, then ShowText and SeeIt start without being awaited.
				animationManager.CambiarEstado(aliceFSB.mirarAtril)	;
				yield return new WaitForSeconds(0.2f);
				StartCoroutine(	obj.GetComponent<atril>().ShowText());
				StartCoroutine(SeeIt());
			break;
			case "atril_obj2":
				obj=GameObject.Find("atril_obj2");
				animationManager.CambiarEstado(aliceFSB.mirarAtril)	;
				yield return new WaitForSeconds(0.2f);
				StartCoroutine(	obj.GetComponent<atril>().ShowText());
				StartCoroutine(SeeIt());
			break;
			case "object_colgantes":
				// ShowImages is started without being awaited, so Alice unfreezes while the images
				// are still showing.
				StartCoroutine(GameObject.Find("Controller").GetComponent<SecretController>().ShowImages());
			break;
		}
		UnFreeze ();
	}

	/// <summary>
	/// This is started from ParseSee and switches again on actionObject. The sand and the wheel
	/// open miniGame[0] and the beach door opens miniGame[1], while the harp only waits six
	/// seconds. For the wheel, it freezes for the minigame and shows the controller notice only
	/// when _Flags.wiimoteEnabled is false.
	/// </summary>
	public virtual IEnumerator SeeIt ()
	{
		print ("He mirado " + actionObject);
		switch (actionObject) {
			case "psi_arpa":
				yield return new WaitForSeconds(6);
			break;
			case "object_arenaDummy":
				Instantiate(miniGame[0]);
				break;
			case "object_ruedaDummy":
				FreezeMiniGame ();
				animationManager.CambiarEstado(aliceFSB.mirarNorte);
				yield return new WaitForSeconds(0.2f);	
					if(!_Flags.wiimoteEnabled) GameObject.Find("camera").GetComponent<camera>().ShowAvisoMando();
					Instantiate(miniGame[0]);
			break;
			case "object_puertaPlayaDummy":
				Instantiate(miniGame[1]);
				break;
		}
		
	}

}
