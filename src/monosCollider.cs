/// <summary>
/// Keeps a box collider disabled from the start. StopMiniGame resets the monkeys controller,
/// disables the collider again and runs the atril's Show coroutine.
/// </summary>
[System.Serializable]
public class monosCollider : UnityEngine.MonoBehaviour
{
    private controladorMonos controlador;
    public atril _atril;

    public virtual void  Start() {
        controlador = UnityEngine.GameObject.Find("Controller").GetComponent<controladorMonos>();
        gameObject.GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
    }

    public virtual void  StopMiniGame() {
        print("SALIR DEL JUEGO DE LOS MONOS");
        // While Alice is frozen, nothing is reset or shown.
        if (UnityEngine.GameObject.Find("Alice").GetComponent<Alice>().freeze)
            return;
        StartCoroutine(controlador.ResetGame());
        gameObject.GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
        StartCoroutine(_atril.Show());
    }

    public virtual void  Main() {
    }
}
