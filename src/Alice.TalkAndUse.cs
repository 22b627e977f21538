/*
 * Runs Alice's reactions when the player talks to a target, uses an inventory item on a target, or
 * steps through a mirror. ParseTalk and ParseUse freeze Alice and then switch on actionObject, the
 * target's name. ParseUse also checks actionObject2, the held item's icon name. Each branch times
 * animations and sounds with yields, reads and writes string flags in _Flags, and drives scene
 * controllers looked up by GameObject name. A use that matches no branch falls through to SayNO.
 * Successful uses start useIt as an inspect-and-relax follow-up.
 */
using UnityEngine;
using System.Collections;

public partial class Alice : characterInGame {

	//--------------------------------------------------------------
	public override IEnumerator ParseTalk()
	{		
		SetStopTimer(0); //disable auto animation
		if(!panelConversaciones)
			panelConversaciones = GameObject.FindGameObjectWithTag("panelCamara").GetComponent<talkPanel>();
		
		// ParseTalk has no early exit, so every case, and an unmatched name, reaches the UnFreeze
		// after the switch.
		Freeze();
		
		
		switch(actionObject)
		{
		// The flag is compared as a string, so any value other than "true" takes the sleeping
		// branch.
		case "psi_pereza":
			if(_Flags.GetFlagValue("perezaDespierta")=="true")
			{
				if(_Flags.GetFlagValue("haCogidoCollar")!="true")
				{
					// The tutorial coroutine is started without waiting on it, and the fixed
					// 3-second wait keeps Alice frozen while it shows.
					StartCoroutine(GameObject.Find("tuto_4").GetComponent<TutoText>().ShowTuto()); //no tienes nada que responder
					yield return new WaitForSeconds(3);
				}
				else
				{
					// Alice is put in a posture before the panel opens, so she is already settled
					// when the conversation appears.
					animationManager.CambiarEstado(aliceFSB.relaxSE_SO);
					StartCoroutine( panelConversaciones.Open(TalkerId.Pereza) );
					GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(17);
					TalkIt();
				}
			}
			else
			{
				// The hint coroutine gets a 5-second head start before the refusal. SayNO is only
				// started, not awaited, so the UnFreeze after the switch runs while SayNO still
				// holds its own Freeze.
				StartCoroutine(GameObject.Find("Controller").GetComponent<ArbolController>().ShowPalito());
				yield return new WaitForSeconds(5);
				print("Pereza esta dormida. Debes despertarla. Busca algo para despertarla");
				StartCoroutine(SayNO());
			}
			break;
		case "psi_arpa":
			StartCoroutine( panelConversaciones.Open(TalkerId.Arpa) );
			GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(18);
			TalkIt();
			break;
		// This decoy target only ever gets a refusal.
		case "psi_fake_envidia":
			StartCoroutine(SayNO());
			break;
		case "psi_ninoBarranco":
			GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(19);
			
			// Talking to this boy also changes Pereza's conversation state, so her later dialogue
			// depends on whether this talk took place.
			_Flags.SetConversationFlag(TalkerId.Pereza,3,1);
			_Flags.SetConversationFlag(TalkerId.Pereza,26,1);
			
			StartCoroutine( panelConversaciones.Open(TalkerId.NinyoBarranco) );
			// The boy's state change is a coroutine, so he turns toward Alice while the panel is
			// opening.
			StartCoroutine(GameObject.Find("psi_ninoBarranco").GetComponent<NinoBarranco>().CambiarEstado(ninoBarrancoFSB.mirarAlice));
			TalkIt();
			break;
		case "psi_ninyo_playa":
			GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(20);
			StartCoroutine( panelConversaciones.Open(TalkerId.NinyoPlaya) );
			
			_Flags.SetConversationFlag(TalkerId.Pereza,38,1);
			_Flags.SetConversationFlag(TalkerId.Pereza,6,1);
			
			StartCoroutine(GameObject.Find("psi_ninyo_playa").GetComponent<NinoPlaya>().CambiarEstado(ninoPlayaFSB.mirarAlice));
			TalkIt();
			break;
		case "psi_atenea":
			animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
			GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(21);
			// The cloth's collider is enabled only here, so the cloth cannot be clicked before
			// Atenea has been spoken to.
			GameObject.Find("object_tela").GetComponent<Collider2D>().enabled = true;
			//No premitimos que podamos desimular con la mascara hasta activar primero el flag StatsManager 21 llamado "buscarPadreAtenea" en la siguiente frase
			_Flags.SetFlagValue("telaActiva","true");
			StartCoroutine( panelConversaciones.Open(TalkerId.Atenea) );
			TalkIt();
			break;
			
		case "psi_mentira":
			// Mentira will talk only after the mask flag reads "true". Otherwise Alice refuses.
			if(_Flags.GetFlagValue("mascaraColocada")=="true")
			{
				GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(16);
				StartCoroutine( panelConversaciones.Open(TalkerId.Mentira) );
				TalkIt();
			}
			else
			{
				StartCoroutine(SayNO());
			}
			break;
		
		// The three wind cases differ only in the index passed to SoplarVapor. For an animation of
		// length T, the sound and vapor start at T-3.5 s and relax comes 3.4 s later. With T=5,
		// vapor starts at 1.5 s, relax at 4.9 s, and UnFreeze at 5.9 s.
		case "psi_viento_0":
			float _tempTime = especificAnimationManager.GetAnimationTime(0,0);
			StartCoroutine(especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime,false));
			yield return new WaitForSeconds(_tempTime-3.5f);
			StartCoroutine(PlayFX(2,0.125f));
			StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTrastero>().SoplarVapor(0));
			yield return new WaitForSeconds(3.4f);
			BackToRelax();
			yield return new WaitForSeconds(1);
			break;
			
