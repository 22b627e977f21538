/*
 * A Unity component for one clickable floor tile. Inicializar loads the tile's sprite and sound by
 * id, parents it under the "Casillas" object and sets its depth. MyOnMouseUp asks the controlador
 * whether the tile may be selected and toggled, then raises it with the GoUp coroutine or lowers
 * it with GoDown; meactive records whether it is up, and Restore lowers a raised tile again. Dance
 * mode blocks clicks and recolours the sprite on a self-rescheduling timer until ResetColor
 * cancels it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class baldosa : MonoBehaviour
{
    public AudioClip[] fx;
    public AudioClip sound;
    private int id;
    private bool meactive;
    private controladorMonos controlador;
    public bool inactive;
    /// <summary>
    /// pulsadoYStart and pulsadoYEnd are the lowered and raised heights set in Inicializar;
    /// pulsadoTiempo is both the tween length and the coroutine wait.
    /// </summary>
    private float pulsadoYEnd, pulsadoYStart, pulsadoTiempo = 0.2f; 
	public Color inactiveColour = Color.grey;
	private bool danceMode = false;
	public Color[] randomColors;
	private Vector2 changeColorMargin = new Vector2 (0.1f,0.5f);

    virtual public void Inicializar(int _id, float posx, float posy, string audioName, controladorMonos _controlador)
    {
        id = _id;
        // Ids below 10 get a leading zero, so id 7 loads "Casillas/Casilla_07".
        if (id < 10)
            GetComponent<SpriteRenderer>().sprite = Resources.Load("Casillas/Casilla_0" + id, typeof(Sprite)) as Sprite;
        else
            GetComponent<SpriteRenderer>().sprite = Resources.Load("Casillas/Casilla_" + id, typeof(Sprite)) as Sprite;

        gameObject.name = "Casilla_" + id;
        transform.position = new Vector3(posx + 173.6f, transform.position.y, transform.position.z);
        transform.position = new Vector3(transform.position.x, -posy, transform.position.z);
        // The raised height is 10 units above the resting one.
        pulsadoYStart = -posy;
        pulsadoYEnd = -posy + 10;        
        // Depth starts at 600 before SetZOffset adds to it; ids 60, 55 and 50 then have that
        // offset replaced by the fixed values below.
        transform.position = new Vector3(transform.position.x, transform.position.y, 600);
        SetZOffset();
        if (id == 60)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 600);
        }
        else if (id == 55)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 590);
        }
        else if (id == 50)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 580);
        }
        else if (id == 45)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 570);
        }
        else if (id == 40)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 560);
        }
        transform.parent = GameObject.Find("Casillas").transform;
        sound = Resources.Load("SonidosBaldosas/" + audioName, typeof(AudioClip)) as AudioClip;
        controlador = _controlador;
        // Tiles with ids above 21 start inactive and ignore clicks until Enable is called.
        if (_id > 21)
            Disable();

        GetComponent<SpriteRenderer>().color = inactiveColour;
        GetComponent<Pulse>().pulseActive = false;
    }

    virtual public void SetZOffset()
    {
        if (id >= 46)
        {

            if (id % 5 != 0)
            {
                // For id 47: 47 % 5 = 2 and 47 / 5 = 9, so z = 600 + (5 - 2 + 9) = 612.
                float z = transform.position.z + (5 - (id % 5) + (id / 5));
                transform.position = new Vector3(transform.position.x, transform.position.y, z);
            }
            else
            {
                // Integer division, so id 55 adds 9.
                float z = transform.position.z + (id / 6);
                transform.position = new Vector3(transform.position.x, transform.position.y, z);
            }
        }
    }

    virtual public void Disable()
    {
        inactive = true;
    }

    virtual public void Enable()
    {
        inactive = false;
    }

    virtual public void HideCollider()
    {
        GetComponent<PolygonCollider2D>().enabled = false;
    }

    virtual public void ShowCollider()
    {
        GetComponent<PolygonCollider2D>().enabled = true;
    }

    virtual public void Restore(bool playMusic)
    {
        // Only a raised tile is lowered, re-enabled and optionally given its sound.
        if (meactive)
        {
            GoDown(false);
            Enable();
            GetComponent<SpriteRenderer>().color = inactiveColour;
            if (playMusic)
                fxPlayer.Play(sound);
        }
    }


    virtual public IEnumerator GoUp()
    {
        // Tile 0 rises silently.
        if (id > 0)
            fxPlayer.Play(sound);
        meactive = true;

        GetComponent<DTween>().PositionY(transform.position.y, pulsadoYEnd, pulsadoTiempo, CurveType.sin);
        GetComponent<SpriteRenderer>().color = Color.white;

        // Pulsing starts only after the rise tween has had time to finish.
        yield return new WaitForSeconds(pulsadoTiempo);


        GetComponent<Pulse>().Initialize();
        // These ids never pulse, though Pulse is still initialized.
        if (id != 0 && id != 18 && id != 36 && id != 60 && id != 76)
            GetComponent<Pulse>().pulseActive = true;

    }

    virtual public void GoDown(bool playSound)
    {
        if (playSound)
            fxPlayer.Play(fx[1], transform);
        meactive = false;

        GetComponent<DTween>().PositionY(transform.position.y, pulsadoYStart, pulsadoTiempo, CurveType.sin);
        GetComponent<SpriteRenderer>().color = inactiveColour;


        GetComponent<Pulse>().pulseActive = false;


    }

    virtual public void MyOnMouseUp()
    {
        if (inactive)
            return;
        if (!controlador.Seleccionable(id))
            return;
        // The controlador decides whether the toggle happens; meactive picks the direction.
        if (controlador.BaldosaPulsada(id, meactive))
            if (meactive)
                GoDown(true);
            else
                StartCoroutine(GoUp());
    }


	virtual public void SetDanceMode()
	{
		Disable ();
        danceMode = true;
        ChangeColor ();
	}

    virtual public void ChangeColor ()
    {
  
        // randomColors must be non-empty; the integer Random.Range excludes its upper bound.
        GetComponent<SpriteRenderer>().color = randomColors [Random.Range (0, randomColors.Length)];
        // Reschedules itself after 0.1 to 0.5 seconds, looping until ResetColor cancels it.
        Invoke("ChangeColor", Random.Range(changeColorMargin.x, changeColorMargin.y));
    }

    virtual public void ResetColor()
    {
        GetComponent<SpriteRenderer>().color = inactiveColour;
        CancelInvoke("ChangeColor");
    }
}
