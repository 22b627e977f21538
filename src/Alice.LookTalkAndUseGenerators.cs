/*
 * Runs Alice's look, follow-up, talk and use sequences as coroutines that pause by yielding
 * WaitForSeconds. Each nested generator stores the Alice instance and hands out a fresh enumerator
 * on every GetEnumerator call. That enumerator's MoveNext builds a private Run iterator on first
 * use and passes each wait it yields to the Boo base class. Run copies Alice's actionObject once,
 * picks a branch by exact string match, and drives Alice's animation managers, the _Flags store
 * and scene objects found by name. The look and talk runs zero the stop timer and freeze Alice
 * before branching and unfreeze her at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class Alice : characterInGame
{
    /// <summary>
    /// Enumerable wrapper for the look sequence; it holds only Alice and creates the enumerator
    /// that does the work.
    /// </summary>
    [Serializable]
    internal sealed class LookGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Alice instance handed unchanged to every LookEnumerator this generator creates.
        /// </summary>
        internal Alice self;

        public LookGenerator(Alice self_)
        {
            self = self_;
        }

        /// <summary>
        /// Each call returns a new enumerator, so two enumerations run separately with their own
        /// fields while acting on the same Alice.
        /// </summary>
        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new LookEnumerator(self);
        }

        /// <summary>
        /// Steps through the look sequence; its fields are members so their values survive across
        /// the waits that Run yields.
        /// </summary>
        [Serializable]
        internal sealed class LookEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Scene object found by name in the harp and lectern branches; set to null at the
            /// start of Run.
            /// </summary>
            internal GameObject target;
            /// <summary>
            /// Copy of Alice's actionObject taken once in Run; every branch test uses this copy, so
            /// a later change to actionObject does not switch branches mid-run.
            /// </summary>
            internal string objectName;
            /// <summary>
            /// Duration returned by GetAnimationTime(1, 0); the same number is used for the play
            /// call and for the wait after it.
            /// </summary>
            internal float animationTime;
            /// <summary>
            /// Object named amiga500; it receives the Enciende message after the action animation.
            /// </summary>
            internal GameObject computer;
            /// <summary>
            /// Object named solucion_cables; it receives _Activate with no wait first.
            /// </summary>
            internal GameObject cableSolution;
            internal Alice self;
            /// <summary>
            /// Run iterator, created on the first MoveNext and advanced one wait per call.
            /// </summary>
            private IEnumerator<UnityEngine.WaitForSeconds> steps;

            public LookEnumerator(Alice self_) : base()
            {
                self = self_;
            }

            /// <summary>
            /// Advances one step: while Run has a wait, returns the base Yield result with state 2
            /// and that wait; once Run ends, records the default value with state 1 and returns
            /// false so the coroutine stops.
            /// </summary>
            public override bool MoveNext()
            {
                // Run is created here rather than in the constructor, so none of its code runs
                // until the first MoveNext.
                if (steps == null)
                {
                    steps = Run();
                }
                if (steps.MoveNext())
                {
                    return Yield(2, steps.Current);
                }
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Names that match no branch, and the five mirror names, go straight to the final
            /// UnFreeze, so such a run yields nothing and ends on its first MoveNext.
            /// </summary>
            private IEnumerator<UnityEngine.WaitForSeconds> Run()
            {
                self.SetStopTimer(0f);
                target = null;
                self.Freeze();
                // Read once; all branch tests below compare this copy.
                objectName = self.actionObject;
                // The five mirror names share one empty branch, which keeps them from reaching any
                // later test and leaves only the final UnFreeze.
                if (objectName == "object_espejo0" || objectName == "object_espejo1" || objectName == "object_espejo2" || objectName == "object_espejo3" || objectName == "object_espejo4")
                {
                    // mirrors need no extra action
                }
                else if (objectName == "object_grietaSinTerminar")
                {
                    // Read before playing so one number serves as play length and wait; with a
                    // length of 2.5, the run resumes after 2.5 seconds, relaxes Alice and waits
                    // one more second.
                    animationTime = self.especificAnimationManager.GetAnimationTime(1, 0);
                    self.especificAnimationManager.PlayEspecificAnimation(1, 0, animationTime);
                    yield return new UnityEngine.WaitForSeconds(animationTime);
                    self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
                    yield return new UnityEngine.WaitForSeconds(1f);
                }
                else if (objectName == "object_ordenador")
                {
                    // The effect coroutine is started without waiting, so it plays while the
                    // action animation runs.
                    self.StartCoroutine_Auto(self.PlayFX(2, 0.5f));
                    self.animationManager.CambiarEstado(aliceFSB.accionar);
                    // Waits for the sequence time the animation manager reports for the state just
                    // set, so the computer is messaged only after that animation.
                    yield return new UnityEngine.WaitForSeconds(self.animationManager.GetSecuenceTime());
                    computer = UnityEngine.GameObject.Find("amiga500");
                    // SendMessage calls Enciende on each component of that object that defines it.
                    computer.SendMessage("Enciende");
                }
                else if (objectName == "entradaLaberinto")
                {
                    // After one second, sets Pereza conversation flag 23 to 1 and then starts
                    // SayNO without waiting for it.
                    yield return new UnityEngine.WaitForSeconds(1f);
                    _Flags.SetConversationFlag(TalkerId.Pereza, 23, 1);
                    self.StartCoroutine_Auto(self.SayNO());
                }
                else if (objectName == "psi_arpa")
                {
                    // Alice is frozen again here; she is unfrozen after the song wait below and
                    // again by the final UnFreeze.
                    self.Freeze();
                    self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
                    yield return new UnityEngine.WaitForSeconds(1f);
                    target = UnityEngine.GameObject.Find("psi_arpa");
                    // The harp is told to play its song one second after the relax state; SeeIt
                    // starts at once and Alice unfreezes three seconds later.
                    target.SendMessage("playSong");
                    self.StartCoroutine_Auto(self.SeeIt());
                    yield return new UnityEngine.WaitForSeconds(3f);
                    self.UnFreeze();
                }
                else if (objectName == "object_panal")
                {
                    // Only relaxes Alice and waits one second before the final UnFreeze.
                    self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
                    yield return new UnityEngine.WaitForSeconds(1f);
                }
                else if (objectName == "object_arenaDummy")
                {
                    // Flag values are strings, so this compares with the text false; any other
                    // value leads to SayNO instead of SeeIt.
                    if (_Flags.GetFlagValue("miniGameConchasTerminado") == "false")
                    {
                        self.StartCoroutine_Auto(self.SeeIt());
                    }
                    else
                    {
                        self.StartCoroutine_Auto(self.SayNO());
                    }
                }
                else if (objectName == "object_ruedaDummy")
                {
                    // SeeIt is started but not awaited, so the final UnFreeze runs in the same
                    // step.
                    self.StartCoroutine_Auto(self.SeeIt());
                }
                else if (objectName == "object_charco")
                {
                    // Once florLabDespierta is the text true, a look turns Alice's head and forces
                    // the drop to play for 3 seconds; before that, a look grows the flower, plays
                    // its sound and sets the flag, so the grow path runs only until the flag is
                    // set.
                    if (_Flags.GetFlagValue("florLabDespierta") == "true")
                    {
                        self.animationManager.CambiarEstado(aliceFSB.vueltaCabeza);
                        yield return new UnityEngine.WaitForSeconds(self.animationManager.GetSecuenceTime());
                        // The drop's coroutine is started on Alice, so it runs under Alice's
                        // coroutine host.
                        self.StartCoroutine_Auto(UnityEngine.GameObject.Find("gota_01").GetComponent<gota>().ForcePlay(3f));
                    }
                    else
                    {
                        self.animationManager.CambiarEstado(aliceFSB.relaxE_O);
                        yield return new UnityEngine.WaitForSeconds(1f);
                        UnityEngine.GameObject.Find("flor").GetComponent<animation>().Play("crece");
                        UnityEngine.MonoBehaviour.print("miro charco");
                        // Two seconds pass between starting the crece animation and starting the
                        // flower sound.
                        yield return new UnityEngine.WaitForSeconds(2f);
                        self.StartCoroutine_Auto(UnityEngine.GameObject.Find("ig_flor5").GetComponent<flor>().PlaySound());
                        // The flag is set only after the sound coroutine has been started.
                        _Flags.SetFlagValue("florLabDespierta", "true");
                    }
                }
                else if (objectName == "object_puertaPlayaDummy")
                {
                    self.StartCoroutine_Auto(self.SeeIt());
                }
                else if (objectName == "object_cajaCables")
                {
                    cableSolution = UnityEngine.GameObject.Find("solucion_cables");
                    cableSolution.SendMessage("_Activate");
                }
                else if (objectName == "atril_obj")
                {
                    // Both lectern branches differ only in the object name: the mirarAtril state
                    // is set, and 0.2 seconds later the lectern's ShowText and Alice's SeeIt start
                    // without being awaited.
                    target = UnityEngine.GameObject.Find("atril_obj");
                    self.animationManager.CambiarEstado(aliceFSB.mirarAtril);
                    yield return new UnityEngine.WaitForSeconds(0.2f);
                    self.StartCoroutine_Auto(target.GetComponent<atril>().ShowText());
                    self.StartCoroutine_Auto(self.SeeIt());
                }
                else if (objectName == "atril_obj2")
                {
                    target = UnityEngine.GameObject.Find("atril_obj2");
                    self.animationManager.CambiarEstado(aliceFSB.mirarAtril);
                    yield return new UnityEngine.WaitForSeconds(0.2f);
                    self.StartCoroutine_Auto(target.GetComponent<atril>().ShowText());
                    self.StartCoroutine_Auto(self.SeeIt());
                }
                else if (objectName == "object_colgantes")
                {
                    // Starts ShowImages on the Controller object's SecretController, running under
                    // Alice, with no wait.
                    self.StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<SecretController>().ShowImages());
                }
                // Reached by every branch after its waits, even where started coroutines are still
                // running, so Alice can move while those continue.
                self.UnFreeze();
            }
        }
    }

    /// <summary>
    /// Enumerable wrapper with the same shape as LookGenerator, producing a SeenEnumerator on each
    /// enumeration.
    /// </summary>
    [Serializable]
    internal sealed class SeenGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal Alice self;

        public SeenGenerator(Alice self_)
        {
            self = self_;
        }

        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new SeenEnumerator(self);
        }

        [Serializable]
        internal sealed class SeenEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Copy of actionObject taken once in Run and used for every branch test.
            /// </summary>
            internal string objectName;
            internal Alice self;
            private IEnumerator<UnityEngine.WaitForSeconds> steps;

            public SeenEnumerator(Alice self_) : base()
            {
                self = self_;
            }

            /// <summary>
            /// Same stepping as the look enumerator: Run is created on the first call, each wait is
            /// passed on with state 2, and the end is marked with state 1 and false.
            /// </summary>
            public override bool MoveNext()
            {
                if (steps == null)
                {
                    steps = Run();
                }
                if (steps.MoveNext())
                {
                    return Yield(2, steps.Current);
                }
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Unlike the look and talk runs, this run neither freezes nor unfreezes Alice and
            /// leaves the stop timer alone; it logs the action object to the console, then branches
            /// on it.
            /// </summary>
            private IEnumerator<UnityEngine.WaitForSeconds> Run()
            {
                UnityEngine.MonoBehaviour.print("He mirado " + self.actionObject);
                objectName = self.actionObject;
                if (objectName == "psi_arpa")
                {
                    // The harp branch only waits six seconds and then ends.
                    yield return new UnityEngine.WaitForSeconds(6f);
                }
                else if (objectName == "object_arenaDummy")
                {
                    // Creates a copy of the first miniGame entry; the puertaPlaya branch uses the
                    // second, so that branch needs at least two entries.
                    UnityEngine.Object.Instantiate((UnityEngine.Object)self.miniGame[0]);
                }
                else if (objectName == "object_ruedaDummy")
                {
                    // Calls FreezeMiniGame, sets mirarNorte and waits 0.2 seconds before creating
                    // the mini game.
                    self.FreezeMiniGame();
                    self.animationManager.CambiarEstado(aliceFSB.mirarNorte);
                    yield return new UnityEngine.WaitForSeconds(0.2f);
                    // When wiimoteEnabled is false, ShowAvisoMando is called on the camera
                    // component first; either way entry 0 is then instantiated.
                    if (!_Flags.wiimoteEnabled)
                    {
                        UnityEngine.GameObject.Find("camera").GetComponent<camera>().ShowAvisoMando();
                    }
                    UnityEngine.Object.Instantiate((UnityEngine.Object)self.miniGame[0]);
                }
                else if (objectName == "object_puertaPlayaDummy")
                {
                    UnityEngine.Object.Instantiate((UnityEngine.Object)self.miniGame[1]);
                }
            }
        }
    }

    /// <summary>
    /// Enumerable wrapper with the same shape as LookGenerator, producing a TalkEnumerator on each
    /// enumeration.
    /// </summary>
    [Serializable]
    internal sealed class TalkGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal Alice self;

        public TalkGenerator(Alice self_)
        {
            self = self_;
        }

        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new TalkEnumerator(self);
        }

        [Serializable]
        internal sealed class TalkEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, IEnumerator
        {
            internal string objectName;
            /// <summary>
            /// Length of specific animation (0, 0), read afresh in each psi_viento branch and used
            /// to time the effect and vapor.
            /// </summary>
            internal float windTime;
            internal Alice self;
            private IEnumerator<UnityEngine.WaitForSeconds> steps;

            public TalkEnumerator(Alice self_) : base()
            {
                self = self_;
            }

            /// <summary>
            /// Same stepping as the other enumerators: Run is built lazily, each wait is passed on
            /// with state 2, and the end is marked with state 1.
            /// </summary>
            public override bool MoveNext()
            {
                if (steps == null)
                {
                    steps = Run();
                }
                if (steps.MoveNext())
                {
                    return Yield(2, steps.Current);
                }
                YieldDefault(1);
                return false;
            }

            private IEnumerator<UnityEngine.WaitForSeconds> Run()
            {
                self.SetStopTimer(0f);
                // A Unity object tests false when null or destroyed, so the panel is looked up by
                // the panelCamara tag only when missing and then cached on Alice.
                if (!self.panelConversaciones)
                {
                    self.panelConversaciones = UnityEngine.GameObject.FindGameObjectWithTag("panelCamara").GetComponent<talkPanel>();
                }
                self.Freeze();
                objectName = self.actionObject;
                if (objectName == "psi_pereza")
                {
                    // Pereza has three outcomes: awake without haCogidoCollar true shows tuto_4
                    // for three seconds; awake with it true opens Pereza's conversation, sets
                    // progress flag 17 and calls TalkIt; asleep starts ShowPalito, waits five
                    // seconds, logs and starts SayNO.
                    if (_Flags.GetFlagValue("perezaDespierta") == "true")
                    {
                        if (_Flags.GetFlagValue("haCogidoCollar") != "true")
                        {
                            self.StartCoroutine_Auto(UnityEngine.GameObject.Find("tuto_4").GetComponent<TutoText>().ShowTuto());
                            yield return new UnityEngine.WaitForSeconds(3f);
                        }
                        else
                        {
                            self.animationManager.CambiarEstado(aliceFSB.relaxSE_SO);
                            // Open is started, not awaited, so TalkIt and the final UnFreeze run
                            // in the same step as the panel opening.
                            self.StartCoroutine_Auto(self.panelConversaciones.Open(TalkerId.Pereza));
                            UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(17);
                            self.TalkIt();
                        }
                    }
                    else
                    {
                        self.StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<ArbolController>().ShowPalito());
                        yield return new UnityEngine.WaitForSeconds(5f);
                        UnityEngine.MonoBehaviour.print("Pereza esta dormida. Debes despertarla. Busca algo para despertarla");
                        self.StartCoroutine_Auto(self.SayNO());
                    }
                }
                else if (objectName == "psi_arpa")
                {
                    self.StartCoroutine_Auto(self.panelConversaciones.Open(TalkerId.Arpa));
                    UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(18);
                    self.TalkIt();
                }
                else if (objectName == "psi_fake_envidia")
                {
                    self.StartCoroutine_Auto(self.SayNO());
                }
                else if (objectName == "psi_ninoBarranco")
                {
                    // Progress flag 19 and Pereza conversation flags 3 and 26 are set before the
                    // NinyoBarranco conversation opens and that character is switched to
                    // mirarAlice.
                    UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(19);
                    _Flags.SetConversationFlag(TalkerId.Pereza, 3, 1);
                    _Flags.SetConversationFlag(TalkerId.Pereza, 26, 1);
                    self.StartCoroutine_Auto(self.panelConversaciones.Open(TalkerId.NinyoBarranco));
                    self.StartCoroutine_Auto(UnityEngine.GameObject.Find("psi_ninoBarranco").GetComponent<NinoBarranco>().CambiarEstado(ninoBarrancoFSB.mirarAlice));
                    self.TalkIt();
                }
                else if (objectName == "psi_ninyo_playa")
                {
                    // Here the panel opens before Pereza conversation flags 38 and 6 are set; all
                    // of it happens in one step, with no wait between.
                    UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(20);
                    self.StartCoroutine_Auto(self.panelConversaciones.Open(TalkerId.NinyoPlaya));
                    _Flags.SetConversationFlag(TalkerId.Pereza, 38, 1);
                    _Flags.SetConversationFlag(TalkerId.Pereza, 6, 1);
                    self.StartCoroutine_Auto(UnityEngine.GameObject.Find("psi_ninyo_playa").GetComponent<NinoPlaya>().CambiarEstado(ninoPlayaFSB.mirarAlice));
                    self.TalkIt();
                }
                else if (objectName == "psi_atenea")
                {
                    self.animationManager.CambiarEstado(aliceFSB.relaxNE_NO);
                    UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(21);
                    // Enables the Collider2D on object_tela and records telaActiva as the text
                    // true in the flag store.
                    UnityEngine.GameObject.Find("object_tela").GetComponent<UnityEngine.Collider2D>().enabled = true;
                    _Flags.SetFlagValue("telaActiva", "true");
                    self.StartCoroutine_Auto(self.panelConversaciones.Open(TalkerId.Atenea));
                    self.TalkIt();
                }
                else if (objectName == "psi_mentira")
                {
                    // Only when mascaraColocada is the text true does Mentira's conversation open
                    // with progress flag 16; otherwise SayNO starts.
                    if (_Flags.GetFlagValue("mascaraColocada") == "true")
                    {
                        UnityEngine.GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(16);
                        self.StartCoroutine_Auto(self.panelConversaciones.Open(TalkerId.Mentira));
                        self.TalkIt();
                    }
                    else
                    {
                        self.StartCoroutine_Auto(self.SayNO());
                    }
                }
                else if (objectName == "psi_viento_0")
                {
                    // The three psi_viento branches differ only in the index given to SoplarVapor.
                    // With a length of 5: the animation starts, the run waits 1.5 seconds, starts
                    // the effect and vapor, waits 3.4, relaxes Alice at 4.9 seconds and waits one
                    // second more.
                    windTime = self.especificAnimationManager.GetAnimationTime(0, 0);
                    self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(0, 0, windTime, false));
                    yield return new UnityEngine.WaitForSeconds(windTime - 3.5f);
                    self.StartCoroutine_Auto(self.PlayFX(2, 0.125f));
                    self.StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<controladorTrastero>().SoplarVapor(0));
                    yield return new UnityEngine.WaitForSeconds(3.4f);
                    self.BackToRelax();
                    yield return new UnityEngine.WaitForSeconds(1f);
                }
                else if (objectName == "psi_viento_1")
                {
                    windTime = self.especificAnimationManager.GetAnimationTime(0, 0);
                    self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(0, 0, windTime, false));
                    yield return new UnityEngine.WaitForSeconds(windTime - 3.5f);
                    self.StartCoroutine_Auto(self.PlayFX(2, 0.125f));
                    self.StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<controladorTrastero>().SoplarVapor(1));
                    yield return new UnityEngine.WaitForSeconds(3.4f);
                    self.BackToRelax();
                    yield return new UnityEngine.WaitForSeconds(1f);
                }
                else if (objectName == "psi_viento_2")
                {
                    windTime = self.especificAnimationManager.GetAnimationTime(0, 0);
                    self.StartCoroutine_Auto(self.especificAnimationManager.PlayEspecificAnimation(0, 0, windTime, false));
                    yield return new UnityEngine.WaitForSeconds(windTime - 3.5f);
                    self.StartCoroutine_Auto(self.PlayFX(2, 0.125f));
                    self.StartCoroutine_Auto(UnityEngine.GameObject.Find("Controller").GetComponent<controladorTrastero>().SoplarVapor(2));
                    yield return new UnityEngine.WaitForSeconds(3.4f);
                    self.BackToRelax();
                    yield return new UnityEngine.WaitForSeconds(1f);
                }
                // Reached after every branch, including those that only started coroutines.
                self.UnFreeze();
            }
        }
    }

    [Serializable]
    internal sealed partial class UseGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// Alice instance handed to each UseEnumerator this generator creates.
        /// </summary>
        internal Alice self;

        public UseGenerator(Alice self_)
        {
            self = self_;
        }

        public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            // A new UseEnumerator per call, so each enumeration has its own copy of the fields
            // below.
            return new UseEnumerator(self);
        }

        [Serializable]
        internal sealed partial class UseEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Fields of the use sequence enumerator, kept as members so their values last across
            /// the waits between steps.
            /// </summary>
            internal float time;
            internal string objectName;
            internal UnityEngine.Transform targetTransform;
            internal controladorTelaranya webController;
            internal GameObject targetObject;
            internal pickableObject pickable;
            internal UnityEngine.Vector3 hiddenClockScale;
            internal UnityEngine.Vector3 mirroredClockScale;
            internal UnityEngine.Vector3 positionX;
            internal UnityEngine.Vector3 positionY;
            internal UnityEngine.Vector3 glassesScale;
            internal Alice self;

            public UseEnumerator(Alice self_) : base()
            {
                // Only Alice is set here; the other fields start at their C# defaults: zero, null
                // or zero vectors.
                self = self_;
            }
        }
    }
}
