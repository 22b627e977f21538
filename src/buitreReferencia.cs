/// <summary>
/// Hides its own renderer at start, so the object stays invisible.
/// </summary>
[System.Serializable]
public class buitreReferencia : UnityEngine.MonoBehaviour
{
    public virtual void  Start() {
        gameObject.GetComponent<UnityEngine.Renderer>().enabled = false;
    }

    public virtual void  Main() {
    }
}
