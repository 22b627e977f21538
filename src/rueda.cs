/*
 * Runs one wheel of a linked puzzle, holding a position from 0 to 7 in 45-degree steps. A drag
 * past moveDist turns the wheel one step and, through RotaSMS, turns the two linked wheels by that
 * step times mulA and mulB. Update animates each turn over 45 frames while spawning shavings and
 * shaking the camera. Reset spins the wheel straight back to initPosition. colganteRueda reads
 * position to detect the solved state.
 */
using UnityEngine;

using System;

using System.Collections;


[Serializable]
public class rueda : MonoBehaviour {
    public int initPosition;
    public GameObject otraA;
    public GameObject otraB;
    public float mulA = -1;
    public float mulB = 1;

    public string libelulaFlag = string.Empty;
    public string libelulaFlagValue = string.Empty;

    public float radio;

    public GameObject viruta;

    private rueda otraAs;
    private rueda otraBs;

    private float moveDist = 10;

    public int position;
    private int angVel;
    private int angStep;
    private int ang;
    public bool rotating;
    private bool catched;

    private Vector3 mouseIni;

    private float yCamPos;

    private bool blocked;

    private bool _active = true;


    public virtual void Start() {
        otraAs = otraA.GetComponent<rueda>();
        otraBs = otraB.GetComponent<rueda>();

        // ang is in degrees, so each position is 45 degrees.
        ang = initPosition * 45;
        position = initPosition;

        yCamPos = Camera.main.transform.position.y;

        // The wheel is inactive unless the pendant is placed and libelulaFlag holds
        // libelulaFlagValue. An inactive wheel ignores clicks but still turns when a linked wheel
        // drives it.
        if (_Flags.GetFlagValue("colganteColocadoRueda") == "false") _active = false;
        else if (_Flags.GetFlagValue(libelulaFlag) != libelulaFlagValue) _active = false;
    }

    public virtual void Reset() {
        angStep = 45;
        // angVel here is the whole difference, so 45 frames of angVel degrees land exactly on the
        // start angle: init 2 and position 5 give -3 per frame, -135 degrees in all, and position
        // 2.
        angVel = initPosition - position;
        rotating = true;
        position += angVel;

        fxPlayer.Play(audio.clip);
    }

    public virtual void Update() {
        Vector3 currentMousePosition = new Vector3();
        if (_Flags.PadEnabled()) currentMousePosition = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
        else currentMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));

        // The angle is applied before this frame's advance, so the transform trails ang by one
        // frame.
        Vector3 euler = transform.eulerAngles;
        euler.z = ang;
        transform.eulerAngles = euler;

        if (rotating) {
            // 45 frames of ±1 degree make one 45-degree step; rotating clears on the frame after
            // the last increment.
            if (angStep > 0) {
                angStep--;
                ang += angVel;

            } else
                rotating = false;
            Virutas();
        } 
        else if (catched == true && !blocked) {
            var dif = currentMousePosition - mouseIni;
            // Horizontal drag wins when both axes pass the threshold.
            if (Mathf.Abs(dif.x) > moveDist) RotaH(dif, currentMousePosition);
			else if (Mathf.Abs(dif.y) > moveDist) RotaV(dif, currentMousePosition);
        }

    }

    public virtual void Virutas() {
        if (UnityEngine.Random.Range(0, 100) < 20) {
            Vector3 camPos = Camera.main.transform.position;
            // On 20% of frames the camera y jitters from -2 to 1 around its start, and a shaving
            // spawns on a circle of radius radio, 10 units nearer the camera.
            camPos.y = yCamPos + UnityEngine.Random.Range(-2, 2);
            Camera.main.transform.position = camPos;
            var angle = UnityEngine.Random.Range(0, 360);
            var offsetX = Math.Cos(angle * (System.Math.PI / 180)) * radio;
            var offsetY = Math.Sin(angle * (System.Math.PI / 180)) * radio;
            Instantiate(viruta, new Vector3(transform.position.x + (float)offsetX, transform.position.y + (float)offsetY, transform.position.z - 10), Quaternion.identity);
        }
    }

    public virtual void RotaH(Vector3 drag, Vector3 pointer) {
        print("Giro H : " + name);
        // A horizontal drag turns the wheel according to the side of the centre it is on:
        // rightward above the centre gives -1 and below gives +1, like pushing the rim.
        if (pointer.y > transform.position.y) if (drag.x > 0) angVel = -1; else angVel = 1;
        else if (drag.x > 0) angVel = 1;
        else angVel = -1;
        fxPlayer.Play(audio.clip);
        StartCoroutine(RotaSMS(angVel));
        StartCoroutine(otraAs.RotaSMS(angVel * mulA));
        StartCoroutine(otraBs.RotaSMS(angVel * mulB));
        // Clearing catched makes one drag yield exactly one step.
        catched = false;
    }

    public virtual void RotaV(Vector3 drag, Vector3 pointer) {
        print("Giro V : " + name);
		// An upward drag left of the centre gives -1, and right of it +1.
		if (pointer.x < transform.position.x) if (drag.y > 0) angVel = -1; else angVel = 1;   
        else if (drag.y > 0) angVel = 1; 
        else angVel = -1;    
        fxPlayer.Play(audio.clip);
        StartCoroutine(RotaSMS(angVel));
        StartCoroutine(otraAs.RotaSMS(angVel * mulA));
        StartCoroutine(otraBs.RotaSMS(angVel * mulB));
        catched = false;
    }

    public IEnumerator RotaSMS(float step) {
        // blocked holds off new drags on this wheel for one second.
        blocked = true;
        position = (int)(position + step);
        // Wraps position into 0..7; step is at most ±1 per call here.
        if (position < 0) position = 8 + position;
        if (position > 7) position -= 8;
        angVel = (int)step;
        angStep = 45;
        rotating = true;
        yield return new WaitForSeconds(1);
        blocked = false;
    }

    public virtual void MyOnMouseDown() {
	    if (!_active) return;
        // A grab is refused while this wheel or either linked wheel is animating.
        if (rotating || otraAs.rotating || otraBs.rotating) return;

        Vector3 currentMousePosition = new Vector3();
        if (_Flags.PadEnabled()) currentMousePosition = Camera.main.ScreenToWorldPoint(Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos());
        else currentMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));

        mouseIni = currentMousePosition;
        catched = true;
    }

    public virtual void MyOnMouseUp() {
	    if (!_active) return;
        if (rotating) return;
        catched = false;
    }
}