		case "psi_viento_1":
			
			// A variable declared in one switch section is in scope for the whole switch block, so
			// this case reuses _tempTime without declaring it.
			_tempTime = especificAnimationManager.GetAnimationTime(0,0);
			StartCoroutine(especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime,false));
			yield return new WaitForSeconds(_tempTime-3.5f);
			StartCoroutine(PlayFX(2,0.125f));
			StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTrastero>().SoplarVapor(1));
			yield return new WaitForSeconds(3.4f);
			BackToRelax();
			yield return new WaitForSeconds(1);
			break;
			
		case "psi_viento_2":
			
			_tempTime = especificAnimationManager.GetAnimationTime(0,0);
			StartCoroutine(especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime,false));
			yield return new WaitForSeconds(_tempTime-3.5f);
			StartCoroutine(PlayFX(2,0.125f));
			StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTrastero>().SoplarVapor(2));
			yield return new WaitForSeconds(3.4f);
			BackToRelax();
			yield return new WaitForSeconds(1);
			break;
		}
		
		UnFreeze();
		
	}
	
	/// <summary>
	/// Only logs the target's name. The talk cases call it after opening the panel.
	/// </summary>
	public override void TalkIt()
	{
		print("Hablo con "+actionObject);
	}
	
	
	/// <summary>
	/// Every branch that ends with yield break calls UnFreeze first. A branch that breaks instead
	/// reaches the SayNO and UnFreeze at the end.
	/// </summary>
	public override IEnumerator ParseUse()
	{
		SetStopTimer(0); //disable auto animation
		Freeze();
		
		
		// Holds the length of whichever animation step is current and is overwritten before each
		// wait.
		float _tempTime=0;
		
		switch(actionObject)
		{
//ALICE			
		case "Alice":
			print(" USO SOBRE ALICE ");
			// Using the collar on Alice herself opens the notebook instead of refusing.
			if(actionObject2=="icon_collar")
			{
				GameObject.Find("libreta").GetComponent<libretaController>().ShowMe();
				UnFreeze();
				yield break;
			}
			break;
//POET			
		case "object_ordenador":
			// The flags change only after Alice's action animation has finished, so the disk
			// leaves the inventory once the gesture is over.
			if(actionObject2=="icon_disquette")
			{
				StartCoroutine(PlayFX(1,0.5f));
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				_Flags.SetFlagValue("disquetteMetido","true");
				_Flags.SetObjectLocation("disquette","");
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
			
		case "object_ruedaDummy":
			if(actionObject2=="icon_collar")
			{
				StartCoroutine(PlayFX(1,0.5f));
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(1);
				// The prop is released one second into the action animation, partway through the
				// gesture rather than after it.
				StartCoroutine(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(0));
				_Flags.SetFlagValue("colganteColocadoRueda","true");
				_Flags.SetObjectLocation("object_collar","");
				_Flags.SetConversationFlag(TalkerId.Pereza,39,3);
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
			
		case "psi_pereza":
			// Waking needs the flag to read exactly "false" and the stick to be held. Any other
			// value falls through to a refusal.
			if(_Flags.GetFlagValue("perezaDespierta")=="false" && actionObject2=="icon_palo")
			{
				StartCoroutine(PlayFX(3,1.742f)); //the true sound are around 1.250 but I prefer to wait to the complete animation
				_Flags.SetFlagValue("perezaDespierta","true");
				// The two wake animations play back to back, and each wait equals its clip length.
				_tempTime=especificAnimationManager.GetAnimationTime(0,0);
				especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime);
				yield return new WaitForSeconds(_tempTime);
				_tempTime=especificAnimationManager.GetAnimationTime(1,0);
				especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime);
				yield return new WaitForSeconds(_tempTime);
				// Pereza's own state machine takes over only after both of Alice's clips have
				// finished.
				GameObject.Find("psi_pereza").GetComponent<Pereza>().CambiarEstado(perezaFSB.despertar);
				StartCoroutine(GameObject.Find("tuto_3").GetComponent<TutoText>().ShowTuto());
				animationManager.CambiarEstado(aliceFSB.relax);
				StartCoroutine(useIt());

				yield return new WaitForSeconds(3);
				GameObject.Find("tuto_3").GetComponent<TutoText>().HideTuto();
				// UnFreeze comes before the last one-second wait, so Alice can move again while
				// the caption coroutine is still pending.
				UnFreeze();
				yield return new WaitForSeconds(1);
				StartCoroutine(GameObject.Find("rotulo").GetComponent<rotulo>().ShowRotulo(1));
				yield break;
			}
			break;
			
		case "object_arenaDummy":
			if(actionObject2=="icon_palo")
			{
				// Digging is two clips in sequence, and the disk check runs only after both have
				// finished.
				_tempTime=especificAnimationManager.GetAnimationTime(0,0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime);
				_tempTime=especificAnimationManager.GetAnimationTime(1,0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime);
				
				
				// The disk is only granted if it was never taken, so digging again, with the disk
				// carried or already in the computer, gives no duplicate.
				if(_Flags.GetFlagValue("disquetteCogido")!="true")
				{
					print("DISQUETTE COGIDO");
					_Flags.SetFlagValue("disquetteCogido","true");
					// The flag is set before the item animation starts, so a second dig during the
					// same frame sequence also finds it "true".
					StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("disquette"));
				}
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				
				UnFreeze();
				yield break;
			}
			break;
			
		case "object_florVolcan":
			// Both cup branches need the flower to be asleep. The real water leaves it grown,
			// while the fake water grows it and then undoes the change.
			if(_Flags.GetFlagValue("florDespierta")=="false")
			{
				if(actionObject2=="icon_vaso_agua")
				{
					StartCoroutine(PlayFX(1,1.25f));
					_tempTime = especificAnimationManager.GetAnimationTime(0,0);
					especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime);
					yield return new WaitForSeconds(_tempTime);
					_tempTime = especificAnimationManager.GetAnimationTime(1,0);
					especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime);
					yield return new WaitForSeconds(_tempTime);
					_Flags.SetObjectLocation("vaso_agua","");
					PlayFX(2);
					GameObject.Find("flor5").GetComponent<animation>().Play("crece");
					_Flags.SetFlagValue("florDespierta","true");
					// SendMessage calls CheckFlorDespierta on the parent's components. It follows
					// the flag write, so it sees "true".
					GameObject.Find("flor5").transform.parent.SendMessage("CheckFlorDespierta");
					animationManager.CambiarEstado(aliceFSB.relax);
					StartCoroutine(useIt());
					UnFreeze();
					yield break;
				}
				else if(actionObject2=="icon_vaso_agua_falso") //ep1-FL182
				{
					print(" USO VASO FALSO ");
					StartCoroutine(PlayFX(1,1.25f));
					_tempTime = especificAnimationManager.GetAnimationTime(0,0);
					especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime);
					yield return new WaitForSeconds(_tempTime);
					_tempTime = especificAnimationManager.GetAnimationTime(1,0);
					especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime);
					yield return new WaitForSeconds(_tempTime);
					_Flags.SetObjectLocation("vaso_agua_falso","");
					// The fake cup is swapped back for the empty cup, so the player can try to
					// fill it again.
					StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso"));
					
					animationManager.CambiarEstado(aliceFSB.relax);
					
					PlayFX(2);
					GameObject.Find("flor5").GetComponent<animation>().Play("crece");
					_Flags.SetFlagValue("florDespierta","true");
					yield return new WaitForSeconds(3);
					GameObject.Find("flor5").GetComponent<animation>().Play("decrece");
					yield return new WaitForSeconds(1.6f);
					StartCoroutine(SayNO());
					// Resetting the flag to "false" puts the flower back in its sleeping state, so
					// the real water branch can still match later.
					_Flags.SetFlagValue("florDespierta","false");
					StartCoroutine(useIt());
					UnFreeze();
					yield break;
				}
			}
			break;
		case "object_rio":
			// This branch works only when Alice is not holding real water and has the empty cup.
			// Filling at the river yields the fake water cup.
			if(_Flags.GetObjectLocation("vaso_agua")!="Alice" && actionObject2=="icon_vaso")
			{
				Freeze();
				Freeze();
				Freeze();
				//animation delay x2
				_tempTime=especificAnimationManager.GetAnimationTime(6,0);
				// Clips 6 and 7 of the specific set play in sequence, and each wait equals its own
				// length.
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(6,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime);
				_tempTime=especificAnimationManager.GetAnimationTime(7,0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(7,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime);
				
		
				animationManager.CambiarEstado(aliceFSB.relax);
				_Flags.SetObjectLocation("vaso","");
				StartCoroutine(useIt());
				StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso_agua_falso"));
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				UnFreeze();
				
				yield break;
			}
			break;
		case "object_charco":
			// The two unbraced ifs nest, so both conditions must hold. Either the empty cup or the
			// fake water cup is accepted.
			if(_Flags.GetObjectLocation("vaso_agua")!="Alice")
			if(actionObject2=="icon_vaso" || actionObject2=="icon_vaso_agua_falso")
			{
				Freeze ();
				// Alice is turned to a fixed facing first. The one-second wait gives the turn time
				// before the pour starts.
				ForceOrientacion(315);
				yield return new WaitForSeconds(1);
				StartCoroutine(PlayFX(1,2));
				
				// The pour clip of length T is split into quarters, with drops fired at T/4, T/2
				// and 3T/4, each lasting T/4. With T=2 the drops land at 0.5, 1.0 and 1.5 s, and
				// the recompose clip starts at 1.95 s.
				_tempTime=especificAnimationManager.GetAnimationTime(0,0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime/4);
				//gotas
				StartCoroutine(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(_tempTime/4));
				yield return new WaitForSeconds(_tempTime/4);			
				StartCoroutine(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(_tempTime/4));
				yield return new WaitForSeconds(_tempTime/4);
				StartCoroutine(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(_tempTime/4));
				yield return new WaitForSeconds(_tempTime/4 - 0.05f);
				
				//recomponer
				_tempTime=especificAnimationManager.GetAnimationTime(1,0);
				StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,0,_tempTime,false));
				yield return new WaitForSeconds(_tempTime);
				// The facing is forced again because the recompose clip may have changed it.
				ForceOrientacion(315);
				
				StartCoroutine(GameObject.Find("gota_01").GetComponent<gota>().PlayAnimation());
				
				StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
				// Both the empty cup and the fake cup are cleared, so the real water cup replaces
				// whichever one was used.
				_Flags.SetObjectLocation("vaso","");
				_Flags.SetObjectLocation("vaso_agua_falso","");
				StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso_agua"));
				UnFreeze();
				yield break;
			}
			break;
			
		case "object_panal":
			if(actionObject2=="icon_piedra")
			{
				_tempTime=especificAnimationManager.GetAnimationTime(0,0);
				especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime);
				// The hive reaction starts 0.45 s before the throw clip ends, and the matching
				// 0.45 s wait below lets the clip finish. With T=2 the hit starts at 1.55 s and
				// relax comes at 2.0 s.
				yield return new WaitForSeconds(_tempTime-0.45f);
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTelaranya>().AvisperoGolpeado());
				_Flags.SetObjectLocation("piedra","");
				
				
				StartCoroutine(useIt());
				
				yield return new WaitForSeconds(0.45f);
				animationManager.CambiarEstado(aliceFSB.relax);
				
				UnFreeze();
				yield break;
			}
			break;
			
		case "object_reloj":
			if(actionObject2=="icon_arena")
			{
				//Si Pereza esta mirando a Atenea y el escondite esta abierto no la despiertas pa cambiarla
				if(GameObject.Find("Controller").GetComponent<controladorTelaranya>().EnElEscondite())
				{
					// Pouring sand needs Alice in the hiding spot and EcharArena to return true.
					// In hiding with a false result, she plays a short clip and the dummy is
					// restored.
					if(GameObject.Find("Controller").GetComponent<controladorTelaranya>().EcharArena())
					{
						Freeze();
						Freeze();
						// Two extra Freeze calls are made for the long turn-the-glass sequence
						// below.
						Transform reloj=GameObject.Find("object_reloj").transform;
						controladorTelaranya cTela=GameObject.Find("Controller").GetComponent<controladorTelaranya>();
						
						_tempTime=especificAnimationManager.GetAnimationTime(1,4);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,4,_tempTime,false));
						yield return new WaitForSeconds(_tempTime);
						// The length of clip 2 is read before Atenea is blocked, and it is used
						// for the wait after the flip.
						_tempTime = especificAnimationManager.GetAnimationTime(2,0);//El antiguo reloj de Arena
						cTela.BloquearAtenea();
						
						//Giramos la copa
						reloj.localScale=new Vector3(0,reloj.localScale.y,reloj.localScale.z);
						// The glass's x scale is 0 while clip 2 plays, then set to -1 afterwards,
						// so it reappears mirrored.
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(2,0,_tempTime,false));
						yield return new WaitForSeconds(_tempTime);
						reloj.localScale=new Vector3(-1,reloj.localScale.y,reloj.localScale.z);
						
						_tempTime=especificAnimationManager.GetAnimationTime(3,0);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(3,0,_tempTime,false));
						yield return new WaitForSeconds(_tempTime);
						//Atenea vuelve a estar en sus cabales
						cTela.DesbloquearAtenea();
						
						
						// Atenea is unblocked only after clip 3. The sand is then removed and the
						// hiding state is left.
						_Flags.SetObjectLocation("arena","");
						StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTelaranya>().SalirEsconderse(false));

						
						//Nos movemos a la postura de mirar al atril
						transform.position=new Vector3(355,-615,transform.position.z);
						// Alice is placed at a fixed spot, keeping her z, and the dummy collider
						// is switched off before the look-at-lectern posture.
						GameObject.Find("dummyCollider").GetComponent<Collider2D>().enabled=false;
						
						animationManager.CambiarEstado(aliceFSB.mirarAtril);
						PlayFX(1);
						StartCoroutine(useIt());
						UnFreeze();
						yield break;
					}
					else
					{
						Freeze();
						_tempTime=especificAnimationManager.GetAnimationTime(1,6);
						StartCoroutine(especificAnimationManager.PlayEspecificAnimation(1,6,_tempTime,false));
						yield return new WaitForSeconds(_tempTime);
						GameObject.Find("Controller").GetComponent<controladorTelaranya>().RestoreDummy();
						UnFreeze();
						yield break;
					}
				}
				else
				{
					
					// Outside the hiding spot, Atenea covers the clock. This path has no yield
					// break, so it ends in the SayNO after the switch.
					animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
					yield return new WaitForSeconds(1);
					GameObject.Find("psi_atenea").GetComponent<Atenea>().CambiarEstado(ateneaFSB.cubrirReloj);
					yield return new WaitForSeconds(3.5f);
					PlayFX(0);
				}
			}
			else
			{
				print(" ESO NO ES LA ARENA");
				// Holding the wrong item gives no refusal. Only the giggle plays, and only while
				// hidden.
				if(escondida)
				PlayFX(0); //Risita detonante x si intentamos bobadas cuando Atenea no está cuidando de su reloj.
				
				UnFreeze();
				yield break;
			}
			break;
			
		case "psi_ninoBarranco":
			if(actionObject2=="icon_gafas")
			{
				// The glasses prop is shown by setting its x scale to 1. It is destroyed once
				// Alice's handing clip ends, just before the boy's take-back state starts.
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorVentanas>().DarGafas());
				_Flags.SetObjectLocation("gafas","");
				
				GameObject gafas = GameObject.Find("QuadGafas");
				gafas.transform.localScale=new Vector3(1,gafas.transform.localScale.y,gafas.transform.localScale.z);
				
				StartCoroutine(gafas.GetComponent<AnimationSecuence>().PlayAnimSecuence(0,false));
				animationManager.CambiarEstado(aliceFSB.entregar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				Destroy(gafas);
				
				StartCoroutine(GameObject.Find("psi_ninoBarranco").GetComponent<NinoBarranco>().CambiarEstado(ninoBarrancoFSB.volverCogerGafas));
				
				animationManager.CambiarEstado(aliceFSB.volverDeEntregar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				
				StartCoroutine(useIt());
				StartCoroutine(GameObject.Find("atril_obj").GetComponent<atril>().Show());
				
				// The shell necklace is given only after Alice's return clip, and the conversation
				// flags change after that.
				StartCoroutine(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("collar_conchas"));
				
				_Flags.SetConversationFlag(TalkerId.NinyoPlaya,3,1);
				_Flags.SetConversationFlag(TalkerId.Pereza,6,1);
				_Flags.SetConversationFlag(TalkerId.Pereza,37,1);
				UnFreeze();
				yield break;
			}
			break;
		case "psi_ninyo_playa":
			if(actionObject2=="icon_collar_conchas_completo")
			{
				// Alice and the boy animate at the same time. The wait uses only Alice's sequence
				// length.
				animationManager.CambiarEstado(aliceFSB.recoger_3);
				StartCoroutine(GameObject.Find("psi_ninyo_playa").GetComponent<NinoPlaya>().CambiarEstado(ninoPlayaFSB.cogerCollar));
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				_Flags.SetObjectLocation("collar_conchas_completo","");
				_Flags.SetConversationFlag(TalkerId.NinyoPlaya,6,3);
				_Flags.SetConversationFlag(TalkerId.NinyoPlaya,3,3);
				_Flags.SetConversationFlag(TalkerId.NinyoPlaya,7,1);
				_Flags.SetConversationFlag(TalkerId.Pereza,6,3);
				StartCoroutine(useIt());
				animationManager.CambiarEstado(aliceFSB.relaxE_O);
				UnFreeze();
				yield break;
			}
			break;
			
		case "object_engranaje":
			if(actionObject2=="icon_manivela")
			{
				// The crank is fitted 0.8 s into the handing clip, not at its end.
				StartCoroutine(PlayFX(4,1));
				animationManager.CambiarEstado(aliceFSB.entregar);
				yield return new WaitForSeconds(0.8f);
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarManivela();
				_Flags.SetObjectLocation("manivela","");
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
		case "object_hueco":
			if(actionObject2=="icon_tubo")
			{
				StartCoroutine(PlayFX(5,0.5f));
				animationManager.CambiarEstado(aliceFSB.accionar);
				// Fitting happens half a second before the action clip ends.
				yield return new WaitForSeconds(animationManager.GetSecuenceTime()-0.5f);
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarCilindroManivela();
				_Flags.SetObjectLocation("tubo","");
				StartCoroutine(useIt());
				
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				UnFreeze();
				yield break;
			}
			break;
		case "object_hueco_cilindro":
			if(actionObject2=="icon_manilla_roja")
			{
				// Each wait matches the duration passed to ForcePlayAnim: 1.3 s to take out, then
				// 0.485 s to look. The handle is fitted one second after Take, and the prop is
				// hidden afterwards.
				pickableObject pickable = GameObject.Find("AnimsObjetos").GetComponent<pickableObject>();
				animationManager.CambiarEstado(aliceFSB.sacaColoca);
				StartCoroutine(pickable.ForcePlayAnim(1,"sacar",1.3f));
				yield return new WaitForSeconds(1.3f);
				StartCoroutine(pickable.ForcePlayAnim(1,"mirar",0.485f));
				yield return new WaitForSeconds(0.485f);
				pickable.Take(1);
				yield return new WaitForSeconds(1);
				GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarManivelaCompleta();
				_Flags.SetObjectLocation("manilla_roja","");
				pickable.Hide(1);
				_Flags.SetConversationFlag(TalkerId.Pereza,34,3);
				StartCoroutine(useIt());
				animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				UnFreeze();
				yield break;
			}
			break;
		case "object_puerta_coche":
			if(actionObject2=="icon_mando")
			{
				animationManager.CambiarEstado(aliceFSB.accionar);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarPuertaCoche());
				PlayFX(1);
				_Flags.SetObjectLocation("mando","");
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
		case "psi_mentira":
			if(actionObject2=="icon_mascara")
			{
				// The conversation flags change before the placing animation, so they are already
				// set when the mask is placed.
				_Flags.SetConversationFlag(TalkerId.Pereza,44,3);
				_Flags.SetConversationFlag(TalkerId.Pereza,45,3);
				_Flags.SetConversationFlag(TalkerId.Pereza,46,3);
				animationManager.CambiarEstado(aliceFSB.colocaObjLargo);
				yield return new WaitForSeconds(animationManager.GetSecuenceTime());
				GameObject.Find("Controller").GetComponent<controladorEspejos>().ColocarMascara();
				_Flags.SetObjectLocation("mascara","");
				PlayFX(1);
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
		case "psi_perro":
			if(actionObject2=="icon_palo")
			{
				// These branches start their coroutines and unfreeze at once, without waiting for
				// them to finish.
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorMonos>().UsarPaloConPerros());
				_Flags.SetObjectLocation("palo","");
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
		case "object_buitreMalo":
			if(actionObject2=="icon_comida")
			{
				StartCoroutine(DejarComida());
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorBuitres>().DarComidaABuitre());
				_Flags.SetObjectLocation("comida","");
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
		case "libelulaRuedas":
			// The collar works on the wheeled dragonfly only while the libelulaEnvidia flag is not
			// "5".
			if(actionObject2=="icon_collar" && _Flags.GetFlagValue("libelulaEnvidia")!="5")
			{
				StartCoroutine(GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarLibRuedas());
				StartCoroutine(UsarColganteLibelulaTrastero());
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
		case "libelula":
			if(actionObject2=="icon_collar")
			{
				StartCoroutine(UsarColganteLibelula());
				StartCoroutine(useIt());
				UnFreeze();
				yield break;
			}
			break;
		
		}
		
		// Reached by every target and item pair without a matching branch, and by the clock path
		// outside the hiding spot.
		StartCoroutine(SayNO());
		
		
		
		
		
		UnFreeze();
		
	}
	
	/// <summary>
	/// Callers start this without waiting on it, so it usually runs after UnFreeze. It is one
	/// second idle, four seconds inspecting, then relax.
	/// </summary>
	public override IEnumerator useIt()
	{
		yield return new WaitForSeconds(1);
		animationManager.CambiarEstado(aliceFSB.comprobarObjeto);
		yield return new WaitForSeconds(4);
		animationManager.CambiarEstado(aliceFSB.relax);
	}
	
	/// <summary>
	/// Holds its own Freeze for the two-second head shake, separate from the caller's.
	/// </summary>
	public override IEnumerator SayNO()
	{
		Freeze();
		print( "Ummhhh... No no.");
		PlayFX(0);
		animationManager.CambiarEstado(aliceFSB.negar);
		yield return new WaitForSeconds(2);
		UnFreeze();
	}
	
	/// <summary>
	/// Same as SayNO, but Alice stays frozen through the extra delay first.
	/// </summary>
	public override IEnumerator SayNODelayed(float _inTime)
	{
		Freeze();
		yield return new WaitForSeconds(_inTime);
		print( "Ummhhh... No no.");
		PlayFX(0);
		animationManager.CambiarEstado(aliceFSB.negar);
		yield return new WaitForSeconds(2);
		UnFreeze();
	}
	
	public override IEnumerator ParseEspejo()
	{
		SetStopTimer(0); //disable auto animation
		
		Freeze();
		
		PlayFX(2);
		// The origin value is saved to PlayerPrefs before travelling, so it is available once the
		// new location loads.
		PlayerPrefs.SetInt("DormitorioOrigen",3);
		float _tempTime = especificAnimationManager.GetAnimationTime(0,0);
		// The white fade runs for exactly the length of the mirror animation, and travel starts
		// when both finish.
		GameObject.Find("whiteFade").GetComponent<DTween>().Alpha(0,1,_tempTime,CurveType.quad);
		especificAnimationManager.PlayEspecificAnimation(0,0,_tempTime);
		yield return new WaitForSeconds(_tempTime);
		StartCoroutine(_Flags.Travel(travelEntry,travelLocation));
		// The Pereza conversation flag is set only when the destination is the bedroom location.
		if(travelLocation=="dormitorio")
			_Flags.SetConversationFlag(TalkerId.Pereza,43,1);
		
	}
	
}
