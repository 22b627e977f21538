/*
 * Runs Alice's interaction with the object whose name is in actionObject, as a single coroutine.
 * It stops the timer and freezes Alice, then picks a case by exact object name. Most cases play an
 * animationManager state and wait its GetSecuenceTime before calling a scene controller found by
 * name, setting _Flags or calling CatchIt. Gated cases start SayNO when their flag or controller
 * check fails. Every case ends at the UnFreeze after the switch, so a case that yields keeps Alice
 * frozen until its last wait ends.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

public partial class Alice : characterInGame {
	IEnumerator doAction(){
		SetStopTimer(0);
		Freeze();
		
		// Matching is by exact, case-sensitive string. Any name without a case here gets the
		// generic pick-up in default.
		switch(actionObject){
			///////////////////////////
			//	   ESPEJOS			 //
			///////////////////////////
			case "object_espejo0":
				// Each mirror case compares its own index with _Flags.espejoElegido. For example,
				// object_espejo2 with espejoElegido == 2 travels to atalayaInterior at entry
				// espejos, and any other value, such as 0, travels to dormitorio at entry cama.
				// Both fields are set before ParseEspejo starts, because StartCoroutine runs it at
				// once up to its first yield.
				if(_Flags.espejoElegido == 0){
					travelEntry = "espejos";
					travelLocation = "atalayaInterior";
				}
				else{
					travelEntry = "cama";
					travelLocation = "dormitorio";
				}
				StartCoroutine(ParseEspejo());
			break;
			
			// Same rule as object_espejo0, matched against index 1.
			case "object_espejo1":
				if(_Flags.espejoElegido == 1){
					travelEntry = "espejos";
					travelLocation = "atalayaInterior";
				}
				else{
					travelEntry = "cama";
					travelLocation = "dormitorio";
				}
				StartCoroutine(ParseEspejo());
			break;
			
			// Same rule, matched against index 2.
			case "object_espejo2":
				if(_Flags.espejoElegido == 2){
					travelEntry = "espejos";
					travelLocation = "atalayaInterior";
				}
				else{
					travelEntry = "cama";
					travelLocation = "dormitorio";
				}
				StartCoroutine(ParseEspejo());
			break;
			
			// Same rule, matched against index 3.
			case "object_espejo3":
				if(_Flags.espejoElegido == 3){
					travelEntry = "espejos";
					travelLocation = "atalayaInterior";
				}
				else{
					travelEntry = "cama";
					travelLocation = "dormitorio";
				}
				StartCoroutine(ParseEspejo());
			break;
			
			// Same rule, matched against index 4.
			case "object_espejo4":
				if(_Flags.espejoElegido == 4){
					travelEntry = "espejos";
					travelLocation = "atalayaInterior";
				}
				else{
					travelEntry = "cama";
					travelLocation = "dormitorio";
				}
				StartCoroutine(ParseEspejo());
			break;
			
			// Only refuses. No flag, animation or inventory change happens.
			case "object_fake":
				StartCoroutine(SayNO());
			break;
			///////////////////////////
			//	   DORMITORIO		 //
			///////////////////////////
			case "object_ruedaDummy":
				// The flag is compared as a string, so only the exact value "true" lets the action
				// run, and any other value refuses.
				if(_Flags.GetFlagValue("colganteColocadoRueda") == "true"){
					StartCoroutine(PlayFX(1, 0.5f));
					animationManager.CambiarEstado(aliceFSB.accionar);
					// Leave(0), the flag reset and the object_collar theatre all happen one second
					// into the accionar state. Because the flag is set to "false", a second use of
					// the wheel refuses.
					yield return new WaitForSeconds(1);
					StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(0));
					_Flags.SetFlagValue("colganteColocadoRueda", "false");
					StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("object_collar"));
					}
				else
					StartCoroutine(SayNO());
			break;
			
			case "object_ordenador":
				animationManager.CambiarEstado(aliceFSB.accionar);
				// Waits the whole accionar sequence before SendMessage asks amiga500 to run
				// Enciende.
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject amiga  = GameObject.Find("amiga500");
				amiga.SendMessage("Enciende");
			break;
			
			case "object_jukebox":
				Freeze();
				animationManager.CambiarEstado(aliceFSB.accionar);
				// Starting bailarina one second before the sequence ends overlaps the two motions.
				// ShowJuke then follows 5 seconds later, and Alice stays frozen throughout.
				yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1);
				StartCoroutine(GameObject.Find("bailarina").GetComponent<bailarina>().Usar());
				yield return new WaitForSeconds(5);
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorDormitorio>().ShowJuke());
			break;
			
			case "object_cuadro":
				Freeze();
				animationManager.CambiarEstado(aliceFSB.accionar);
				// The two waits add up to the sequence time plus 4 seconds before ShowSlide
				// starts.
				yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1);
				yield return new WaitForSeconds(5);
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorDormitorio>().ShowSlide());
			break;
			
			case "object_armario":
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// The wardrobe opens only after the full accionar sequence and after
				// CatchIt(false).
				CatchIt(false);
				GameObject.Find("Controller").GetComponent<controladorDormitorio>().AbrirArmario();
			break;
			
			case "object_vaso":
				StartCoroutine(PlayFX(2,0.75f));
				// Both Pereza conversation flags are written before any wait, so they hold even if
				// the coroutine is stopped during the animation.
				_Flags.SetConversationFlag(TalkerId.Pereza, 18, 1);
				_Flags.SetConversationFlag(TalkerId.Pereza, 16, 3);
				animationManager.CambiarEstado(aliceFSB.recoger_3);
				// Splits recoger_3 so that Take(0) and CatchIt(true) land 1.8 s before its end,
				// and the remaining 1.8 s runs out before relaxE_O. With a 3 s sequence, for
				// example, the take happens at 1.2 s.
				yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1.8f);
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				CatchIt(true);
				yield return new WaitForSeconds(1.8f);
				animationManager.CambiarEstado(aliceFSB.relaxE_O);
			break;
			
			///////////////////////////
			//	SALA DE  MAQUINAS	 //
			///////////////////////////
			
			case "object_mascara":
				// Requires mascaraLiberada to be exactly "true". The take lands 1.7 s before
				// recoger_3 ends, and the 2 s wait that follows runs 0.3 s past the end of the
				// sequence.
				if(_Flags.GetFlagValue("mascaraLiberada") == "true"){
					Freeze();
					animationManager.CambiarEstado(aliceFSB.recoger_3);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1.7f);
					GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(1);
					CatchIt(true);
					yield return new WaitForSeconds(2);
					UnFreeze();
				}
				else{
					StartCoroutine(SayNO());
				}
			break;
			
			case "object_cajaCables":
				// The mini game prefab in miniGame[0] is instantiated without waiting, so the
				// final UnFreeze runs in the same frame.
				GameObject.Find("camera").GetComponent<camera>().ShowAvisoMando();
				Instantiate(miniGame[0]);
				CatchIt(false);
			break;
			
			case "object_ventilador":
				// recoger_1 plays on every path before any flag is read. With ventiladorActivo
				// exactly "false", Alice lifts, and ActivarVentilador is called only if
				// miniGameCablesTerminado is "true". With any other ventiladorActivo value, Alice
				// lifts and then refuses.
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				if(_Flags.GetFlagValue("ventiladorActivo") == "false"){
					if(_Flags.GetFlagValue("miniGameCablesTerminado") == "true"){
						StartCoroutine(PlayFX(1, 0));
						animationManager.CambiarEstado(aliceFSB.levantar);
						yield return new WaitForSeconds(animationManager.GetSecuenceTime());
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ActivarVentilador();
					}
					else{
						StartCoroutine(PlayFX(1, 0));
						animationManager.CambiarEstado(aliceFSB.levantar);
						yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					}
				}
				else{
					animationManager.CambiarEstado(aliceFSB.levantar);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					StartCoroutine(SayNO());
				}
				// Runs after all three branches.
				CatchIt(false);
			break;
			
			///////////////////////////
			//	   TRASTERO 		 //
			///////////////////////////
			
			case "object_collar_obj":
				// atril Show and the branch reset begin together with specific animation (3, 0),
				// and the case waits that animation's own length.
				StartCoroutine(PlayFX(5, 0.9f));
				StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
				GameObject.Find("Rama_07").GetComponent<rama_colgante>().BackToOriginalPosition();
				// Because time is declared inside this case, it stays in scope for the whole
				// switch. Later cases assign it before reading it, so putting braces around this
				// case would break their compile.
				float time = especificAnimationManager.GetAnimationTime(3, 0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(3, 0, time, false));
				yield return new WaitForSeconds(time);
			break;
			
			case "object_rama":
				// tuto_6 is shown only while haCogidoCollar reads exactly "false". The next line
				// sets it to "true", so later uses skip the tutorial.
				if(_Flags.GetFlagValue("haCogidoCollar") == "false")
					StartCoroutine(GameObject.Find("tuto_6").GetComponent<TutoText>().ShowTuto());
				_Flags.SetFlagValue("haCogidoCollar", "true");
				
				print("empieza el baile del arbol ");
				
				// Coger on Rama_07 runs alongside specific animation (4, 0), and the case waits
				// that animation's length.
				StartCoroutine(GameObject.Find("Rama_07").GetComponent<rama_colgante>().Coger());
				time = especificAnimationManager.GetAnimationTime(4, 0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(4, 0, time, false));
				yield return new WaitForSeconds(time);
			break;
				
			case "object_collar":
				// The collar goes to the inventory as "collar" after colganteLibelula3 finishes,
				// and the case then holds Alice for 2 more seconds.
				animationManager.CambiarEstado(aliceFSB.colganteLibelula3);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				animationManager.CambiarEstado(aliceFSB.relax);
				StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("collar"));
				yield return new WaitForSeconds (2);
			break;
			
			case "object_palo":
				// Take(1) on AnimsObjetos happens at the start of recoger_2, right after
				// CatchIt(true).
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				print("Abre el inventario y usa el palo en pereza");
				CatchIt(true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(1);
				PlayFX(1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
			break;
			
			case "object_comodaABREte":
				// Besides showing tuto_2, this moves box to local y 0 and keeps its current x and
				// z.
				StartCoroutine(GameObject.Find("tuto_2").GetComponent<TutoText>().ShowTuto());
				GameObject.Find("box").transform.localPosition = new Vector3(GameObject.Find("box").transform.localPosition.x, 0, GameObject.Find("box").transform.localPosition.z);
			break;
			
			case "object_vela":
				// Take(0) happens before the animation, while haCogidoVela is set only after
				// recoger_3 completes.
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				animationManager.CambiarEstado(aliceFSB.recoger_3);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				_Flags.SetFlagValue("haCogidoVela", "true");
				animationManager.CambiarEstado(aliceFSB.relax);
				CatchIt(true);
			break;
			
			case "object_arenaDummy":
				// Refuses when _Flags reports the location of arena as "Alice". Otherwise, after
				// both pick-up sequences, it sets haCogidoArena, moves Pereza flag 36 to 3 and
				// adds "arena" to the inventory.
				if(_Flags.GetObjectLocation("arena") != "Alice"){
					animationManager.CambiarEstado(aliceFSB.recoger_1);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					animationManager.CambiarEstado(aliceFSB.recoger_2);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					_Flags.SetFlagValue("haCogidoArena", "true");
					_Flags.SetConversationFlag(TalkerId.Pereza, 36, 3);
					StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("arena"));
					CatchIt(false);
				}
				else{
					StartCoroutine(SayNO());
				}
			break;
			
			///////////////////////////
			//	   Celda			 //
			///////////////////////////
			
			case "object_interruptor":
				// CanUseSwitch on controladorCelda gates the switch. OnUseInterruptor starts 1 s
				// before specific animation (0, 0) ends, and relax follows 1 s after that.
				if(GameObject.Find("Controller").GetComponent<controladorCelda>().CanUseSwitch()){
					print("Apaga la luz");
					time = especificAnimationManager.GetAnimationTime(0, 0);
					especificAnimationManager.PlayEspecificAnimation(0, 0, time);
					yield return new WaitForSeconds(time-1);
					StartCoroutine(GameObject.Find("Controller").GetComponent<controladorCelda>().OnUseInterruptor());
					yield return new WaitForSeconds(1);
					animationManager.CambiarEstado(aliceFSB.relax);
					CatchIt(false);
				}
				else{
					StartCoroutine(SayNO());
				}
			break;
			
			case "object_telefonoMesa":
				print("Descuelga el teléfono");
				// The phone works only once miniGameCeldaTerminado is exactly "true". Otherwise
				// Alice refuses without animating.
				if(_Flags.GetFlagValue("miniGameCeldaTerminado") == "true"){
					GameObject.Find("Controller").GetComponent<controladorCelda>().OnUseTelefono();
					CatchIt(false);
				}
				else
					StartCoroutine(SayNO());
			break;
			
			
			case "object_bailarina":
				// accionar plays on both paths. On success, Usar starts 0.5 s before the sequence
				// ends. On refusal, SayNO waits the sequence plus 1 s.
				if(GameObject.Find("Controller").GetComponent<controladorCelda>().CanUseBailarina()){
					animationManager.CambiarEstado(aliceFSB.accionar);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()-0.5f);
					StartCoroutine(GameObject.Find("bailarina").GetComponent<bailarina>().Usar());
					yield return new WaitForSeconds(0.5f);
					CatchIt(false);
				}
				else{
					animationManager.CambiarEstado(aliceFSB.accionar);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()+1);
					StartCoroutine(SayNO());
				}
			break;
			
			
			///////////////////////////
			//	   TELARAÑA			 //
			///////////////////////////
			
			case "object_escondite":
				// escondida is set before the hiding animation, and Esconderse runs only after
				// that animation's full length.
				escondida = true;
				print("Escondite");
				time = especificAnimationManager.GetAnimationTime(1, 0);
				especificAnimationManager.PlayEspecificAnimation(1, 0, time);
				yield return new WaitForSeconds(time);
				GameObject.Find("Controller").GetComponent<controladorTelaranya>().Esconderse();
				CatchIt(false);
			break;
			
			case "object_reloj":
				print("Reloj Arena");
				// Only works while controladorTelaranya reports EnElEscondite. Otherwise Alice
				// plays relaxNE_NO for 1 s. SetDummy(false) is called before the inner choice, and
				// SetDummy(true) is called after either inner branch.
				if(GameObject.Find("Controller").GetComponent<controladorTelaranya>().EnElEscondite()){
				print("Reloj Arena escondida");

					//opcion 1 cubrir reloj
					GameObject.Find("Controller").GetComponent<controladorTelaranya>().SetDummy(false);
					// When AteneaMirandoTela is true, Atenea switches to cubrirReloj and Alice
					// plays specific animation (1, 6).
					if(GameObject.Find("Controller").GetComponent<controladorTelaranya>().AteneaMirandoTela()){
						print("Reloj Arena mirando tela");

						GameObject.Find("psi_atenea").GetComponent<Atenea>().CambiarEstado(ateneaFSB.cubrirReloj);
						time = especificAnimationManager.GetAnimationTime(1, 6);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1, 6, time, false));
						yield return new WaitForSeconds(time);
					}
					else {
						//Opcion2 coger reloj
						Freeze();
						// In the other branch, Atenea is blocked for the whole sequence: animation
						// (1, 4), then the web animation (2, 1), then (1, 5). DesbloquearAtenea
						// runs only after the last of these.
						Transform reloj = GameObject.Find("object_reloj").transform;	
						controladorTelaranya telaraña = GameObject.Find("Controller").GetComponent<controladorTelaranya>();
						print("Reloj Arena no mirando tela");
						telaraña.BloquearAtenea();
						time = especificAnimationManager.GetAnimationTime(1, 4);
					
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1, 4, time, false));
						yield return new WaitForSeconds(time);
						
						//Cambiamos la caja a la animacion sin caja
						reloj.localScale = new Vector3(0,reloj.localScale.y,0);
						
						//Animamos la telaraña
						time = especificAnimationManager.GetAnimationTime(2, 1);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(2, 1, time, false));
						yield return new WaitForSeconds(time);
						
						// After the web animation, x scale is set back to 1.
						reloj.localScale = new Vector3(1,reloj.localScale.y,reloj.localScale.z);
						
						//animamos la alicia de vuelta con la caja
						time = especificAnimationManager.GetAnimationTime(1, 5);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1, 5, time, false));
						Freeze();
						yield return new WaitForSeconds(time);
						
						telaraña.DesbloquearAtenea();
						// Pereza flag 19 moves to 3 only once the clock has been taken back.
						_Flags.SetConversationFlag(TalkerId.Pereza,19,3);
						UnFreeze();
					}
					GameObject.Find("Controller").GetComponent<controladorTelaranya>().SetDummy(true);
					// Both hidden branches hold Alice for 2 more seconds before unfreezing.
					yield return new WaitForSeconds(2);
					UnFreeze();
				}else{
					animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
					print("Reloj Arena. No escondido");
					yield return new WaitForSeconds(1);
				}
			break;
			
			case "object_ruedaTelaraña":
				// Only changes Atenea's state and waits 3.5 s, with no CatchIt call.
				GameObject.Find("psi_atenea").GetComponent<Atenea>().CambiarEstado(ateneaFSB.cubrirReloj);
				yield return new WaitForSeconds(3.5f);
			break;
			
			case "object_ruedaTelarañaInicial":
				StartCoroutine(SayNO());
				CatchIt(false);
			break;
			
			case "object_tela":
				// Once miniGameTelaTerminado is "true", Alice refuses. Otherwise the web mini game
				// starts without waiting. CatchIt(false) runs either way.
				if(_Flags.GetFlagValue("miniGameTelaTerminado") == "true"){
					StartCoroutine(SayNO());
					CatchIt(false);
				}
				else{
					print("Usar telaraña");
					StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTelaranya>().EmpezarMiniJuego());
					CatchIt(false);
				}
			break;
			
			
			///////////////////////////
			//	   Ventanas			 //
			///////////////////////////
			
			case "object_ventana":
				// The flag is parsed as an integer, and only 0 or 2 open the window. A value of 1,
				// for example, refuses.
				if(UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameVentanas"))==0 || UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameVentanas"))==2) {
					animationManager.CambiarEstado(aliceFSB.accionar);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime());
					GameObject.Find("Controller").GetComponent<controladorVentanas>().AbrirVentana();
					CatchIt(false);
				}
				else{
					StartCoroutine(SayNO());
				}
			break;
			
			///////////////////////////
			//	   Sala de Maquinas	 //
			///////////////////////////
			
						
			
			case "object_trampilla":
				// AbrirTrampilla is called between recoger_1 and levanta, so the hatch opens while
				// Alice is still mid-gesture.
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().AbrirTrampilla();
				animationManager.CambiarEstado(aliceFSB.levanta);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				CatchIt(false);
			break;
			
			case "object_manivela":
				StartCoroutine(PlayFX(2, 1));
				// Sets Pereza flag 33 to 1. object_engranaje later moves it to 3.
				_Flags.SetConversationFlag(TalkerId.Pereza, 4, 1);
				_Flags.SetConversationFlag(TalkerId.Pereza, 33, 1);
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				CatchIt(true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().CogerManivela();
			break;
			
			case "object_engranaje":
				// PuedoAbrirPuerta gates the door. AbrirPuerta starts 1 s before accionarManivela
				// ends, and Pereza flag 33 becomes 3 one second later.
				if(GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().PuedoAbrirPuerta()){
					animationManager.CambiarEstado(aliceFSB.accionarManivela);
					yield return new WaitForSeconds(animationManager.GetSecuenceTime()-1);
					StartCoroutine(GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().AbrirPuerta());
					PlayFX(3);
					yield return new WaitForSeconds(1);
					_Flags.SetConversationFlag(TalkerId.Pereza, 33, 3);
					CatchIt(false);
				}
				else{
					StartCoroutine(SayNO());
				}
			break;
			
			case "object_tuberia":
				PlayFX(7);
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().UsarTuboVentilador());
				animationManager.CambiarEstado(aliceFSB.levanta);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// Disabling the pipe's Collider2D removes it from 2D collision and raycast queries
				// after use.
				GameObject.Find("object_tuberia").GetComponent<Collider2D>().enabled = false;
				CatchIt(false);
			break;
			
			case "object_manilla_roja":
				Freeze();
				// The flag is set before recoger_1. The take lands at the start of recoger_2, and
				// Alice then relaxes for 0.5 s.
				_Flags.SetConversationFlag(TalkerId.Pereza, 34, 1);
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Take(0);
				CatchIt(true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				yield return new WaitForSeconds(0.5f);
				UnFreeze();
			break;
			
			case "object_manija_completa":
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// Same sequence as object_manija_azul, but calls UsarManivelaRoja.
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().UsarManivelaRoja();
				CatchIt(false);
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
			break;
			
			case "object_manija_azul":
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// Same sequence as object_manija_completa, but calls UsarManivelaAzul.
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().UsarManivelaAzul();
				CatchIt(false);
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
			break;
			
			
			///////////////////////////
			//	   Monos			 //
			///////////////////////////
			
			case "object_comida":
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				// PillarComidaPerros is asked only after recoger_1. On success, Alice takes object
				// 0 and Pereza flags 47 and 9 move to 3. On failure, flag 47 becomes 1 and Alice
				// lifts for 2 s.
				if (GameObject.Find ("Controller").GetComponent<controladorMonos> ().PillarComidaPerros ()) {
					CatchIt (true);
					GameObject.Find ("AnimsObjetos").GetComponent<pickableObject> ().Take (0);
					animationManager.CambiarEstado (aliceFSB.recoger_2);
					_Flags.SetConversationFlag(TalkerId.Pereza, 47, 3);
					_Flags.SetConversationFlag(TalkerId.Pereza, 9, 3);
				} else {
					_Flags.SetConversationFlag(TalkerId.Pereza, 47, 1);
					animationManager.CambiarEstado (aliceFSB.levantar);
					yield return new WaitForSeconds(2);
				}
				// Read after either branch's state change, so the wait is one second less than
				// whichever state is now current.
				yield return new WaitForSeconds (animationManager.GetSecuenceTime()-1);

			break;
			
			///////////////////////////
			//		Trastero		 //
			///////////////////////////
			case "object_lampara":
				// UsarLampara runs after the whole accionar sequence. The sound is started first
				// with its own delay.
				StartCoroutine(PlayFX(3, 1));
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarLampara();
			break;
			
			case "object_lamparaInicial":
				Freeze();
				StartCoroutine(PlayFX(3, 1));
				// UsarLamparaInicial runs 1 s before specific animation (1, 0) ends, and
				// relaxNE_NO comes 0.99 s later.
				time = especificAnimationManager.GetAnimationTime(1 , 0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1, 0, time , false));
				yield return new WaitForSeconds(time-1);
				GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarLamparaInicial();
				yield return new WaitForSeconds(0.99f);
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				UnFreeze();
			break;
			

			//En vez de animar a Alice saca un dialogo
			case "object_buitreMalo":
				// Pereza flag 54 is set to 1 before the refusal.
				_Flags.SetConversationFlag(TalkerId.Pereza, 54, 1);
				StartCoroutine(SayNO());
			break;
			
			default:
				// The generic pick-up plays fxCoger directly, runs recoger_1, calls CatchIt(true),
				// and then waits out recoger_2.
				print ("default");
				fxPlayer.Play(fxCoger);
				animationManager.CambiarEstado(aliceFSB.recoger_1);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				CatchIt(true);
				animationManager.CambiarEstado(aliceFSB.recoger_2);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
			break;
		}
		// Reached after every case. Cases that only started coroutines without waiting unfreeze in
		// the same frame.
		UnFreeze();
	}
}
