/*
 * Emulates mouse input with a gamepad by moving an on-screen pointer with the left stick and
 * turning what lies under it into mouse-style messages. Each frame Update first moves the pointer
 * (SetPointer) and reads face and shoulder buttons (SetInput), then does a 2D point hit test at
 * the pointer. It tracks the object currently under the pointer in entidad and sends it enter,
 * over, exit, down and up messages. Pointer messages stay off until the stick or Fire1 is used,
 * and turn off again while Alice is frozen.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GamePadController : MonoBehaviour
{
    /// <summary>
    /// Transform that follows the virtual cursor; its world position is what the hit test uses.
    /// </summary>
    public Transform puntero;
    /// <summary>
    /// Cursor position in screen pixels, clamped to the screen bounds in SetPointer.
    /// </summary>
    private Vector2 tPos;
    /// <summary>
    /// Pixels moved per frame at full stick deflection; with the default of zero the pointer does
    /// not move.
    /// </summary>
    public Vector2 cursSpeed = new Vector2(0, 0);
    /// <summary>
    /// Object currently under the pointer, kept so enter and exit messages fire only on a change.
    /// </summary>
    public Transform entidad;
    private bool clicked;
    private Alice sAlice;
    /// <summary>
    /// Suppresses pointer messages until pad input is seen; starts true so the centred pointer does
    /// not hover anything before the player touches the pad.
    /// </summary>
    private bool _off = true;
    private actionEye eye;
    private actionHand hand;
    private actionMouth mouth;
    private actionsWheel wheel;
    public bool especialStage;

    public virtual void Start()
    {
        // Start centred: on a 1920x1080 screen tPos is (960, 540).
        tPos = new Vector2(Screen.width / 2, Screen.height / 2);
        puntero.position = Camera.main.ScreenToWorldPoint(new Vector3(tPos.x, tPos.y, 10f));
        entidad = null;
        // Special stages skip these lookups, so sAlice and the action references stay null there;
        // SetInput returns before it uses them.
        if (!especialStage)
        {
            GameObject alice = GameObject.FindWithTag("Alice");
            if (alice)
            {
                sAlice = alice.GetComponent<Alice>();
            }
            eye = GameObject.Find("Eye").GetComponent<actionEye>();
            hand = GameObject.Find("Hand").GetComponent<actionHand>();
            mouth = GameObject.Find("Mouth").GetComponent<actionMouth>();
            wheel = GameObject.Find("ActionsWheel").GetComponent<actionsWheel>();
        }
    }
    public virtual void Update()
    {
        // Movement and button handling run before the _off and pad-enabled checks, so buttons
        // still work while pointer messages are suppressed.
        SetPointer();
        SetInput();
        if (((Input.GetButtonDown("Fire1") || (Input.GetAxis("StickLH") != 0)) || (Input.GetAxis("StickLV") != 0)))
        {
            _off = false;
        }
        // Freezing drops the hovered object without sending it MyOnMouseExit.
        if ((sAlice && sAlice.freeze))
        {
            _off = true;
            if (entidad)
            {
                entidad = null;
            }
        }
        if (!_Flags.PadEnabled())
        {
            return;
        }
        if (_off)
        {
            return;
        }
        // A zero direction makes this a point test: it hits whatever 2D collider contains the
        // pointer position.
        RaycastHit2D hit = Physics2D.Raycast(puntero.position, Vector2.zero);
        if (hit.transform)
        {
            // Same object as last frame gets a hover message every frame; a new one first makes
            // the old object exit, then the new one enter.
            if ((hit.transform == entidad))
            {
                entidad.gameObject.SendMessage("MyOnMouseOver", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                if (entidad)
                {
                    entidad.gameObject.SendMessage("MyOnMouseExit", SendMessageOptions.DontRequireReceiver);
                }
                entidad = hit.transform;
                entidad.gameObject.SendMessage("MyOnMouseEnter", SendMessageOptions.DontRequireReceiver);
            }
            // Up is checked before Down, so a release and a new press in the same frame reach the
            // object in that order.
            if (Input.GetButtonUp("Fire1"))
            {
                entidad.gameObject.SendMessage("MyOnMouseUp", SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetButtonDown("Fire1"))
            {
                entidad.gameObject.SendMessage("MyOnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            if (entidad)
            {
                entidad.gameObject.SendMessage("MyOnMouseExit", SendMessageOptions.DontRequireReceiver);
            }
            entidad = null;
        }
    }
    /// <summary>
    /// Returns the cursor in screen coordinates with the depth of 10 that Start uses.
    /// </summary>
    public virtual Vector3 Get2DPos()
    {
        return new Vector3(tPos.x, tPos.y, 10f);
    }
    public virtual void SetInput()
    {
        // Space toggles the pad mode, but only while the pad is enabled.
        if (Input.GetKeyDown(KeyCode.Space) && _Flags.PadEnabled())
        {
            _Flags.ChangePadMode();
        }
        if ((sAlice && sAlice.freeze))
        {
            return;
        }
        if (especialStage)
        {
            return;
        }
        if (!_Flags.PadEnabled())
        {
            return;
        }
        // Action buttons count only while the wheel is in its "wait" state, and each one also
        // needs the wheel to allow that action.
        if (_Flags.PadEnabled() && (wheel.state == "wait"))
        {
            if (Input.GetButtonDown("PadBtnL") && wheel.CanMouth())
            {
                StartCoroutine(mouth.MyOnMouseUp());
            }
            if (Input.GetButtonDown("PadBtnU") && wheel.CanEye())
            {
                StartCoroutine(eye.MyOnMouseUp());
            }
            if (Input.GetButtonDown("PadBtnR") && wheel.CanHand())
            {
                StartCoroutine(hand.MyOnMouseUp());
            }
            if (Input.GetButtonDown("PadBtnSelect"))
            {
                wheel.Close();
            }
        }
        // L1 and R1 cycle the items of the object tagged "cursorPointer"; R1 and pause do nothing
        // in the "dormitorio" level.
        if (Input.GetButtonDown("PadBtnL1"))
        {
            if ((sAlice && sAlice.freeze) && (Application.loadedLevelName == "dormitorio"))
            {
                return;
            }
            GameObject cursor = GameObject.FindGameObjectWithTag("cursorPointer");
            cursor.GetComponent<cursorPointer>().PrevItem();
        }
        if (Input.GetButtonDown("PadBtnR1"))
        {
            if (Application.loadedLevelName == "dormitorio")
            {
                return;
            }
            GameObject cursor = GameObject.FindGameObjectWithTag("cursorPointer");
            cursor.GetComponent<cursorPointer>().NextItem();
        }
        if (Input.GetButtonDown("PadPause"))
        {
            if (Application.loadedLevelName == "dormitorio")
            {
                return;
            }
            // panel_pause.Open toggles, so pressing pause while the panel is shown closes it.
            GameObject.Find("panel_pause").SendMessage("Open");
        }
    }
    public virtual void SetPointer()
    {
        if (!_Flags.PadEnabled())
        {
            // With the pad off, the pointer is moved far along z rather than disabled.
            float hiddenZ = -5000f;
            Vector3 pos = puntero.position;
            pos.z = hiddenZ;
            puntero.position = pos;
        }
        else
        {
            // Example: cursSpeed (8, 8) and full right stick add 8 pixels to x each frame, until
            // the clamp stops x at Screen.width.
            tPos += new Vector2((Input.GetAxis("StickLH") * cursSpeed.x), (Input.GetAxis("StickLV") * cursSpeed.y));
            tPos.x = Mathf.Clamp(tPos.x, 0, Screen.width);
            tPos.y = Mathf.Clamp(tPos.y, 0, Screen.height);
            // Depth 100 here, unlike the 10 used in Start, sets how far in front of the camera the
            // pointer is placed.
            puntero.position = Camera.main.ScreenToWorldPoint(new Vector3(tPos.x, tPos.y, 100f));
        }
    }
    public virtual void LinkPointer()
    {
        GameObject cursor = GameObject.FindGameObjectWithTag("cursorPointer");
        // Parenting the cursor to the pointer makes it follow the stick; ReleasePointer parents it
        // back to this object.
        cursor.transform.parent = puntero;
    }
    public virtual void ReleasePointer()
    {
        GameObject cursor = GameObject.FindGameObjectWithTag("cursorPointer");
        cursor.transform.parent = transform;
    }
    public virtual void Main()
    {
    }
}
