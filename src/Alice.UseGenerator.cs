/*
 * Runs Alice's "use an item on a target" action as a resumable state machine. When _state matches
 * no case, MoveNext freezes Alice, reads the target name from actionObject and the held icon from
 * actionObject2, and picks a branch. A branch either finishes at once by unfreezing and returning
 * false, or starts an animation or effect and yields a WaitForSeconds together with the state
 * number to resume at. Later calls jump straight to that case, which updates flags, inventory and
 * scene objects, then yields again or ends. Anything needed across a wait lives in fields, because
 * locals do not survive between MoveNext calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class Alice : characterInGame
{
	internal sealed partial class UseGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class UseEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// The switch handles resumption after a wait, and the code after it is the entry path
			/// taken on the first call. Yield returns true with the wait as the current value, and
			/// the number passed to it is the case that runs next. Returning false ends the action.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					// State 1 is the number RefuseUse passes to YieldDefault, so a further call
					// returns false without saying no again.
					case 1:
						return false;
					// This case runs after the accionar sequence for icon_disquette on
					// object_ordenador. It sets disquetteMetido to "true", resets the disk's
					// object location, and releases Alice.
					case 2:
						_Flags.SetFlagValue("disquetteMetido", "true");
						_Flags.SetObjectLocation("disquette", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					// This case runs one second after the collar is used on object_ruedaDummy. The
					// prop leaves the pendant, colganteColocadoRueda is set, and Pereza's
					// conversation flag 39 is set to 3.
					case 3:
						self.StartCoroutine_Auto(GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(0));
						_Flags.SetFlagValue("colganteColocadoRueda", "true");
						_Flags.SetObjectLocation("object_collar", string.Empty);
						_Flags.SetConversationFlag(TalkerId.Pereza, 39, 3);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					case 4:
						// time holds the clip length so the next state resumes exactly when the
						// animation ends.
						time = self.especificAnimationManager.GetAnimationTime(1, 0);
						self.especificAnimationManager.PlayEspecificAnimation(1, 0, time);
						return Yield(5, new WaitForSeconds(time));
					// Pereza wakes once Alice's clip has ended. tuto_3 shows for 3 s and is hidden
					// in state 6, where Alice is also released.
					case 5:
						GameObject.Find("psi_pereza").GetComponent<Pereza>().CambiarEstado(perezaFSB.despertar);
						self.StartCoroutine_Auto(GameObject.Find("tuto_3").GetComponent<TutoText>().ShowTuto());
						self.animationManager.CambiarEstado(aliceFSB.relax);
						self.StartCoroutine_Auto(self.useIt());
						return Yield(6, new WaitForSeconds(3f));
					case 6:
						GameObject.Find("tuto_3").GetComponent<TutoText>().HideTuto();
						self.UnFreeze();
						return Yield(7, new WaitForSeconds(1f));
					// This case runs one second after the tutorial is hidden. It starts the rotulo
					// sign and ends; it does not call UnFreeze, because state 6 already released
					// Alice.
					case 7:
						self.StartCoroutine_Auto(GameObject.Find("rotulo").GetComponent<rotulo>().ShowRotulo(1f));
						return false;
					// This is the sand path. The entry code played clip 0 and waited its length;
					// clip 1 now plays, and its own length is the wait before state 9.
					case 8:
						time = self.especificAnimationManager.GetAnimationTime(1, 0);
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(1, 0, time, false));
						return Yield(9, new WaitForSeconds(time));
					case 9:
						// If the disk was never taken, picking it up through the sand sets
						// disquetteCogido and shows it entering the inventory. Repeating the
						// action later, even once the disk is in the computer, only plays the
						// animation.
						if (_Flags.GetFlagValue("disquetteCogido") != "true")
						{
							UnityEngine.Debug.Log("DISQUETTE COGIDO");
							_Flags.SetFlagValue("disquetteCogido", "true");
							self.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("disquette"));
						}
						self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						self.UnFreeze();
						return false;
					// On the real-water path, clip 1 plays next. State 11 then uses up vaso_agua,
					// grows flor5 and sets florDespierta to "true", so the flower branch at the
					// entry refuses any later water.
					case 10:
						time = self.especificAnimationManager.GetAnimationTime(1, 0);
						self.especificAnimationManager.PlayEspecificAnimation(1, 0, time);
						return Yield(11, new WaitForSeconds(time));
					case 11:
						_Flags.SetObjectLocation("vaso_agua", string.Empty);
						self.PlayFX(2);
						GameObject.Find("flor5").GetComponent<animation>().Play("crece");
						_Flags.SetFlagValue("florDespierta", "true");
						self.animationManager.CambiarEstado(aliceFSB.relax);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					// On the fake-water path, the empty glass returns to the inventory as vaso.
					// The flower grows, stays for 3 s, then plays "decrece" for 1.6 s.
					case 12:
						time = self.especificAnimationManager.GetAnimationTime(1, 0);
						self.especificAnimationManager.PlayEspecificAnimation(1, 0, time);
						return Yield(13, new WaitForSeconds(time));
					case 13:
						_Flags.SetObjectLocation("vaso_agua_falso", string.Empty);
						self.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso"));
						self.animationManager.CambiarEstado(aliceFSB.relax);
						self.PlayFX(2);
						GameObject.Find("flor5").GetComponent<animation>().Play("crece");
						_Flags.SetFlagValue("florDespierta", "true");
						return Yield(14, new WaitForSeconds(3f));
					case 14:
						GameObject.Find("flor5").GetComponent<animation>().Play("decrece");
						return Yield(15, new WaitForSeconds(1.6f));
					// This case ends the fake-water path. Alice says no and florDespierta goes
					// back to "false", so the flower accepts water again.
					case 15:
						self.StartCoroutine_Auto(self.SayNO());
						_Flags.SetFlagValue("florDespierta", "false");
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					// This is the river fill. After clip 7, the empty vaso is swapped in the
					// inventory for vaso_agua_falso.
					case 16:
						time = self.especificAnimationManager.GetAnimationTime(7, 0);
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(7, 0, time, false));
						return Yield(17, new WaitForSeconds(time));
					case 17:
						self.animationManager.CambiarEstado(aliceFSB.relax);
						_Flags.SetObjectLocation("vaso", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						self.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso_agua_falso"));
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						self.UnFreeze();
						return false;
					// This is the puddle fill, entered one second after Alice turns to 315. Clip 0
					// starts with effect 1, and its length is kept in time for states 19 to 21.
					case 18:
						self.StartCoroutine_Auto(self.PlayFX(1, 2));
						time = self.especificAnimationManager.GetAnimationTime(0, 0);
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(0, 0, time, false));
						// The pour animation is split into four quarters. Three drops fall at the
						// quarter marks, and the last wait is shortened by 0.05 s so the next clip
						// starts slightly early. For example, with time = 2 s the waits are 0.5,
						// 0.5, 0.5 and then 0.45 s.
						return Yield(19, new WaitForSeconds(time / 4));
					case 19:
						// time still holds clip 0's length from state 18, so each drop's ForcePlay
						// lasts one quarter of that clip. This only works because time is a field
						// and is not reassigned until state 22.
						self.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(time / 4));
						return Yield(20, new WaitForSeconds(time / 4));
					case 20:
						self.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(time / 4));
						return Yield(21, new WaitForSeconds(time / 4));
					case 21:
						self.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(time / 4));
						return Yield(22, new WaitForSeconds(time / 4 - 0.05f));
					case 22:
						// time is overwritten with clip 1's length only now, after the three drops
						// have used the clip 0 value.
						time = self.especificAnimationManager.GetAnimationTime(1, 0);
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(1, 0, time, false));
						return Yield(23, new WaitForSeconds(time));
					// The puddle result replaces both vaso and vaso_agua_falso with vaso_agua, so
					// the outcome is the same whichever of the two glasses the entry accepted.
					case 23:
						self.ForceOrientacion(315);
						self.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().PlayAnimation());
						self.StartCoroutine_Auto(GameObject.Find("atril_obj").GetComponent<atril>().Show());
						_Flags.SetObjectLocation("vaso", string.Empty);
						_Flags.SetObjectLocation("vaso_agua_falso", string.Empty);
						self.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso_agua"));
						self.UnFreeze();
						return false;
					case 24:
						// This case runs after the throw clip has played for its length minus 0.45
						// s. The hive reaction starts and the stone's object location is reset.
						self.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTelaranya>().AvisperoGolpeado());
						_Flags.SetObjectLocation("piedra", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						// Together with the wait of time - 0.45 at the start, this makes the total
						// delay before relaxing equal to the full throw animation.
						return Yield(25, new WaitForSeconds(0.45f));
					case 25:
						self.animationManager.CambiarEstado(aliceFSB.relax);
						self.UnFreeze();
						return false;
					case 26:
						// This is the first step after sand is thrown at the clock while hidden.
						// Atenea is blocked, and the clock's x scale is set to 0 for the length of
						// clip 2.
						time = self.especificAnimationManager.GetAnimationTime(2, 0);
						webController.BloquearAtenea();
						// localScale returns a Vector3 copy, so the copy is edited and written
						// back. Assigning localScale.x directly would not compile.
						hiddenClockScale = targetTransform.localScale;
						hiddenClockScale.x = 0;
						targetTransform.localScale = hiddenClockScale;
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(2, 0, time, false));
						return Yield(27, new WaitForSeconds(time));
					case 27:
						// Setting x scale to -1 mirrors the clock for clip 3, the last wait of the
						// sequence.
						mirroredClockScale = targetTransform.localScale;
						mirroredClockScale.x = -1;
						targetTransform.localScale = mirroredClockScale;
						time = self.especificAnimationManager.GetAnimationTime(3, 0);
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(3, 0, time, false));
						return Yield(28, new WaitForSeconds(time));
					case 28:
						// The sand sequence ends here. Atenea is unblocked, the sand's location is
						// reset, Alice leaves hiding, and dummyCollider is switched off.
						webController.DesbloquearAtenea();
						_Flags.SetObjectLocation("arena", string.Empty);
						self.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTelaranya>().SalirEsconderse(false));
						// position is also a struct copy. Each axis is set in its own
						// read-modify-write, and the second read picks up x = 355, so Alice ends
						// at (355, -615) with z unchanged.
						positionX = self.transform.position;
						positionX.x = 355;
						self.transform.position = positionX;
						positionY = self.transform.position;
						positionY.y = -615;
						self.transform.position = positionY;
						GameObject.Find("dummyCollider").GetComponent<Collider2D>().enabled = false;
						self.animationManager.CambiarEstado(aliceFSB.mirarAtril);
						self.PlayFX(1);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					case 29:
						// This case runs when the sand was used while hidden but EcharArena
						// returned false. After clip (1, 6) the dummy is restored and Alice is
						// released.
						GameObject.Find("Controller").GetComponent<controladorTelaranya>().RestoreDummy();
						self.UnFreeze();
						return false;
					case 30:
						// This case runs when the sand was used while not hidden. One second after
						// relaxNE_NO, Atenea covers the clock. After another 3.5 s, state 31 plays
						// effect 0 and refuses the use.
						GameObject.Find("psi_atenea").GetComponent<Atenea>().CambiarEstado(ateneaFSB.cubrirReloj);
						return Yield(31, new WaitForSeconds(3.5f));
					case 31:
						self.PlayFX(0);
						return RefuseUse();
					case 32:
						// targetObject is the QuadGafas object found when the glasses were handed over. It
						// is destroyed once the handover animation ends.
						UnityEngine.Object.Destroy(targetObject);
						// After the handover, the boy goes back to picking up the glasses. Alice
						// plays volverDeEntregar, and its sequence time is the wait before state
						// 33.
						self.StartCoroutine_Auto(GameObject.Find("psi_ninoBarranco").GetComponent<NinoBarranco>().CambiarEstado(ninoBarrancoFSB.volverCogerGafas));
						self.animationManager.CambiarEstado(aliceFSB.volverDeEntregar);
						return Yield(33, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
					case 33:
						// The glasses handover completes here. The lectern shows, collar_conchas
						// enters the inventory, and three conversation flags are set.
						self.StartCoroutine_Auto(self.useIt());
						self.StartCoroutine_Auto(GameObject.Find("atril_obj").GetComponent<atril>().Show());
						self.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("collar_conchas"));
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 3, 1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 6, 1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 37, 1);
						self.UnFreeze();
						return false;
					case 34:
						// The complete shell necklace has been taken by the beach boy. Its
						// location is reset, and the beach boy's and Pereza's conversation flags
						// are updated before Alice is released.
						_Flags.SetObjectLocation("collar_conchas_completo", string.Empty);
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 6, 3);
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 3, 3);
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 7, 1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 6, 3);
						self.StartCoroutine_Auto(self.useIt());
						self.animationManager.CambiarEstado(aliceFSB.relaxE_O);
						self.UnFreeze();
						return false;
					case 35:
						// The crank is placed on the gear here, once the entregar animation has
						// run for 0.8 s.
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarManivela();
						_Flags.SetObjectLocation("manivela", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					case 36:
						// The tube is placed in the hollow here, after the accionar sequence time
						// minus 0.5 s.
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarCilindroManivela();
						_Flags.SetObjectLocation("tubo", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						self.UnFreeze();
						return false;
					case 37:
						// This is the second step of the red handle. "mirar" plays for 0.485 s,
						// and the wait matches that duration.
						self.StartCoroutine_Auto(pickable.ForcePlayAnim(1, "mirar", 0.485f));
						return Yield(38, new WaitForSeconds(0.485f));
					case 38:
						// Take(1) runs once "mirar" ends. One second later, state 39 places the
						// complete crank and hides the prop.
						pickable.Take(1);
						return Yield(39, new WaitForSeconds(1f));
					case 39:
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarManivelaCompleta();
						_Flags.SetObjectLocation("manilla_roja", string.Empty);
						pickable.Hide(1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 34, 3);
						self.StartCoroutine_Auto(self.useIt());
						self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						self.UnFreeze();
						return false;
					case 40:
						// This case runs after the accionar sequence for the remote on the car
						// door. The door action starts and effect 1 plays.
						self.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarPuertaCoche());
						self.PlayFX(1);
						_Flags.SetObjectLocation("mando", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					case 41:
						// The mask is placed once the colocaObjLargo sequence has finished.
						GameObject.Find("Controller").GetComponent<controladorEspejos>().ColocarMascara();
						_Flags.SetObjectLocation("mascara", string.Empty);
						self.PlayFX(1);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
				}

				// This is the entry path, reached while _state matches no case. The stop timer is
				// reset and Alice is frozen before any test, so every outcome below has to release
				// her.
				self.SetStopTimer(0f);
				self.Freeze();
				// time is reset so that a leftover clip length from an earlier run is never reused.
				time = default(float);
				objectName = self.actionObject;
				// The collar used on Alice herself opens the notebook and ends without a wait. Any
				// other icon on Alice goes to RefuseUse.
				if (objectName == "Alice")
				{
					print(" USO SOBRE ALICE ");
					if (self.actionObject2 == "icon_collar")
					{
						GameObject.Find("libreta").GetComponent<libretaController>().ShowMe();
						self.UnFreeze();
						return false;
					}
				}
				else if (objectName == "object_ordenador")
				{
					if (self.actionObject2 == "icon_disquette")
					{
						self.StartCoroutine_Auto(self.PlayFX(1, 0.5f));
						self.animationManager.CambiarEstado(aliceFSB.accionar);
						return Yield(2, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
					}
				}
				else if (objectName == "object_ruedaDummy")
				{
					if (self.actionObject2 == "icon_collar")
					{
						self.StartCoroutine_Auto(self.PlayFX(1, 0.5f));
						self.animationManager.CambiarEstado(aliceFSB.accionar);
						return Yield(3, new WaitForSeconds(1f));
					}
				}
				else if (objectName == "psi_pereza")
				{
					// The flag must equal exactly "false", so any other value refuses. It is set
					// to "true" before the clip plays, so Pereza can be woken only once.
					if (_Flags.GetFlagValue("perezaDespierta") == "false" && self.actionObject2 == "icon_palo")
					{
						self.StartCoroutine_Auto(self.PlayFX(3, 1.742f));
						_Flags.SetFlagValue("perezaDespierta", "true");
						time = self.especificAnimationManager.GetAnimationTime(0, 0);
						self.especificAnimationManager.PlayEspecificAnimation(0, 0, time);
						return Yield(4, new WaitForSeconds(time));
					}
				}
				else if (objectName == "object_arenaDummy")
				{
					if (self.actionObject2 == "icon_palo")
					{
						time = self.especificAnimationManager.GetAnimationTime(0, 0);
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(0, 0, time, false));
						return Yield(8, new WaitForSeconds(time));
					}
				}
				else if (objectName == "object_florVolcan")
				{
					// The flower accepts water only while florDespierta is exactly "false". Real
					// water leads to states 10 to 11; fake water leads to 12 to 15.
					if (_Flags.GetFlagValue("florDespierta") == "false")
					{
						if (self.actionObject2 == "icon_vaso_agua")
						{
							self.StartCoroutine_Auto(self.PlayFX(1, 1.25f));
							time = self.especificAnimationManager.GetAnimationTime(0, 0);
							self.especificAnimationManager.PlayEspecificAnimation(0, 0, time);
							return Yield(10, new WaitForSeconds(time));
						}
						if (self.actionObject2 == "icon_vaso_agua_falso")
						{
							print(" USO VASO FALSO ");
							self.StartCoroutine_Auto(self.PlayFX(1, 1.25f));
							time = self.especificAnimationManager.GetAnimationTime(0, 0);
							self.especificAnimationManager.PlayEspecificAnimation(0, 0, time);
							return Yield(12, new WaitForSeconds(time));
						}
					}
				}
				else if (objectName == "object_rio")
				{
					// The river fills an empty vaso only while vaso_agua's location is not
					// "Alice", meaning the real water glass is not already held.
					if (_Flags.GetObjectLocation("vaso_agua") != "Alice" && self.actionObject2 == "icon_vaso")
					{
						self.Freeze();
						self.Freeze();
						self.Freeze();
						time = self.especificAnimationManager.GetAnimationTime(6, 0);
						self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(6, 0, time, false));
						return Yield(16, new WaitForSeconds(time));
					}
				}
				else if (objectName == "object_charco")
				{
					// The puddle applies the same vaso_agua test but also accepts the fake glass.
					// It first turns Alice to 315, then waits one second before state 18.
					if (_Flags.GetObjectLocation("vaso_agua") != "Alice" && (self.actionObject2 == "icon_vaso" || self.actionObject2 == "icon_vaso_agua_falso"))
					{
						self.Freeze();
						self.ForceOrientacion(315);
						return Yield(18, new WaitForSeconds(1f));
					}
				}
				else if (objectName == "object_panal")
				{
					if (self.actionObject2 == "icon_piedra")
					{
						time = self.especificAnimationManager.GetAnimationTime(0, 0);
						self.especificAnimationManager.PlayEspecificAnimation(0, 0, time);
						return Yield(24, new WaitForSeconds(time - 0.45f));
					}
				}
				else if (objectName == "object_reloj")
				{
					if (self.actionObject2 == "icon_arena")
					{
						// Sand on the clock has three outcomes: hidden with EcharArena true
						// (states 26 to 28), hidden with EcharArena false (state 29), and not
						// hidden (states 30 to 31).
						if (GameObject.Find("Controller").GetComponent<controladorTelaranya>().EnElEscondite())
						{
							if (GameObject.Find("Controller").GetComponent<controladorTelaranya>().EcharArena())
							{
								self.Freeze();
								self.Freeze();
								// targetTransform and webController are cached here because states
								// 26 to 28 use them after each wait.
								targetTransform = GameObject.Find("object_reloj").transform;
								webController = GameObject.Find("Controller").GetComponent<controladorTelaranya>();
								time = self.especificAnimationManager.GetAnimationTime(1, 4);
								self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(1, 4, time, false));
								return Yield(26, new WaitForSeconds(time));
							}
							self.Freeze();
							time = self.especificAnimationManager.GetAnimationTime(1, 6);
							self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(1, 6, time, false));
							return Yield(29, new WaitForSeconds(time));
						}
						self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						return Yield(30, new WaitForSeconds(1f));
					}
					// Any other icon on the clock ends here without SayNO. Effect 0 plays only
					// when escondida is true.
					print(" ESO NO ES LA ARENA");
					if (self.escondida)
					{
						self.PlayFX(0);
					}
					self.UnFreeze();
					return false;
				}
				else if (objectName == "psi_ninoBarranco")
				{
					if (self.actionObject2 == "icon_gafas")
					{
						self.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorVentanas>().DarGafas());
						_Flags.SetObjectLocation("gafas", string.Empty);
						// The QuadGafas object is kept in targetObject for state 32. Its x scale
						// is forced to 1 before its animation sequence 0 plays.
						targetObject = GameObject.Find("QuadGafas");
						glassesScale = targetObject.transform.localScale;
						glassesScale.x = 1f;
						targetObject.transform.localScale = glassesScale;
						self.StartCoroutine_Auto(targetObject.GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));
						self.animationManager.CambiarEstado(aliceFSB.entregar);
						return Yield(32, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
					}
				}
				else if (objectName == "psi_ninyo_playa")
				{
					if (self.actionObject2 == "icon_collar_conchas_completo")
					{
						// The beach boy takes the necklace while Alice plays recoger_3. State 34
						// runs when her sequence time has elapsed.
						self.animationManager.CambiarEstado(aliceFSB.recoger_3);
						self.StartCoroutine_Auto(GameObject.Find("psi_ninyo_playa").GetComponent<NinoPlaya>().CambiarEstado(ninoPlayaFSB.cogerCollar));
						return Yield(34, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
					}
				}
				else if (objectName == "object_engranaje")
				{
					if (self.actionObject2 == "icon_manivela")
					{
						// The crank is used with effect 4. The entregar animation is cut short by
						// a fixed 0.8 s wait rather than its sequence time.
						self.StartCoroutine_Auto(self.PlayFX(4, 1));
						self.animationManager.CambiarEstado(aliceFSB.entregar);
						return Yield(35, new WaitForSeconds(0.8f));
					}
				}
				else if (objectName == "object_hueco")
				{
					if (self.actionObject2 == "icon_tubo")
					{
						self.StartCoroutine_Auto(self.PlayFX(5, 0.5f));
						self.animationManager.CambiarEstado(aliceFSB.accionar);
						// The wait is the accionar sequence time less 0.5 s, so state 36 runs half
						// a second before the sequence ends.
						return Yield(36, new WaitForSeconds(self.animationManager.GetSecuenceTime() - 0.5f));
					}
				}
				else if (objectName == "object_hueco_cilindro")
				{
					if (self.actionObject2 == "icon_manilla_roja")
					{
						// pickable is stored so that states 37 to 39 can drive the same prop: "sacar",
						// then "mirar", then Take, then Hide.
						pickable = GameObject.Find("AnimsObjetos").GetComponent<pickableObject>();
						self.animationManager.CambiarEstado(aliceFSB.sacaColoca);
						// "sacar" plays for 1.3 s, and the wait matches it. State 37 then
						// continues with "mirar" on the same prop.
						self.StartCoroutine_Auto(pickable.ForcePlayAnim(1, "sacar", 1.3f));
						return Yield(37, new WaitForSeconds(1.3f));
					}
				}
				else if (objectName == "object_puerta_coche")
				{
					if (self.actionObject2 == "icon_mando")
					{
						self.animationManager.CambiarEstado(aliceFSB.accionar);
						return Yield(40, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
					}
				}
				else if (objectName == "psi_mentira")
				{
					if (self.actionObject2 == "icon_mascara")
					{
						// Pereza's conversation flags 44, 45 and 46 are set at the start, before
						// the colocaObjLargo sequence and state 41.
						_Flags.SetConversationFlag(TalkerId.Pereza, 44, 3);
						_Flags.SetConversationFlag(TalkerId.Pereza, 45, 3);
						_Flags.SetConversationFlag(TalkerId.Pereza, 46, 3);
						self.animationManager.CambiarEstado(aliceFSB.colocaObjLargo);
						return Yield(41, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
					}
				}
				else if (objectName == "psi_perro")
				{
					if (self.actionObject2 == "icon_palo")
					{
						// The stick on the dogs, the food on the bad vulture, and the collar on
						// either dragonfly all finish immediately. Each starts its coroutines,
						// releases Alice and returns false.
						self.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorMonos>().UsarPaloConPerros());
						_Flags.SetObjectLocation("palo", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					}
				}
				else if (objectName == "object_buitreMalo")
				{
					if (self.actionObject2 == "icon_comida")
					{
						self.StartCoroutine_Auto(self.DejarComida());
						self.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorBuitres>().DarComidaABuitre());
						_Flags.SetObjectLocation("comida", string.Empty);
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					}
				}
				else if (objectName == "libelulaRuedas")
				{
					// The collar on libelulaRuedas is refused once libelulaEnvidia equals "5".
					if (self.actionObject2 == "icon_collar" && _Flags.GetFlagValue("libelulaEnvidia") != "5")
					{
						self.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarLibRuedas());
						self.StartCoroutine_Auto(self.UsarColganteLibelulaTrastero());
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					}
				}
				else if (objectName == "libelula")
				{
					if (self.actionObject2 == "icon_collar")
					{
						self.StartCoroutine_Auto(self.UsarColganteLibelula());
						self.StartCoroutine_Auto(self.useIt());
						self.UnFreeze();
						return false;
					}
				}
				// This return is reached by any target not listed above, or by a listed target
				// whose icon or flag test failed.
				return RefuseUse();
			}

			/// <summary>
			/// RefuseUse makes Alice say no, releases her and records state 1 through YieldDefault,
			/// ignoring its result. It then returns false, so the action ends on this call.
			/// </summary>
			private bool RefuseUse()
			{
				self.StartCoroutine_Auto(self.SayNO());
				self.UnFreeze();
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// UnfreezeGenerator holds an Alice reference and hands it to a fresh UnfreezeEnumerator each
	/// time it is enumerated.
	/// </summary>
	[Serializable]
	internal sealed class UnfreezeGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal Alice alice;
		public UnfreezeGenerator(Alice self_) => alice = self_;
		public override IEnumerator<WaitForSeconds> GetEnumerator() => new UnfreezeEnumerator(alice);

		[Serializable]
		internal sealed class UnfreezeEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Alice alice;
			public UnfreezeEnumerator(Alice self_) => alice = self_;
			/// <summary>
			/// Only states 2 and 3 do any work: they call UnFreeze once and record state 1.
			/// MoveNext returns false in every case, so no wait is ever yielded.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2:
					case 3:
						alice.UnFreeze();
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
}
