/*
 * Runs Alice's timed cutscenes and actions, such as denying, travelling by fade or elevator,
 * entering a scene, walking on click, the bed and wind intro, the pendant and dragonfly beats, and
 * appearing by tween. Each sequence is a generator class that holds the Alice instance and hands
 * it to a fresh Enumerator. That Enumerator works as a state machine: MoveNext switches on _state,
 * does one step's work, and yields a WaitForSeconds for the pause before the next step. Most
 * sequences freeze Alice first and unfreeze her at the end. Between those calls they change her
 * pose through animationManager.CambiarEstado or play clips through especificAnimationManager, and
 * often wait for exactly the clip's length. State 1 is terminal in every sequence.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

public partial class Alice : characterInGame
{
	[Serializable]
	internal sealed class DenyGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// The Alice whose movement, animation managers and coroutines the sequence drives; it is
		/// copied into each Enumerator.
		/// </summary>
		internal Alice self;
		public DenyGenerator(Alice self_) { self = self_; }
		/// <summary>
		/// Each call builds a new Enumerator, so every enumeration starts again at the default case
		/// with fresh fields.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				// The first MoveNext hits the default case. Yield(n, value) records n as the next
				// state, makes value Current and returns true, so the following call resumes at
				// case n. Cases 2 and up are later steps, and case 1 always returns false.
				switch (_state)
				{
				default:
					self.Freeze();
					MonoBehaviour.print("Ummhhh... No no.");
					self.PlayFX(0);
					self.animationManager.CambiarEstado(aliceFSB.negar);
					// Alice stays frozen through the 2 seconds of the negar pose, then case 2
					// unfreezes her.
					return Yield(2, new WaitForSeconds(2));
				case 2:
					self.UnFreeze();
					// Moves to terminal state 1 so any further MoveNext returns false.
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class DelayedDenyGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Seconds Alice waits, already frozen, before the deny reaction starts.
		/// </summary>
		internal float inTime;
		internal Alice self;
		public DelayedDenyGenerator(float _inTime, Alice self_) { inTime = _inTime; self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(inTime, self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float inTime;
			internal Alice self;
			public Enumerator(float _inTime, Alice self_) { inTime = _inTime; self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.Freeze();
					// Alice is frozen for inTime plus 2 seconds in total; with inTime 0.5 she is
					// frozen for 2.5 s.
					return Yield(2, new WaitForSeconds(inTime));
				case 2:
					MonoBehaviour.print("Ummhhh... No no.");
					self.PlayFX(0);
					self.animationManager.CambiarEstado(aliceFSB.negar);
					return Yield(3, new WaitForSeconds(2));
				case 3:
					self.UnFreeze();
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class FadeTravelGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public FadeTravelGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Length of specific animation (0, 0); the same value drives the fade, the animation
			/// and the wait, so all three end together.
			/// </summary>
			internal float length;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.SetStopTimer(0);
					self.Freeze();
					self.PlayFX(2);
					// Writes 3 under "DormitorioOrigen" before travelling.
					PlayerPrefs.SetInt("DormitorioOrigen", 3);
					length = self.especificAnimationManager.GetAnimationTime(0, 0);
					// The whiteFade alpha goes from 0 to 1 over the clip's length, so the screen
					// is fully white as the animation and the wait end. GameObject.Find returns
					// null when no object has that name, and GetComponent would then throw.
					GameObject.Find("whiteFade").GetComponent<DTween>().Alpha(0, 1, length, CurveType.quad);
					self.especificAnimationManager.PlayEspecificAnimation(0, 0, length);
					return Yield(2, new WaitForSeconds(length));
				case 2:
					// Travel reads travelEntry and travelLocation, which must already be set on
					// Alice. The sequence ends here without calling UnFreeze.
					self.StartCoroutine(_Flags.Travel(self.travelEntry, self.travelLocation));
					// When the destination is "dormitorio", conversation flag 43 of
					// TalkerId.Pereza is set to 1 right after travel starts.
					if (self.travelLocation == "dormitorio") _Flags.SetConversationFlag(TalkerId.Pereza, 43, 1);
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class ElevatorTravelGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public ElevatorTravelGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// The stop timer is reset and Alice is frozen for the 1 s relaxE_O pose before
					// the elevator moves.
					self.SetStopTimer(0);
					self.Freeze();
					MonoBehaviour.print("PILLO EL ASCENSOR EN " + Application.loadedLevelName);
					self.animationManager.CambiarEstado(aliceFSB.relaxE_O);
					return Yield(2, new WaitForSeconds(1));
				case 2:
					// In atalayaInterior, controladorMonos.SubirAscensor runs and engranajes.Sube
					// is called. In any other level, controladorBuitres.BajarAscensor runs. Both
					// expect a "Controller" object in the scene.
					if (Application.loadedLevelName == "atalayaInterior")
					{
						self.StartCoroutine(GameObject.Find("Controller").GetComponent<controladorMonos>().SubirAscensor());
						GameObject.Find("engranajes").GetComponent<engranajes>().Sube();
					}
					else
					{
						self.StartCoroutine(GameObject.Find("Controller").GetComponent<controladorBuitres>().BajarAscensor());
					}
					// Travel starts 3 s after the sequence begins: 1 s for the pose and 2 s for
					// the elevator.
					return Yield(3, new WaitForSeconds(2));
				case 3:
					self.StartCoroutine(_Flags.Travel(self.travelEntry, self.travelLocation));
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class EntryStopGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Slash-separated string of four floats: start x, start y, walk target x, walk target y.
		/// </summary>
		internal string par;
		internal Alice self;
		public EntryStopGenerator(string par, Alice self_) { this.par = par; self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(par, self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal string[] parts;
			internal Vector3 positionX;
			internal Vector3 positionY;
			internal string par;
			internal Alice self;
			public Enumerator(string par, Alice self_) { this.par = par; self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// For example, "100/-50/300/-50" splits into four parts. Alice is placed at
					// (100, -50, current z) and then walks to (300, -50, 0). A string with fewer
					// than four parts throws when parts is indexed.
					parts = par.Split("/".ToCharArray());
					self.action = "entryStop";
					self.Freeze();
					self.Freeze();
					// x and y are written in two separate assignments, each starting from the
					// current position, so z is kept.
					positionX = self.transform.position;
					positionX.x = UnityBuiltins.parseFloat(parts[0]);
					self.transform.position = positionX;
					positionY = self.transform.position;
					positionY.y = UnityBuiltins.parseFloat(parts[1]);
					self.transform.position = positionY;
					// The walk target has z 0, and WalkTo gets false, unlike the click walk, which
					// passes true.
					self.WalkTo(new Vector3(UnityBuiltins.parseFloat(parts[2]), UnityBuiltins.parseFloat(parts[3]), 0), false);
					// Unfreezing happens 2.1 s after the start (0.1 s plus 2 s), whether or not
					// the walk has finished.
					return Yield(2, new WaitForSeconds(0.1f));
				case 2:
					return Yield(3, new WaitForSeconds(2));
				case 3:
					self.UnFreeze();
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class ClickWalkGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public ClickWalkGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Screen-space point that is turned into the world-space walk target.
			/// </summary>
			internal Vector3 target;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// The guards run in order. If an action is pending, MSGStop is called and no
					// walk happens. If Alice is frozen, the sequence ends. If a click is still
					// blocked, nothing happens. Only an empty action, no freeze and no block lead
					// to a walk.
					if (self.action != string.Empty)
					{
						self.MSGStop();
					}
					else if (self.freeze)
					{
						YieldDefault(1);
					}
					else if (!self.clickBlocked)
					{
						if (self.especificAnimationManager) self.especificAnimationManager.StopLoop();
						target = new Vector3();
						// With the mouse, z 10 makes ScreenToWorldPoint project the click 10 units
						// in front of the main camera. With a pad, padController.Get2DPos supplies
						// the point instead.
						if (!_Flags.PadEnabled()) target = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
						else target = self.padController.Get2DPos();
						self.WalkTo(Camera.main.ScreenToWorldPoint(target), true);
						self.action = string.Empty;
						// Further clicks are ignored for timeBetweenClicks seconds, until case 2
						// clears clickBlocked.
						self.clickBlocked = true;
						return Yield(2, new WaitForSeconds(self.timeBetweenClicks));
					}
					return false;
				case 2:
					self.clickBlocked = false;
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class BedIntroGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public BedIntroGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Holds clip lengths; case 4 sets it to the length of clip (2, 0), which sets how long
			/// the sequence waits.
			/// </summary>
			internal float length;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.Freeze();
					self.Freeze();
					length = self.especificAnimationManager.GetAnimationTime(2, 1);
					MonoBehaviour.print("SETTING BED MODE");
					self.especificAnimationManager.PlayLoopAnimation(2, "sentada", false);
					// Timeline: 4 s in the "sentada" loop, then a camera move with a 10 s wait,
					// then a camera restore with a 4 s wait, then the stand-up clip, then the
					// walk.
					return Yield(2, new WaitForSeconds(4));
				case 2:
					GameObject.Find("camera").GetComponent<camera>().TravelToPos(GameObject.Find("posicionTituloIntro").transform.position.x, 7, CurveType.smoother);
					return Yield(3, new WaitForSeconds(10));
				case 3:
					self.StartCoroutine(GameObject.Find("camera").GetComponent<camera>().RestoreCameraToAlice(4));
					return Yield(4, new WaitForSeconds(4));
				case 4:
					length = self.especificAnimationManager.GetAnimationTime(2, 0);
					self.StartCoroutine(self.especificAnimationManager.PlayEspecificAnimation(2, 0, length, false));
					return Yield(5, new WaitForSeconds(length));
				case 5:
					self.animationManager.CambiarEstado(aliceFSB.relaxE_O);
					// Walks to the fixed point (1410, -627) at the current z. Case 6 starts the
					// camera move 2 s later.
					self.WalkTo(new Vector3(1410, -627, self.transform.position.z), false);
					return Yield(6, new WaitForSeconds(2));
				case 6:
					GameObject.Find("camera").GetComponent<camera>().Travel("posicionTituloIntro");
					// Cases 6 and 7 both go through WaitForArrival, so the camera move in case 6
					// is started only once, while case 7 only polls.
					return WaitForArrival();
				case 7:
					return WaitForArrival();
				case 8:
					self.StartCoroutine(self.RelaxColetaVientoIntro());
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}

			/// <summary>
			/// Polls every 0.1 s through state 7 while self.going is true. Once it is false, Alice
			/// gets the relaxNE_NO pose and a reset stop timer, and after 1 s state 8 starts
			/// RelaxColetaVientoIntro. It returns the Yield result for MoveNext to pass on.
			/// </summary>
			private bool WaitForArrival()
			{
				if (self.going)
				{
					return Yield(7, new WaitForSeconds(0.1f));
				}
				self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
				self.SetStopTimer(0);
				return Yield(8, new WaitForSeconds(1));
			}
		}
	}

	[Serializable]
	internal sealed class LookAtStandGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public LookAtStandGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float length;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// Plays clip (1, 3) for its own length, then holds the mirarAtril state. Alice
					// is never frozen here.
					length = self.especificAnimationManager.GetAnimationTime(1, 3);
					self.especificAnimationManager.PlayEspecificAnimation(1, 3, length);
					return Yield(2, new WaitForSeconds(length));
				case 2:
					self.animationManager.CambiarEstado(aliceFSB.mirarAtril);
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class PendantThenDragonflyGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public PendantThenDragonflyGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.Freeze();
					self.Freeze();
					self.animationManager.CambiarEstado(aliceFSB.colganteLibelula);
					// The wait is the value GetSecuenceTime returns right after the
					// colganteLibelula state is set.
					return Yield(2, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
				case 2:
					GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour();
					// The dragonfly's CheckStartingBehaviour runs after the pendant sequence;
					// Alice is unfrozen 1.7 s later.
					return Yield(3, new WaitForSeconds(1.7f));
				case 3:
					self.UnFreeze();
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class DragonflyThenPendantGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public DragonflyThenPendantGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.Freeze();
					// Opposite order to PendantThenDragonfly: the dragonfly starts first, and the
					// pendant sequence begins 2 s later. Alice is unfrozen once that sequence's
					// time has passed.
					GameObject.Find("libelula").GetComponent<libelula>().CheckStartingBehaviour();
					return Yield(2, new WaitForSeconds(2));
				case 2:
					self.animationManager.CambiarEstado(aliceFSB.colganteLibelula);
					return Yield(3, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
				case 3:
					self.UnFreeze();
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class TakeOutPendantGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public TakeOutPendantGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// No freeze or unfreeze here, and Alice is left in colganteLibelula when the
					// wait ends.
					self.animationManager.CambiarEstado(aliceFSB.colganteLibelula);
					return Yield(2, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
				case 2:
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	/// <summary>
	/// Like TakeOutPendantGenerator, but returns to relax when the sequence ends.
	/// </summary>
	[Serializable]
	internal sealed class PutAwayPendantGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public PutAwayPendantGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// The wait is the value GetSecuenceTime returns right after colganteLibelula3
					// is set.
					self.animationManager.CambiarEstado(aliceFSB.colganteLibelula3);
					return Yield(2, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
				case 2:
					self.animationManager.CambiarEstado(aliceFSB.relax);
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class WindIntroGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public WindIntroGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float length;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.Freeze();
					// Plays clip (5, 0) for its length, then the "viento" loop. The title starts
					// fading in 1 s after that.
					length = self.especificAnimationManager.GetAnimationTime(5, 0);
					self.especificAnimationManager.PlayEspecificAnimation(5, 0, length);
					return Yield(2, new WaitForSeconds(length));
				case 2:
					length = self.especificAnimationManager.GetAnimationTime(5, 1);
					self.especificAnimationManager.PlayLoopAnimation(5, "viento", true);
					return Yield(3, new WaitForSeconds(1));
				case 3:
					GameObject.Find("titulo").GetComponent<TextAppear>().StartFadingIn();
					// Alice stays frozen when this sequence ends; EndIntroGenerator is the
					// sequence that unfreezes her.
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class EndIntroGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public EndIntroGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Vector3 watchPosition;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					GameObject.Find("titulo").GetComponent<TextAppear>().StartFadingOut();
					// The title fades out for 1.5 s before the camera is restored and the loop
					// animation stops.
					return Yield(2, new WaitForSeconds(1.5f));
				case 2:
					GameObject.Find("camera").GetComponent<camera>().RestoreCamera();
					self.especificAnimationManager.StopLoop();
					self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
					self.SetStopTimer(0);
					return Yield(3, new WaitForSeconds(2));
				case 3:
					// The tuto_5 tutorial starts 3.5 s after the sequence begins. UnFreeze is
					// called twice here.
					self.StartCoroutine(GameObject.Find("tuto_5").GetComponent<TutoText>().ShowTuto());
					self.UnFreeze();
					self.UnFreeze();
					// Only the watch's local y is set to 0; its local x and z are kept.
					watchPosition = GameObject.Find("watch").transform.localPosition;
					watchPosition.y = 0;
					GameObject.Find("watch").transform.localPosition = watchPosition;
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class TwoAnimationsGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public TwoAnimationsGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float length;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					// Clips (0, 0) and (1, 0) play back to back, each waited for its own length.
					// For example, clips of 1.2 s and 0.8 s put Alice back in relax after 2.0 s.
					length = self.especificAnimationManager.GetAnimationTime(0, 0);
					self.especificAnimationManager.PlayEspecificAnimation(0, 0, length);
					return Yield(2, new WaitForSeconds(length));
				case 2:
					length = self.especificAnimationManager.GetAnimationTime(1, 0);
					self.especificAnimationManager.PlayEspecificAnimation(1, 0, length);
					return Yield(3, new WaitForSeconds(length));
				case 3:
					self.animationManager.CambiarEstado(aliceFSB.relax);
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	/// <summary>
	/// Food drop: the recoger_1 sequence runs, then specific animation (0, 0). Alice stays frozen
	/// through both and is unfrozen when she is back in relax.
	/// </summary>
	[Serializable]
	internal sealed class DropFoodGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Alice self;
		public DropFoodGenerator(Alice self_) { self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float length;
			internal Alice self;
			public Enumerator(Alice self_) { self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.Freeze();
					self.animationManager.CambiarEstado(aliceFSB.recoger_1);
					return Yield(2, new WaitForSeconds(self.animationManager.GetSecuenceTime()));
				case 2:
					// For example, a recoger_1 sequence time of 1.2 s and a clip length of 0.8 s
					// unfreeze Alice 2.0 s after the start.
					length = self.especificAnimationManager.GetAnimationTime(0, 0);
					self.especificAnimationManager.PlayEspecificAnimation(0, 0, length);
					return Yield(3, new WaitForSeconds(length));
				case 3:
					self.animationManager.CambiarEstado(aliceFSB.relax);
					self.UnFreeze();
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class AppearGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Start and end of the tween; their z values are set to 0 before use.
		/// </summary>
		internal Vector3 fromPosition;
		internal Vector3 toPosition;
		internal float duration;
		internal Alice self;
		public AppearGenerator(Vector3 _from, Vector3 _to, float _tiempo, Alice self_) { fromPosition = _from; toPosition = _to; duration = _tiempo; self = self_; }
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() { return new Enumerator(fromPosition, toPosition, duration, self); }
		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Vector3 fromPosition;
			internal Vector3 toPosition;
			internal float duration;
			internal Alice self;
			public Enumerator(Vector3 _from, Vector3 _to, float _tiempo, Alice self_) { fromPosition = _from; toPosition = _to; duration = _tiempo; self = self_; }
			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					self.Freeze();
					// Both points are forced onto z 0, so the tween runs in that plane whatever z
					// the caller passed.
					fromPosition.z = 0;
					toPosition.z = 0;
					self.animationManager.CambiarEstado(aliceFSB.relax);
					// Alice is placed at the start point before the tween, so the tween does not
					// begin from her old position.
					self.transform.position = fromPosition;
					MonoBehaviour.print("APPEARING FROM : " + fromPosition + " TO : " + toPosition + " IN : " + duration);
					self.GetComponent<DTween>().Position(fromPosition, toPosition, duration, CurveType.smooth);
					// Alice stays frozen for exactly the tween's duration; with duration 1.5 she
					// is unfrozen 1.5 s after the start.
					return Yield(2, new WaitForSeconds(duration));
				case 2:
					self.UnFreeze();
					YieldDefault(1);
					return false;
				case 1:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal abstract partial class AliceCoroutineGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Alice instance shared by subclasses of this abstract base; it declares no GetEnumerator
		/// of its own.
		/// </summary>
		internal Alice self;
		public AliceCoroutineGenerator(Alice self_) { self = self_; }
	}
}
