/*
 * Drives one vulture piece on a board: its sounds, its animations and its tweened moves.
 * InitBuitre stores the grid cell, places the piece, plays the idle animation and starts the
 * endless Graznido loop. MyOnMouseUp asks the Controller object's controladorBuitres.Move whether
 * the piece may move, then plays a jump or a refusal. While that runs, blockAnim keeps the squawk
 * loop from overriding it. AbrirCamino disables the collider and slides pieces in rows 1 and 2
 * diagonally aside, either at once or after a delay based on the column.
 */
using System.Collections;

[System.Serializable]
public class buitre : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip[] fx;
    private int tipoBuitre;
    public UnityEngine.Vector2 posicion;
    public animation anim;
    public UnityEngine.Transform effect;
    private bool blockAnim;

    public virtual void  PlayFX(int n) {
        // n indexes fx directly, so it must be below fx.Length.
        fxPlayer.Play(this.fx[n], transform);
    }

    public virtual void  Start() {
        UnityEngine.Vector3 effectPos = this.effect.position;
        // Only the z of the effect changes; x and y stay where they were.
        effectPos.z = -2000;
        this.effect.position = effectPos;
    }

    public virtual void  InitBuitre(int _tipo, int _posx, int _posy, UnityEngine.Vector3 _posTablero) {
        this.tipoBuitre = _tipo;
        this.posicion = new UnityEngine.Vector2(_posx, _posy);
        // The piece sits 30 units below the board position it is given.
        transform.position = _posTablero - new UnityEngine.Vector3(0, 30, 0);
        this.anim = gameObject.GetComponentInChildren<animation>();
        this.anim.Play("buitre_standBy");
        StartCoroutine(this.Graznido());
        this.blockAnim = false;
    }

    public virtual void  MyOnMouseEnter() {
        this.effect.gameObject.SendMessage("ShowEffect");
        // The integer Random.Range excludes its upper bound, so this picks clip 5 to 8.
        this.PlayFX(UnityEngine.Random.Range(5, 9));
    }

    public virtual IEnumerator  MyOnMouseUp() {
        this.blockAnim = true;
        bool canMove = UnityEngine.GameObject.Find("Controller").GetComponent<controladorBuitres>().Move(gameObject);
        if (canMove) {
            // Picks clip 0 to 3 for a successful move, while clip 4 is the refusal sound.
            this.PlayFX(UnityEngine.Random.Range(0, 4));
            this.anim.Play("buitre_salto");
        }
        else {
            this.PlayFX(4);
            this.anim.Play("buitre_negacion");
        }
        // After 0.5 seconds the idle animation returns and blockAnim clears.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.anim.Play("buitre_standBy");
        this.blockAnim = false;
    }

    public virtual IEnumerator  Graznido() {
        while (true) {
            // The float Random.Range waits between 5 and 20 seconds before each squawk.
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(5f, 20f));
            // Both checks skip playing while a click animation holds blockAnim.
            if (!this.blockAnim)
                this.anim.Play("buitre_graznido");
            yield return new UnityEngine.WaitForSeconds(1f);
            if (!this.blockAnim)
                this.anim.Play("buitre_standBy");
        }
    }

    public virtual IEnumerator  AbrirCamino(bool forzado) {
        // The collider is disabled before any movement starts.
        GetComponent<UnityEngine.Collider2D>().enabled = false;
        if (forzado) {
            if (this.posicion.y == 2)
                GetComponent<DTween>().Position(transform.position, transform.position + new UnityEngine.Vector3(-30, 30, 0), 0.1f, CurveType.smooth);
            if (this.posicion.y == 1)
                GetComponent<DTween>().Position(transform.position, transform.position + new UnityEngine.Vector3(30, -30, 0), 0.1f, CurveType.smooth);
        }
        else {
            if (this.posicion.y == 2 || this.posicion.y == 1) {
                // The delay is the column times 1.5 seconds, for example 3 seconds at column 2, so
                // pieces leave one after another.
                yield return new UnityEngine.WaitForSeconds((this.posicion.x * 1.5f));
                this.anim.Play("buitre_graznido");
                yield return new UnityEngine.WaitForSeconds(1f);
                // Checks that anim still exists after the waits.
                if (this.anim)
                    this.anim.Play("buitre_salto");
            }
            // Row 2 moves up and left by 30, row 1 moves down and right by 30, and other rows do
            // not move.
            if (this.posicion.y == 2)
                GetComponent<DTween>().Position(transform.position, transform.position + new UnityEngine.Vector3(-30, 30, 0), 0.5f, CurveType.smooth);
            if (this.posicion.y == 1)
                GetComponent<DTween>().Position(transform.position, transform.position + new UnityEngine.Vector3(30, -30, 0), 0.5f, CurveType.smooth);
        }
    }

    public virtual void  Main() {
    }
}
