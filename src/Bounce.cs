/*
 * Pulses this object's scale between minScale and maxScale for as long as it is active, using the
 * DTween on the same object. BounceUp and BounceDown each run a half-cycle of bounceTime / 2 and
 * schedule the other by name with Invoke, and Start must fetch the tweener before either runs.
 */
using UnityEngine;

[System.Serializable]
public class Bounce : MonoBehaviour {
	public bool bounceActive;
	private DTween tweener;
	public Vector3 maxScale;
	public Vector3 minScale;
    public float bounceTime;

	
	public Bounce()
	{
		maxScale = new Vector3(2.0f, 2.0f, 2.0f);
		minScale = new Vector3(1.0f, 1.0f, 1.0f);
		bounceTime = 2.0f;
	}
	
	public virtual void Start () {
		tweener = GetComponent<DTween>();
		if(bounceActive)
            ActivateBounce();
	}

	public virtual void ActivateBounce()
	{
		bounceActive = true;
		transform.localScale = minScale;
        // Clearing both pending calls first keeps a repeated activation from running two loops at
        // once.
        CancelInvoke("BounceUp");
        CancelInvoke("BounceDown");
        BounceUp();
	}

	public virtual void DeactivateBounce()
	{
		bounceActive = false;
        transform.localScale = minScale;
        CancelInvoke("BounceUp");
        CancelInvoke("BounceDown");
	}

	public virtual void BounceUp()
	{
		transform.localScale = maxScale;
		tweener.Scale(minScale, maxScale, bounceTime / 2, CurveType.sin);
        Invoke("BounceDown", bounceTime / 2);
	}

	public virtual void BounceDown()
	{
		transform.localScale = minScale;
		tweener.Scale(maxScale, minScale, bounceTime / 2, CurveType.sin);
        Invoke("BounceUp", bounceTime / 2);
	}

	public virtual void Main()
	{
	}
}
