/*
 * Runs a two-part room puzzle whose progress is stored in string flags. missionStatus moves from
 * MS_INICIO to MS_PUERTA_ABIERTA as the hatch, crank and doors are used, and vaporStatus moves
 * from VS_OFF to VS_FIN as the handles, pipe and fan come into play. Start calls
 * ReadMissionStatus, which rebuilds animations, renderers and colliders from the saved flags;
 * public actions each advance one state and persist it through SaveMissionStatus. Update polls the
 * fan flag to move vaporStatus from VS_MANIJA_ON to VS_ON, then to VS_ON_TERMINADO once
 * CheckManivelas finds every manivela in place. A self-rescheduling RepetirVapor Invoke plays
 * signal steam over the crank indexed by actManivela until it is cancelled.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System;
[System.Serializable]
public class controladorSalaMaquinas : MonoBehaviour
{
    /// <summary>
    /// Indices used here: 0 and 1 for the hatch opening and closing, 2 for the fan loop, 3 for the
    /// steam loop, 4 or 5 picked at random for puffs, and 6 for completion cues, so the array needs
    /// at least seven clips.
    /// </summary>
    public AudioClip[] fx;
    /// <summary>
    /// The MS_ values are compared with &gt;= elsewhere, so their numeric order is the order of
    /// progress.
    /// </summary>
    private int MS_INICIO = 0;
    private int MS_TRAMPILLA = 1;
    private int MS_MANIVELA = 2;
    private int MS_PUERTA_CERRADA = 3;
    private int MS_PUERTA_ABIERTA = 4;
    /// <summary>
    /// Overwritten from the miniGameSalaMaquinas flag in Start, so an inspector value only lasts
    /// until then.
    /// </summary>
    public int missionStatus = 0;
    public GameObject manivela;
    public GameObject puertaCamino;
    public animation animTrampilla;
    public animation animEngranajes;
    public animation animManivela;
    public Collider2D collTrampilla;
    public animation puertaI;
    public animation puertaD;
    /// <summary>
    /// The VS_ values are also order-sensitive: ArrancarVaporAlcantarilla needs at least
    /// VS_MANIJA_ON, and the door steam needs at least VS_ON_TERMINADO.
    /// </summary>
    private int VS_OFF = 0;
    private int VS_CILINDRO = 1;
    private int VS_MANIJA_OFF = 2;
    private int VS_MANIJA_ON = 3;
    private int VS_ON = 4;
    private int VS_ON_TERMINADO = 5;
    private int VS_FIN = 6;
    public int vaporStatus = 0;
    public bool ventiladorActivo = false;
    /// <summary>
    /// Indexed in parallel with vaporesSenyal through actManivela, so both arrays must line up
    /// entry for entry.
    /// </summary>
    public manivela[] manivelas;
    public animation[] vaporInicial;
    public animation[] vaporesSenyal;
    public animation ventilador;
    public animation cinta;
    public animation humoAlCantarillaArriba;
    public animation humoAlCantarillaATubo;
    /// <summary>
    /// -1 means the fx[3] loop has not been started; once it holds a handle, later calls do not
    /// start a second loop.
    /// </summary>
    private int fxLoopVapor = -1;
    /// <summary>
    /// Index of the crank waiting to be placed; CheckManivelas updates it, and -1 makes
    /// RepetirVapor stop its chain.
    /// </summary>
    public int actManivela;
    /// <summary>
    /// Mirrors the tuberiaMovida flag and decides whether sewer steam goes up or into the tube.
    /// </summary>
    public bool tuboVentilador = false;
    public animation tuberia;
    public animation cilindro;
    public Transform cilindroTrans;
    public GameObject agujeroTuvo;
    public GameObject tuboSinManivela;
    public GameObject manivelaCompleta;
    public animation aniManijaAlcantarilla;
    public animation vaporPuerta;
    public DTween vaporFondo;
    public virtual void Start()
    {
        this.ReadMissionStatus();
    }
    private void SaveMissionStatus()
    {
        // Both states are stored as decimal strings and parsed back with parseInt in
        // ReadMissionStatus.
        _Flags.SetFlagValue("miniGameSalaMaquinas", this.missionStatus.ToString());
        _Flags.SetFlagValue("miniGameVapor", this.vaporStatus.ToString());
    }
    private void ReadMissionStatus()
    {
        this.missionStatus = (UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameSalaMaquinas")));
        this.vaporStatus = (UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameVapor")));
        // This runs before tuboVentilador is loaded near the end of this method, so
        // ArrancarVaporAlcantarilla here sees the field's current value. The "medio" pose is
        // replaced later by the vaporStatus selector.
        if (_Flags.GetFlagValue("manijaAzulActiva") == "true")
        {
            if (this.vaporStatus == this.VS_MANIJA_ON)
                this.ManijasActivas();
            else
                this.aniManijaAlcantarilla.Play("medio");
        }
        #region Action Selector1
        // Restores hatch, crank and door visuals for the saved mission state; a value outside
        // MS_INICIO..MS_PUERTA_ABIERTA leaves them as they are.
        int estadoMision = this.missionStatus;
        if (estadoMision == MS_INICIO)
        {
            this.puertaCamino.SetActive(false);
            this.animTrampilla.Play("cerrado");
            // The pickup object only appears once AbrirTrampilla has run.
            this.manivela.SetActive(false);
            this.puertaI.Play("cerrado");
            this.puertaD.Play("cerrado");
            // The mounted crank stays hidden until ColocarManivela shows it.
            this.animManivela.renderer.enabled = false;
        }
        else
        {
            if (estadoMision == MS_TRAMPILLA)
            {
                this.animTrampilla.Play("abierto");
                this.puertaCamino.SetActive(false);
                this.puertaI.Play("cerrado");
                this.puertaD.Play("cerrado");
                this.animManivela.renderer.enabled = false;
                this.collTrampilla.enabled = false;
            }
            else
            {
                if (estadoMision == MS_MANIVELA)
                {
                    this.animTrampilla.Play("cerrado");
                    this.puertaCamino.SetActive(false);
                    this.puertaI.Play("cerrado");
                    this.puertaD.Play("cerrado");
                    this.animManivela.renderer.enabled = false;
                    this.collTrampilla.enabled = false;
                }
                else
                {
                    if (estadoMision == MS_PUERTA_CERRADA)
                    {
                        this.puertaI.Play("cerrado");
                        this.puertaD.Play("cerrado");
                        this.animTrampilla.Play("cerrado");
                        this.animManivela.renderer.enabled = true;
                        this.collTrampilla.enabled = false;
                        // With the cranks solved, door steam is restored instantly: _fuerte true
                        // gives -410, and deGolpe cuts the time from 8 to 0.1. Nothing visible
                        // happens at VS_ON itself, because ActivarVaporPuerta requires
                        // VS_ON_TERMINADO.
                        if (this.vaporStatus >= this.VS_ON)
                        {
                            this.StartCoroutine_Auto(this.ActivarVaporPuerta(false, true, true));

                            foreach (manivela m in this.manivelas)
                            {
                                // The cranks must not be clickable again once the steam stage is
                                // past the start.
                                m.gameObject.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                    }
                    else
                    {
                        if (estadoMision == MS_PUERTA_ABIERTA)
                        {
                            this.puertaI.Play("abierto");
                            this.puertaD.Play("abierto");
                            this.animTrampilla.Play("cerrado");
                            this.animManivela.renderer.enabled = true;
                            this.collTrampilla.enabled = false;
                            if (this.vaporStatus >= this.VS_ON)
                            {
                                // miniGameVaporTerminado chooses the target: "true" gives -410,
                                // anything else gives -320, both reached in 0.1 seconds.
                                this.StartCoroutine_Auto(this.ActivarVaporPuerta(false, (_Flags.GetFlagValue("miniGameVaporTerminado") == "true"), true));

                                foreach (manivela m in this.manivelas)
                                {
                                    m.gameObject.GetComponent<Collider2D>().enabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion


        #region Action Selector2
        // States VS_OFF through VS_MANIJA_OFF hide both smoke renderers. VS_MANIJA_ON and any
        // higher value show the upper smoke and try to enable the cranks.
        int estadoVapor = this.vaporStatus;
        if (estadoVapor == VS_OFF)
        {
            this.humoAlCantarillaArriba.gameObject.renderer.enabled = false;
            this.humoAlCantarillaATubo.gameObject.renderer.enabled = false;
            this.aniManijaAlcantarilla.Play("flojo");
        }
        else
        {
            if (estadoVapor == VS_CILINDRO)
            {
                this.humoAlCantarillaArriba.gameObject.renderer.enabled = false;
                this.humoAlCantarillaATubo.gameObject.renderer.enabled = false;
                this.aniManijaAlcantarilla.Play("flojo");
            }
            else
            {
                if (estadoVapor == VS_MANIJA_OFF)
                {
                    this.humoAlCantarillaArriba.gameObject.renderer.enabled = false;
                    this.humoAlCantarillaATubo.gameObject.renderer.enabled = false;
                    {
                        // One handle already turned leaves the sewer handle half-way; with none it
                        // stays loose.
                        if ((_Flags.GetFlagValue("manijaAzulActiva") == "true") || (_Flags.GetFlagValue("manijaRojaActiva") == "true"))
                            this.aniManijaAlcantarilla.Play("medio");
                        else
                            this.aniManijaAlcantarilla.Play("flojo");
                    }
                }
                else
                {
                    this.humoAlCantarillaArriba.gameObject.renderer.enabled = true;
                    this.humoAlCantarillaATubo.gameObject.renderer.enabled = false;
                    this.aniManijaAlcantarilla.Play("fuerte");
                    // EstadoManivelas may still disable the cranks or do nothing, depending on the
                    // fan flag and miniGameEnvidia, so a finished puzzle keeps the colliders that
                    // Selector1 disabled.
                    this.EstadoManivelas(true);
                }
            }
        }

        #endregion


        // Fan and pipe state are restored only after both selectors, which is why the earlier
        // steam calls could not see them.
        this.ventiladorActivo = (_Flags.GetFlagValue("ventiladorActivo") == "true");
		if (_Flags.GetFlagValue("tuberiaMovida") == "true")
		{
			print("TUBERIA YA MOVIDA");
			
			this.tuboVentilador = true;
            this.tuberia.Play("dcha");
            this.cilindro.Play("palanca_quieta");
            // Forces full scale on the cylinder, as UsarTuboVentilador does when the pipe is first
            // moved.
            this.cilindroTrans.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            this.tuboVentilador = false;
            this.tuberia.Play("izq");
        }
        // ActivarVentilador rewrites the flag and restarts the fan visuals, loop sound and sewer
        // steam.
        if (_Flags.GetFlagValue("ventiladorActivo") == "true")
            this.ActivarVentilador();
        print("ENTRY NAME : " + _Flags.GetFlagValue("entry"));
        // Entering from "cables" restarts sewer steam; below VS_MANIJA_ON the call returns at
        // once. Both this and the fan may start it, and only the fx[3] loop is guarded against
        // doubling.
        if (_Flags.GetFlagValue("entry") == "cables")
            this.ArrancarVaporAlcantarilla();
    }
    public virtual void AbrirTrampilla()
    {
        // Acts only at MS_INICIO, so repeated clicks on the hatch are ignored.
        if (this.missionStatus == this.MS_INICIO)
        {
            fxPlayer.Play(this.fx[0]);
            this.collTrampilla.enabled = false;
            this.animTrampilla.Play("abrir");
            this.missionStatus = this.MS_TRAMPILLA;
            this.SaveMissionStatus();
            this.manivela.SetActive(true);
        }
    }
    public virtual void CogerManivela()
    {
        if (this.missionStatus == this.MS_TRAMPILLA)
        {
            this.missionStatus = this.MS_MANIVELA;
            this.SaveMissionStatus();
            // Invoke by name delays the closing animation and sound by one second after the
            // pickup.
            this.Invoke("cerrarTrampilla", 1.0f);
        }
    }
    private void cerrarTrampilla()
    {
        this.animTrampilla.Play("cerrar");
        fxPlayer.Play(this.fx[1]);
    }
    /// <summary>
    /// No state check: from any missionStatus this mounts the crank and moves to MS_PUERTA_CERRADA.
    /// </summary>
    public virtual void ColocarManivela()
    {
        this.animManivela.renderer.enabled = true;
        this.animManivela.Play("pause");
        this.missionStatus = this.MS_PUERTA_CERRADA;
        this.SaveMissionStatus();
    }
    public virtual bool PuedoAbrirPuerta()
    {

        // True for both the closed and open door states, since MS_PUERTA_ABIERTA is the highest
        // value.
        return (this.missionStatus >= this.MS_PUERTA_CERRADA);
    }
    /// <summary>
    /// Toggles the doors while Alice is frozen. She is unfrozen after 1.5 seconds, or 4.5 when
    /// closing at VS_ON_TERMINADO. Below MS_PUERTA_CERRADA it only freezes her for 1.5 seconds.
    /// </summary>
    public virtual IEnumerator AbrirPuerta()
    {
        GameObject.Find("Alice").GetComponent<Alice>().Freeze();
        if (this.missionStatus == this.MS_PUERTA_CERRADA)
        {
            this.animEngranajes.Play("abre");
            this.animManivela.Play("manivela_girando");
            this.puertaI.Play("abrir");
            this.puertaD.Play("abrir");
            this.missionStatus = this.MS_PUERTA_ABIERTA;
            this.puertaCamino.SetActive(true);
            // Opening after the cranks are solved moves VS_ON_TERMINADO to VS_FIN and sends strong
            // door steam to -410 over 8 seconds.
            if (this.vaporStatus >= this.VS_ON_TERMINADO)
            {
                this.vaporStatus = this.VS_FIN;
                this.StartCoroutine_Auto(this.ActivarVaporPuerta(false, true, false));
                _Flags.SetFlagValue("miniGameVaporTerminado", "true");
                _Flags.SetFlagValue("miniGameEnvidia", "1");
            }
            this.SaveMissionStatus();
        }
        else if (this.missionStatus == this.MS_PUERTA_ABIERTA)
        {
            this.animEngranajes.Play("cierra");
            this.animManivela.Play("manivela_girando");
            this.puertaI.Play("cerrar");
            this.puertaD.Play("cerrar");
            this.missionStatus = this.MS_PUERTA_CERRADA;
            this.puertaCamino.SetActive(false);
            this.StartCoroutine_Auto(this.DesactivarVaporPuerta());
            // Closing at VS_ON_TERMINADO pushes the background steam down over 1 second after a
            // 3-second wait. Closing at VS_FIN drops back to VS_ON_TERMINADO, so the next opening
            // repeats the completion step and its flags.
            if (this.vaporStatus == this.VS_ON_TERMINADO)
            {
                yield return new WaitForSeconds(3);
                this.vaporFondo.PositionY(this.vaporFondo.transform.position.y, -410f, 1f, CurveType.sin);
                this.PlayFX(6);
            }
            else if (this.vaporStatus == this.VS_FIN)
                this.vaporStatus = this.VS_ON_TERMINADO;
            // In the VS_ON_TERMINADO case, the closed door state is persisted only after the
            // 3-second wait.
            this.SaveMissionStatus();
        }
        yield return new WaitForSeconds(1.5f);
        GameObject.Find("Alice").GetComponent<Alice>().UnFreeze();
    }
    public virtual void Update()
    {
        // The flag is re-read every frame, so a change takes effect on the next Update.
        this.ventiladorActivo = (_Flags.GetFlagValue("ventiladorActivo") == "true");
        // Handles on and fan on, but the pipe not moved: steam shows only above the sewer.
        if (((this.vaporStatus == this.VS_MANIJA_ON) && (!this.tuboVentilador)) && this.ventiladorActivo)
        {
            this.humoAlCantarillaArriba.gameObject.renderer.enabled = true;
            this.humoAlCantarillaATubo.gameObject.renderer.enabled = false;
        }
        else
        {
            // The blue-handle flag is also required. Switching to VS_ON makes this branch fire
            // only once, then starts the puffs and the tube steam.
            if ((((this.vaporStatus == this.VS_MANIJA_ON) && this.tuboVentilador) && this.ventiladorActivo) && (_Flags.GetFlagValue("manijaAzulActiva") == "true"))
            {
                this.vaporStatus = this.VS_ON;
                this.SaveMissionStatus();
                this.StartCoroutine_Auto(this.StartVaporInicial());
                this.StartCoroutine_Auto(this.ActivarVaporTubo());
            }
            else
            {
                // CheckManivelas runs every frame in VS_ON and also moves the selection to the
                // next misplaced crank.
                if ((this.vaporStatus == this.VS_ON) && this.CheckManivelas())
                {
                    this.vaporStatus = this.VS_ON_TERMINADO;
                    this.StartCoroutine_Auto(this.FinManivelas());
                }
            }
        }
    }
    /// <summary>
    /// Enables or disables the crank colliders. It is forced to false when the fan flag is "false"
    /// and does nothing once miniGameEnvidia is above 0: 5 when the cranks are done, then the
    /// storeroom's steps from 1 once the doors let the steam through.
    /// </summary>
    public virtual void EstadoManivelas(bool st)
    {
        if (_Flags.GetFlagValue("ventiladorActivo") == "false")
            st = false;

        if (UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameEnvidia")) > 0)
            return;

        if (st)
            this.Invoke("RepetirVapor", 2.0f);

        foreach (manivela m in this.manivelas)
        {
            m.gameObject.GetComponent<Collider2D>().enabled = st;
        }
    }
    private IEnumerator FinManivelas()
    {
        // The wait comes before CancelInvoke, so signal puffs can still play during the first 2
        // seconds.
        GameObject.Find("StatsManager").GetComponent<statsManager>().SetProgressFlag(35);
        GameObject.Find("Alice").GetComponent<Alice>().Freeze();
        _Flags.GetAchievement(_Flags.ACH_VAPOR);
        yield return new WaitForSeconds(2);
        this.CancelInvoke("RepetirVapor");
        this.actManivela = -1;
        // Setting 5 also makes RepetirVapor, EstadoManivelas and StartVaporInicial return early
        // from now on.
        _Flags.SetFlagValue("miniGameEnvidia", "5");
        this.PlayFX(6);
        foreach (manivela m in this.manivelas)
        {
            m.gameObject.GetComponent<Collider2D>().enabled = false;
        }
        // With the doors open, steam follows after 4 seconds, reaching -320 over 2 seconds;
        // otherwise the background moves to -410 over 1 second.
        if (this.missionStatus == this.MS_PUERTA_ABIERTA)
            this.StartCoroutine_Auto(this.ActivarVaporPuerta(true, false, false));
        else
            this.vaporFondo.PositionY(this.vaporFondo.transform.position.y, -410f, 1f, CurveType.sin);
        _Flags.SetConversationFlag(TalkerId.Pereza, 31, 3);
        // Persists the VS_ON_TERMINADO set in Update, which did not save it.
        this.SaveMissionStatus();
        yield return new WaitForSeconds(2);
        GameObject.Find("Alice").GetComponent<Alice>().UnFreeze();
    }
    private IEnumerator StartVaporInicial()
    {
        // Skipped once the crank puzzle is finished, so the puffs and colliders are not
        // re-enabled.
        if (UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameEnvidia")) >= 5)
            yield break;
        int v = 0;
        // Puffs play 1.5 seconds apart; with three entries the last plays at 4.5 seconds and the
        // cranks become clickable at 6.
        while (v < this.vaporInicial.Length)
        {
            yield return new WaitForSeconds(1.5f);
            this.vaporInicial[v].Play("vapor");
            // The integer Random.Range excludes its upper bound, so this picks fx[4] or fx[5].
            fxPlayer.Play(this.fx[UnityEngine.Random.Range(4, 6)], this.vaporInicial[v].dummy.transform);
            v++;
        }
        _Flags.SetConversationFlag(TalkerId.Pereza, 31, 1);
        yield return new WaitForSeconds(1.5f);
        this.manivelas[0].SetSelected();
        // Starts the signal chain at once, using whatever actManivela holds, before Update has run
        // CheckManivelas.
        this.RepetirVapor();
        foreach (manivela m in this.manivelas)
        {
            m.gameObject.GetComponent<Collider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Re-invokes itself every 2 seconds. The early returns end the chain because they schedule
    /// nothing, and each extra Invoke elsewhere starts another chain until CancelInvoke clears them
    /// all.
    /// </summary>
    private void RepetirVapor()
    {
        if (_Flags.GetFlagValue("ventiladorActivo") == "false")
            return;

        if (UnityBuiltins.parseInt(_Flags.GetFlagValue("miniGameEnvidia")) > 0)
            return;

        if (this.actManivela < 0)
            this.CancelInvoke("RepetirVapor");
        else
        {
            // Unity object truthiness skips null or destroyed entries, but the index must still be
            // within the array.
            if (this.vaporesSenyal[this.actManivela])
            {
                this.vaporesSenyal[this.actManivela].Play("vapor");
                fxPlayer.Play(this.fx[UnityEngine.Random.Range(4, 6)], this.vaporesSenyal[this.actManivela].dummy.transform);
            }
            this.Invoke("RepetirVapor", 2.0f);
        }
    }
    public virtual void CancelarVapor()
    {
        print(" CANCELO VAPOR  ");

        this.CancelInvoke("RepetirVapor");
    }
    public virtual void ResetVapor()
    {
        this.Invoke("RepetirVapor", 2.0f);
    }
    public virtual void ActivarVentilador()
    {
        this.ventilador.aniBase = "on";
        this.cinta.aniBase = "encendido";
        // The flag is written before ArrancarVaporAlcantarilla, so that call sees the fan as
        // active and can choose the tube steam.
        this.ventilador.Play("on");
        _Flags.SetFlagValue("ventiladorActivo", "true");
        this.cinta.Play("encendido");
        this.ArrancarVaporAlcantarilla();
        // Unlike fx[3], this loop is not tracked in a field, so each call starts it again.
        fxPlayer.PlayLoop(this.fx[2]);
    }
    /// <summary>
    /// Returns false at the first misplaced crank in array order and selects it. For example, if 0
    /// and 1 are placed but 2 is not, actManivela becomes 2. An empty array returns true.
    /// </summary>
    public virtual bool CheckManivelas()
    {
        for (int i = 0; i < this.manivelas.Length; i++)
        {
            if (!this.manivelas[i].InMyPlace())
            {
                if (this.actManivela != i)
                {
                    this.manivelas[i].selected = true;
                    this.actManivela = i;
                }
                return false;
            }
        }
        return true;
    }
    public virtual IEnumerator UsarTuboVentilador()
    {
        // Guards against a second use; the flag is set first so ReadMissionStatus restores the
        // pipe turned right.
        if (this.tuboVentilador)
            yield break;
        _Flags.SetFlagValue("tuberiaMovida", "true");
        this.tuboVentilador = true;
        this.tuberia.Play("girar_dch");
        this.cilindroTrans.localScale = new Vector3(1f, 1f, 1f);
        this.cilindro.Play("caer_palanca");
        print("Tuberia recolocada");
        yield return new WaitForSeconds(1.5f);
        this.cilindro.Play("palanca_quieta");
        // Restarted after the animation so the steam goes into the tube when the fan flag is on.
        this.ArrancarVaporAlcantarilla();
    }
    public virtual void ColocarCilindroManivela()
    {
        // No precondition is checked; the new state is saved at once.
        this.vaporStatus = this.VS_CILINDRO;
        this.SaveMissionStatus();
    }
    public virtual void ColocarManivelaCompleta()
    {
        this.vaporStatus = this.VS_MANIJA_OFF;
        this.SaveMissionStatus();
    }
    /// <summary>
    /// Whichever handle is used second sets VS_MANIJA_ON from any state. For example, red then blue
    /// gives "medio" first and then "fuerte" with steam.
    /// </summary>
    public virtual void UsarManivelaRoja()
    {
        if (_Flags.GetFlagValue("manijaRojaActiva") == "true")
            return;
        _Flags.SetFlagValue("manijaRojaActiva", "true");
        if (_Flags.GetFlagValue("manijaAzulActiva") == "true")
        {
            this.vaporStatus = this.VS_MANIJA_ON;
            this.ManijasActivas();
        }
        else
            this.aniManijaAlcantarilla.Play("medio");
        this.SaveMissionStatus();
    }
    public virtual void UsarManivelaAzul()
    {
        if (_Flags.GetFlagValue("manijaAzulActiva") == "true")
            return;
        _Flags.SetFlagValue("manijaAzulActiva", "true");
        if (_Flags.GetFlagValue("manijaRojaActiva") == "true")
        {
            this.vaporStatus = this.VS_MANIJA_ON;
            this.ManijasActivas();
        }
        else
            this.aniManijaAlcantarilla.Play("medio");
        this.SaveMissionStatus();
    }
    private void ManijasActivas()
    {
        this.aniManijaAlcantarilla.Play("fuerte");
        this.ArrancarVaporAlcantarilla();
    }
    public virtual void ArrancarVaporAlcantarilla()
    {
        // Handles not yet both on: no steam.
        if (this.vaporStatus < this.VS_MANIJA_ON)
            return;

        //comprobamos si tenemos tubo y ventilador hacemos vapor fuerte, o vapor normal
        if ((this.tuboVentilador) && (_Flags.GetFlagValue("ventiladorActivo") == "true"))
            this.StartCoroutine_Auto(this.ActivarVaporTubo());
        else
            this.StartCoroutine_Auto(this.ActivarVaporArriba());
        // Starts the steam loop only once for this component's lifetime.
        if (this.fxLoopVapor == -1)
            this.fxLoopVapor = fxPlayer.PlayLoop(this.fx[3]);
    }
    public virtual IEnumerator ActivarVaporArriba()
    {
        this.humoAlCantarillaArriba.gameObject.renderer.enabled = true;
        this.humoAlCantarillaATubo.gameObject.renderer.enabled = false;
        this.humoAlCantarillaArriba.Play("comienza");
        yield return new UnityEngine.WaitForSeconds(1.2f);
        this.humoAlCantarillaArriba.Play("saliendo");
        yield return new UnityEngine.WaitForSeconds(1);
    }
    public virtual void PararVaporArriba()
    {
        this.humoAlCantarillaArriba.Play("para");
    }
    /// <summary>
    /// Moves the visible smoke back above the sewer only if it was in the tube, then stops the
    /// signal puffs and disables the cranks.
    /// </summary>
    public virtual void PararVaporTubo()
    {
        if (this.humoAlCantarillaATubo.gameObject.renderer.enabled)
            this.humoAlCantarillaArriba.gameObject.renderer.enabled = true;
        this.humoAlCantarillaATubo.gameObject.renderer.enabled = false;
        this.CancelInvoke("RepetirVapor");
        this.EstadoManivelas(false);
    }
    public virtual IEnumerator ActivarVaporTubo()
    {
        this.humoAlCantarillaArriba.gameObject.renderer.enabled = false;
        this.humoAlCantarillaATubo.gameObject.renderer.enabled = true;
        this.humoAlCantarillaATubo.Play("comienza");
        yield return new UnityEngine.WaitForSeconds(0.8f);
        this.humoAlCantarillaATubo.Play("saliendo");
    }
    /// <summary>
    /// Does nothing before VS_ON_TERMINADO. Defaults to -320 over 2 seconds; _fuerte gives -410
    /// over 8; deGolpe overrides the time to 0.1; _delayed waits 4 seconds first.
    /// </summary>
    public virtual IEnumerator ActivarVaporPuerta(bool _delayed, bool _fuerte, bool deGolpe)
    {
        if (this.vaporStatus >= this.VS_ON_TERMINADO)
        {
            if (_delayed)
                yield return new UnityEngine.WaitForSeconds(4);
            float dest = -320f;
            float t = 2;
            if (_fuerte)
            {
                dest = -410f;
                t = 8;
            }
            if (deGolpe)
                t = 0.1f;
            this.vaporFondo.PositionY(this.vaporFondo.transform.position.y, dest, t, CurveType.sin);

            this.vaporPuerta.Play("comienza");
            yield return new UnityEngine.WaitForSeconds(1);
            this.vaporPuerta.Play("saliendo");
        }
    }
    /// <summary>
    /// Like ActivarVaporPuerta, it only acts from VS_ON_TERMINADO on, so earlier door closes leave
    /// vaporPuerta untouched.
    /// </summary>
    public virtual IEnumerator DesactivarVaporPuerta()
    {
        if (this.vaporStatus >= this.VS_ON_TERMINADO)
        {
            this.vaporPuerta.Play("para");
            yield return new UnityEngine.WaitForSeconds(1);
            this.vaporPuerta.Play("stop");
        }
    }
    public virtual void PlayFX(int n)
    {

        fxPlayer.Play(this.fx[n]);
    }
    /// <summary>
    /// This overload is a coroutine and plays nothing unless it is started with StartCoroutine.
    /// </summary>
    public virtual IEnumerator PlayFX(int n, float t)
    {
        yield return new UnityEngine.WaitForSeconds(t);
        fxPlayer.Play(this.fx[n]);
    }
}
