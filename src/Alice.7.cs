using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class Alice : MonoBehaviour
{
	internal sealed partial class w : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class aa : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Resumable state machine behind the "use item on target" coroutine. Each case resumes
			/// after a WaitForSeconds; falling out of the switch means a fresh start, which
			/// dispatches on the target in actionObject and the item in actionObject2.
			/// </summary>
			public override bool MoveNext()
			{
				// State 1 is the finished state that RefuseUse parks in, so a later MoveNext ends
				// at once instead of running the dispatch again.
				switch (this._state)
				{
					case 1:
						return false;
					case 2:
						_Flags.SetFlagValue("disquetteMetido", "true");
						_Flags.SetObjectLocation("disquette", string.Empty);
						// Every successful branch calls UnFreeze once it has finished; the Freeze
						// at the start of the dispatch is undone only on these paths and in
						// RefuseUse.
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					case 3:
						// Removing the item from the inventory location alone is not enough; the
						// hand prop on AnimsObjetos is released here too.
						GameObject.Find("AnimsObjetos").GetComponent<pickableObject>().Leave(0);
						_Flags.SetFlagValue("colganteColocadoRueda", "true");
						_Flags.SetObjectLocation("object_collar", string.Empty);
						_Flags.SetConversationFlag(TalkerId.Pereza, 39, 3);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					case 4:
						// vx holds the clip length so the next state resumes exactly when the
						// animation ends.
						vx = wn.especificAnimationManager.GetAnimationTime(1, 0);
						wn.especificAnimationManager.PlayEspecificAnimation(1, 0, vx);
						return Yield(5, new WaitForSeconds(vx));
					case 5:
						GameObject.Find("psi_pereza").GetComponent<Pereza>().CambiarEstado(perezaFSB.despertar);
						wn.StartCoroutine_Auto(GameObject.Find("tuto_3").GetComponent<TutoText>().ShowTuto());
						wn.animationManager.CambiarEstado(aliceFSB.relax);
						wn.StartCoroutine_Auto(wn.useIt());
						return Yield(6, new WaitForSeconds(3f));
					case 6:
						GameObject.Find("tuto_3").GetComponent<TutoText>().HideTuto();
						wn.UnFreeze();
						return Yield(7, new WaitForSeconds(1f));
					case 7:
						wn.StartCoroutine_Auto(GameObject.Find("rotulo").GetComponent<rotulo>().ShowRotulo(1f));
						return false;
					case 8:
						vx = wn.especificAnimationManager.GetAnimationTime(1, 0);
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(1, 0, vx, false));
						return Yield(9, new WaitForSeconds(vx));
					case 9:
						// If the disk is not already held, picking it up through the sand sets
						// disquetteCogido and shows it entering the inventory. Repeating the
						// action while holding it only plays the animation.
						if (_Flags.GetObjectLocation("disquette") != "Alice")
						{
							UnityEngine.Debug.Log("DISQUETTE COGIDO");
							_Flags.SetFlagValue("disquetteCogido", "true");
							wn.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("disquette"));
						}
						// The sand branch never calls useIt, so the item stays in the inventory.
						wn.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						wn.UnFreeze();
						return false;
					case 10:
						vx = wn.especificAnimationManager.GetAnimationTime(1, 0);
						wn.especificAnimationManager.PlayEspecificAnimation(1, 0, vx);
						return Yield(11, new WaitForSeconds(vx));
					case 11:
						_Flags.SetObjectLocation("vaso_agua", string.Empty);
						wn.PlayFX(2);
						GameObject.Find("flor5").GetComponent<animation>().Play("crece");
						_Flags.SetFlagValue("florDespierta", "true");
						wn.animationManager.CambiarEstado(aliceFSB.relax);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					case 12:
						vx = wn.especificAnimationManager.GetAnimationTime(1, 0);
						wn.especificAnimationManager.PlayEspecificAnimation(1, 0, vx);
						return Yield(13, new WaitForSeconds(vx));
					case 13:
						// The fake water makes the flower grow and then shrink back after 3 s plus
						// 1.6 s. florDespierta is reset to "false", so the flower branch can be
						// triggered again. The fake glass is swapped back for the empty "vaso".
						_Flags.SetObjectLocation("vaso_agua_falso", string.Empty);
						wn.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso"));
						wn.animationManager.CambiarEstado(aliceFSB.relax);
						wn.PlayFX(2);
						GameObject.Find("flor5").GetComponent<animation>().Play("crece");
						_Flags.SetFlagValue("florDespierta", "true");
						return Yield(14, new WaitForSeconds(3f));
					case 14:
						GameObject.Find("flor5").GetComponent<animation>().Play("decrece");
						return Yield(15, new WaitForSeconds(1.6f));
					case 15:
						wn.StartCoroutine_Auto(wn.SayNO());
						_Flags.SetFlagValue("florDespierta", "false");
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					case 16:
						vx = wn.especificAnimationManager.GetAnimationTime(7, 0);
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(7, 0, vx, false));
						return Yield(17, new WaitForSeconds(vx));
					case 17:
						wn.animationManager.CambiarEstado(aliceFSB.relax);
						_Flags.SetObjectLocation("vaso", string.Empty);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso_agua_falso"));
						wn.UnFreeze();
						// The river branch calls Freeze three times on top of the one at the
						// start, so four UnFreeze calls are needed to balance it. This state calls
						// UnFreeze twenty-one times, so if Freeze counts, the count can go past
						// balanced.
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						wn.UnFreeze();
						return false;
					case 18:
						wn.StartCoroutine_Auto(wn.PlayFX(1, 2));
						vx = wn.especificAnimationManager.GetAnimationTime(0, 0);
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(0, 0, vx, false));
						// The pour animation is split into four quarters. Three drops fall at the
						// quarter marks, and the last wait is shortened by 0.05 s so the next clip
						// starts slightly early. For example, with vx = 2 s the waits are 0.5,
						// 0.5, 0.5 and then 0.45 s.
						return Yield(19, new WaitForSeconds(vx / 4));
					case 19:
						wn.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(vx / 4));
						return Yield(20, new WaitForSeconds(vx / 4));
					case 20:
						wn.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(vx / 4));
						return Yield(21, new WaitForSeconds(vx / 4));
					case 21:
						wn.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(vx / 4));
						return Yield(22, new WaitForSeconds(vx / 4 - 0.05f));
					case 22:
						vx = wn.especificAnimationManager.GetAnimationTime(1, 0);
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(1, 0, vx, false));
						return Yield(23, new WaitForSeconds(vx));
					case 23:
						wn.ForceOrientacion(315);
						wn.StartCoroutine_Auto(GameObject.Find("gota_01").GetComponent<gota>().PlayAnimation());
						wn.StartCoroutine_Auto(GameObject.Find("atril_obj").GetComponent<atril>().Show());
						// Both empty-glass variants are cleared whichever one was used, and the
						// real "vaso_agua" is given in their place.
						_Flags.SetObjectLocation("vaso", string.Empty);
						_Flags.SetObjectLocation("vaso_agua_falso", string.Empty);
						wn.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("vaso_agua"));
						wn.UnFreeze();
						return false;
					case 24:
						wn.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTelaranya>().AvisperoGolpeado());
						_Flags.SetObjectLocation("piedra", string.Empty);
						wn.StartCoroutine_Auto(wn.useIt());
						// Together with the wait of vx - 0.45 at the start, this makes the total
						// delay before relaxing equal to the full throw animation.
						return Yield(25, new WaitForSeconds(0.45f));
					case 25:
						wn.animationManager.CambiarEstado(aliceFSB.relax);
						wn.UnFreeze();
						return false;
					case 26:
						vx = wn.especificAnimationManager.GetAnimationTime(2, 0);
						wa.BloquearAtenea();
						// The clock's X scale is set to 0 to hide it while the sand is poured. In
						// the next state it is set to -1, which shows it again mirrored.
						wd = 0;
						we = vz.localScale;
						we.x = wd;
						vz.localScale = we;
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(2, 0, vx, false));
						return Yield(27, new WaitForSeconds(vx));
					case 27:
						wf = -1;
						wg = vz.localScale;
						wg.x = wf;
						vz.localScale = wg;
						vx = wn.especificAnimationManager.GetAnimationTime(3, 0);
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(3, 0, vx, false));
						return Yield(28, new WaitForSeconds(vx));
					case 28:
						wa.DesbloquearAtenea();
						_Flags.SetObjectLocation("arena", string.Empty);
						wn.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTelaranya>().SalirEsconderse(false));
						// Alice is snapped to the fixed point (355, -615) after she leaves the
						// hiding place, and dummyCollider is disabled so it no longer blocks her
						// there.
						wh = 355;
						wi = wn.transform.position;
						wi.x = wh;
						wn.transform.position = wi;
						wj = -615;
						wk = wn.transform.position;
						wk.y = wj;
						wn.transform.position = wk;
						GameObject.Find("dummyCollider").GetComponent<Collider2D>().enabled = false;
						wn.animationManager.CambiarEstado(aliceFSB.mirarAtril);
						wn.PlayFX(1);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					case 29:
						GameObject.Find("Controller").GetComponent<controladorTelaranya>().RestoreDummy();
						wn.UnFreeze();
						return false;
					case 30:
						GameObject.Find("psi_atenea").GetComponent<Atenea>().CambiarEstado(ateneaFSB.cubrirReloj);
						return Yield(31, new WaitForSeconds(3.5f));
					case 31:
						wn.PlayFX(0);
						// When the clock is used from outside the hiding place, Atenea covers the
						// clock and Alice then refuses. Only RefuseUse performs the UnFreeze here.
						return RefuseUse();
					case 32:
						// wb is the QuadGafas object found when the glasses were handed over. It
						// is destroyed once the handover animation ends.
						UnityEngine.Object.Destroy(wb);
						wn.StartCoroutine_Auto(GameObject.Find("psi_ninoBarranco").GetComponent<NinoBarranco>().CambiarEstado(ninoBarrancoFSB.volverCogerGafas));
						wn.animationManager.CambiarEstado(aliceFSB.volverDeEntregar);
						return Yield(33, new WaitForSeconds(wn.animationManager.GetSecuenceTime()));
					case 33:
						wn.StartCoroutine_Auto(wn.useIt());
						wn.StartCoroutine_Auto(GameObject.Find("atril_obj").GetComponent<atril>().Show());
						wn.StartCoroutine_Auto(GameObject.Find("box").GetComponent<inventory>().NewObjectTheatre("collar_conchas"));
						// Conversation flags are set as (talker, line, state). The values are
						// mirrored by the other dialogue branches and have to stay consistent with
						// them.
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 3, 1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 6, 1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 37, 1);
						wn.UnFreeze();
						return false;
					case 34:
						_Flags.SetObjectLocation("collar_conchas_completo", string.Empty);
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 6, 3);
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 3, 3);
						_Flags.SetConversationFlag(TalkerId.NinyoPlaya, 7, 1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 6, 3);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.animationManager.CambiarEstado(aliceFSB.relaxE_O);
						wn.UnFreeze();
						return false;
					case 35:
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarManivela();
						_Flags.SetObjectLocation("manivela", string.Empty);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					case 36:
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarCilindroManivela();
						_Flags.SetObjectLocation("tubo", string.Empty);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						wn.UnFreeze();
						return false;
					case 37:
						// 0.485 s matches both the "mirar" clip length and the wait, so Take(1)
						// fires exactly when the clip ends.
						wn.StartCoroutine_Auto(wc.ForcePlayAnim(1, "mirar", 0.485f));
						return Yield(38, new WaitForSeconds(0.485f));
					case 38:
						wc.Take(1);
						return Yield(39, new WaitForSeconds(1f));
					case 39:
						GameObject.Find("Controller").GetComponent<controladorSalaMaquinas>().ColocarManivelaCompleta();
						_Flags.SetObjectLocation("manilla_roja", string.Empty);
						wc.Hide(1);
						_Flags.SetConversationFlag(TalkerId.Pereza, 34, 3);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						wn.UnFreeze();
						return false;
					case 40:
						wn.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarPuertaCoche());
						wn.PlayFX(1);
						_Flags.SetObjectLocation("mando", string.Empty);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					case 41:
						GameObject.Find("Controller").GetComponent<controladorEspejos>().ColocarMascara();
						_Flags.SetObjectLocation("mascara", string.Empty);
						wn.PlayFX(1);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
				}

				// A fresh start: the stop timer is reset and the player is frozen before the
				// dispatch. Every path out of here must reach UnFreeze, either directly, in a
				// later state, or through RefuseUse.
				wn.SetStopTimer(0f);
				wn.Freeze();
				// vx is reset so that a leftover clip length from an earlier run is never reused.
				vx = default(float);
				vy = wn.actionObject;
				if (vy == "Alice")
				{
					print(" USO SOBRE ALICE ");
					// Using the necklace on Alice herself opens the notebook. Any other item falls
					// through to the refusal.
					if (wn.actionObject2 == "icon_collar")
					{
						GameObject.Find("libreta").GetComponent<libretaController>().ShowMe();
						wn.UnFreeze();
						return false;
					}
				}
				else if (vy == "object_ordenador")
				{
					if (wn.actionObject2 == "icon_disquette")
					{
						wn.StartCoroutine_Auto(wn.PlayFX(1, 0.5f));
						wn.animationManager.CambiarEstado(aliceFSB.accionar);
						return Yield(2, new WaitForSeconds(wn.animationManager.GetSecuenceTime()));
					}
				}
				else if (vy == "object_ruedaDummy")
				{
					if (wn.actionObject2 == "icon_collar")
					{
						wn.StartCoroutine_Auto(wn.PlayFX(1, 0.5f));
						wn.animationManager.CambiarEstado(aliceFSB.accionar);
						return Yield(3, new WaitForSeconds(1f));
					}
				}
				else if (vy == "psi_pereza")
				{
					// The stick wakes the sloth only once; after that perezaDespierta stops this
					// branch from running.
					if (_Flags.GetFlagValue("perezaDespierta") == "false" && wn.actionObject2 == "icon_palo")
					{
						wn.StartCoroutine_Auto(wn.PlayFX(3, 1.742f));
						_Flags.SetFlagValue("perezaDespierta", "true");
						vx = wn.especificAnimationManager.GetAnimationTime(0, 0);
						wn.especificAnimationManager.PlayEspecificAnimation(0, 0, vx);
						return Yield(4, new WaitForSeconds(vx));
					}
				}
				else if (vy == "object_arenaDummy")
				{
					if (wn.actionObject2 == "icon_palo")
					{
						vx = wn.especificAnimationManager.GetAnimationTime(0, 0);
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(0, 0, vx, false));
						return Yield(8, new WaitForSeconds(vx));
					}
				}
				else if (vy == "object_florVolcan")
				{
					if (_Flags.GetFlagValue("florDespierta") == "false")
					{
						if (wn.actionObject2 == "icon_vaso_agua")
						{
							wn.StartCoroutine_Auto(wn.PlayFX(1, 1.25f));
							vx = wn.especificAnimationManager.GetAnimationTime(0, 0);
							wn.especificAnimationManager.PlayEspecificAnimation(0, 0, vx);
							return Yield(10, new WaitForSeconds(vx));
						}
						if (wn.actionObject2 == "icon_vaso_agua_falso")
						{
							print(" USO VASO FALSO ");
							wn.StartCoroutine_Auto(wn.PlayFX(1, 1.25f));
							vx = wn.especificAnimationManager.GetAnimationTime(0, 0);
							wn.especificAnimationManager.PlayEspecificAnimation(0, 0, vx);
							return Yield(12, new WaitForSeconds(vx));
						}
					}
				}
				else if (vy == "object_rio")
				{
					// Filling the glass is blocked while the real water glass is already held.
					// This prevents holding two water glasses.
					if (_Flags.GetObjectLocation("vaso_agua") != "Alice" && wn.actionObject2 == "icon_vaso")
					{
						wn.Freeze();
						wn.Freeze();
						wn.Freeze();
						vx = wn.especificAnimationManager.GetAnimationTime(6, 0);
						wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(6, 0, vx, false));
						return Yield(16, new WaitForSeconds(vx));
					}
				}
				else if (vy == "object_charco")
				{
					if (_Flags.GetObjectLocation("vaso_agua") != "Alice" && (wn.actionObject2 == "icon_vaso" || wn.actionObject2 == "icon_vaso_agua_falso"))
					{
						wn.Freeze();
						wn.ForceOrientacion(315);
						return Yield(18, new WaitForSeconds(1f));
					}
				}
				else if (vy == "object_panal")
				{
					if (wn.actionObject2 == "icon_piedra")
					{
						vx = wn.especificAnimationManager.GetAnimationTime(0, 0);
						wn.especificAnimationManager.PlayEspecificAnimation(0, 0, vx);
						return Yield(24, new WaitForSeconds(vx - 0.45f));
					}
				}
				else if (vy == "object_reloj")
				{
					if (wn.actionObject2 == "icon_arena")
					{
						// There are three outcomes. If she is hidden and the sand can be poured,
						// the full pour plays. If she is hidden but cannot pour, she plays a short
						// animation and the dummy is restored. If she is not hidden, Atenea reacts
						// and Alice refuses.
						if (GameObject.Find("Controller").GetComponent<controladorTelaranya>().EnElEscondite())
						{
							if (GameObject.Find("Controller").GetComponent<controladorTelaranya>().EcharArena())
							{
								wn.Freeze();
								wn.Freeze();
								vz = GameObject.Find("object_reloj").transform;
								wa = GameObject.Find("Controller").GetComponent<controladorTelaranya>();
								vx = wn.especificAnimationManager.GetAnimationTime(1, 4);
								wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(1, 4, vx, false));
								return Yield(26, new WaitForSeconds(vx));
							}
							wn.Freeze();
							vx = wn.especificAnimationManager.GetAnimationTime(1, 6);
							wn.StartCoroutine_Auto(wn.especificAnimationManager.PlayEspecificAnimation(1, 6, vx, false));
							return Yield(29, new WaitForSeconds(vx));
						}
						wn.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
						return Yield(30, new WaitForSeconds(1f));
					}
					// A wrong item on the clock returns here without saying no. The sound plays
					// only while she is hidden.
					print(" ESO NO ES LA ARENA");
					if (wn.escondida)
					{
						wn.PlayFX(0);
					}
					// This branch unfreezes directly and ends without RefuseUse, so the enumerator
					// is not parked in state 1.
					wn.UnFreeze();
					return false;
				}
				else if (vy == "psi_ninoBarranco")
				{
					if (wn.actionObject2 == "icon_gafas")
					{
						wn.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorVentanas>().DarGafas());
						_Flags.SetObjectLocation("gafas", string.Empty);
						wb = GameObject.Find("QuadGafas");
						wl = 1f;
						// The glasses quad is made visible with an X scale of 1 before its
						// handover animation plays.
						wm = wb.transform.localScale;
						wm.x = wl;
						wb.transform.localScale = wm;
						wn.StartCoroutine_Auto(wb.GetComponent<AnimationSecuence>().PlayAnimSecuence(0, false));
						wn.animationManager.CambiarEstado(aliceFSB.entregar);
						return Yield(32, new WaitForSeconds(wn.animationManager.GetSecuenceTime()));
					}
				}
				else if (vy == "psi_ninyo_playa")
				{
					if (wn.actionObject2 == "icon_collar_conchas_completo")
					{
						wn.animationManager.CambiarEstado(aliceFSB.recoger_3);
						wn.StartCoroutine_Auto(GameObject.Find("psi_ninyo_playa").GetComponent<NinoPlaya>().CambiarEstado(ninoPlayaFSB.cogerCollar));
						return Yield(34, new WaitForSeconds(wn.animationManager.GetSecuenceTime()));
					}
				}
				else if (vy == "object_engranaje")
				{
					if (wn.actionObject2 == "icon_manivela")
					{
						wn.StartCoroutine_Auto(wn.PlayFX(4, 1));
						wn.animationManager.CambiarEstado(aliceFSB.entregar);
						return Yield(35, new WaitForSeconds(0.8f));
					}
				}
				else if (vy == "object_hueco")
				{
					if (wn.actionObject2 == "icon_tubo")
					{
						wn.StartCoroutine_Auto(wn.PlayFX(5, 0.5f));
						wn.animationManager.CambiarEstado(aliceFSB.accionar);
						// Resumes 0.5 s before the sequence ends so the cylinder is placed while
						// the motion is still finishing.
						return Yield(36, new WaitForSeconds(wn.animationManager.GetSecuenceTime() - 0.5f));
					}
				}
				else if (vy == "object_hueco_cilindro")
				{
					if (wn.actionObject2 == "icon_manilla_roja")
					{
						// wc is stored so that states 37 to 39 can drive the same prop: "sacar",
						// then "mirar", then Take, then Hide.
						wc = GameObject.Find("AnimsObjetos").GetComponent<pickableObject>();
						wn.animationManager.CambiarEstado(aliceFSB.sacaColoca);
						wn.StartCoroutine_Auto(wc.ForcePlayAnim(1, "sacar", 1.3f));
						return Yield(37, new WaitForSeconds(1.3f));
					}
				}
				else if (vy == "object_puerta_coche")
				{
					if (wn.actionObject2 == "icon_mando")
					{
						wn.animationManager.CambiarEstado(aliceFSB.accionar);
						return Yield(40, new WaitForSeconds(wn.animationManager.GetSecuenceTime()));
					}
				}
				else if (vy == "psi_mentira")
				{
					if (wn.actionObject2 == "icon_mascara")
					{
						// The conversation flags are set before the animation starts, so they are
						// applied even if the sequence is interrupted.
						_Flags.SetConversationFlag(TalkerId.Pereza, 44, 3);
						_Flags.SetConversationFlag(TalkerId.Pereza, 45, 3);
						_Flags.SetConversationFlag(TalkerId.Pereza, 46, 3);
						wn.animationManager.CambiarEstado(aliceFSB.colocaObjLargo);
						return Yield(41, new WaitForSeconds(wn.animationManager.GetSecuenceTime()));
					}
				}
				else if (vy == "psi_perro")
				{
					if (wn.actionObject2 == "icon_palo")
					{
						wn.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorMonos>().UsarPaloConPerros());
						_Flags.SetObjectLocation("palo", string.Empty);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					}
				}
				else if (vy == "object_buitreMalo")
				{
					if (wn.actionObject2 == "icon_comida")
					{
						wn.StartCoroutine_Auto(wn.DejarComida());
						wn.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorBuitres>().DarComidaABuitre());
						_Flags.SetObjectLocation("comida", string.Empty);
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					}
				}
				else if (vy == "libelulaRuedas")
				{
					// The necklace does nothing on the wheeled dragonfly once libelulaEnvidia
					// reaches "5".
					if (wn.actionObject2 == "icon_collar" && _Flags.GetFlagValue("libelulaEnvidia") != "5")
					{
						wn.StartCoroutine_Auto(GameObject.Find("Controller").GetComponent<controladorTrastero>().UsarLibRuedas());
						wn.StartCoroutine_Auto(wn.UsarColganteLibelulaTrastero());
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					}
				}
				else if (vy == "libelula")
				{
					if (wn.actionObject2 == "icon_collar")
					{
						wn.StartCoroutine_Auto(wn.UsarColganteLibelula());
						wn.StartCoroutine_Auto(wn.useIt());
						wn.UnFreeze();
						return false;
					}
				}
				// Any combination not matched above makes Alice refuse.
				return RefuseUse();
			}

			/// <summary>
			/// Plays the "no" reaction, unfreezes, and moves to state 1 so that any further
			/// MoveNext returns false.
			/// </summary>
			private bool RefuseUse()
			{
				wn.StartCoroutine_Auto(wn.SayNO());
				wn.UnFreeze();
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Small enumerator that only unfreezes Alice when it is resumed in state 2 or 3. Any other
	/// state returns false without doing anything.
	/// </summary>
	[Serializable]
	internal sealed class ab : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal Alice alice;
		public ab(Alice self_) => alice = self_;
		public override IEnumerator<WaitForSeconds> GetEnumerator() => new ac(alice);

		[Serializable]
		internal sealed class ac : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Alice alice;
			public ac(Alice self_) => alice = self_;
			public override bool MoveNext()
			{
				switch (this._state)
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
