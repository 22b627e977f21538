
/// <summary>
/// Button handlers for a paged notebook driven by a libretaController. A click runs the
/// MyOnMouseDown coroutine, which does nothing while this button or the controller is blocked.
/// Otherwise it acts by the behaviour value: turning pages, quitting, jumping to a page or showing
/// a drawing. It then locks this button for a second. Page-jump buttons keep a selected flag and
/// fade between onColor and offColor, and one preselected button sets the starting page in Start.
/// </summary>
public enum LibretaBtnBeh{next,previous,quit,goToPage,goToDrawing};
[System.Serializable]
public class libretaButton : UnityEngine.MonoBehaviour
{
    public libretaController controller;
    public LibretaBtnBeh behaviour;
    public int pageGoTo;
    public UnityEngine.Color onColor;
    public UnityEngine.Color offColor;
    public bool selected;
    public int gtBtnId;
    private bool blocked;

    public libretaButton()
    {
    }

    public virtual void Start()
    {
        if (this.selected)
        {
            // The startup jump passes false where a click passes true.
            this.controller.GoToPage(this.pageGoTo, this, false);
            this.SetColourOn();
        }
    }

    public virtual System.Collections.IEnumerator MyOnMouseDown()
    {
        if (this.blocked || this.controller.blocked) yield break;
        // Set before any action so that a second press during the waits below is ignored.
        this.blocked = true;
        LibretaBtnBeh action = this.behaviour;
        if (action == LibretaBtnBeh.next)
        {
            this.controller.NextPage();
            StartCoroutine_Auto(this.DoScale());
        }
        else if (action == LibretaBtnBeh.previous)
        {
            this.controller.PrevPage();
            StartCoroutine_Auto(this.DoScale());
        }
        else if (action == LibretaBtnBeh.quit)
        {
            StartCoroutine_Auto(this.DoScale());
            // This waits 0.4 s, inside DoScale's 0.45 s shrink, before the controller's hide
            // coroutine starts.
            yield return new UnityEngine.WaitForSeconds(0.4f);
            StartCoroutine_Auto(this.controller.HideMe(true));
        }
        else if (action == LibretaBtnBeh.goToPage)
        {
            // Clicking a page button that is already selected changes nothing, but it still locks
            // the button for a second.
            if (!this.selected)
            {
                this.controller.GoToPage(this.pageGoTo, this, true);
                this.SetColourOn();
            }
        }
        else if (action == LibretaBtnBeh.goToDrawing) StartCoroutine_Auto(this.controller.ShowDrawing());
        // The lock lasts 1 s after the action, or 1.4 s for quit because of the earlier wait.
        yield return new UnityEngine.WaitForSeconds(1f);
        this.blocked = false;
    }

    public virtual System.Collections.IEnumerator DoScale()
    {
        // Shrinks to 90% and divides by the same factor afterward; for example, a scale of 1
        // becomes 0.9 and then 1 again.
        transform.localScale = transform.localScale * 0.9f;
        yield return new UnityEngine.WaitForSeconds(0.45f);
        transform.localScale = transform.localScale / 0.9f;
    }

    public virtual void SetColourOn()
    {
        this.selected = true;
        // This fades from the sprite's current colour to onColor over 0.45 s.
        this.GetComponent<DTween>().ColorTween(this.GetComponent<UnityEngine.SpriteRenderer>().color, this.onColor, 0.45f, CurveType.smooth);
    }

    public virtual void SetColourOff()
    {
        this.selected = false;
        this.GetComponent<DTween>().ColorTween(this.GetComponent<UnityEngine.SpriteRenderer>().color, this.offColor, 0.45f, CurveType.smooth);
    }
}
