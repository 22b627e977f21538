/*
 * Keeps one object alive across scene loads and crossfades between two AudioSources, each stepping
 * through its own playlist. newMix fills the idle slot and makes it the active one. Update then
 * fades the active source toward volumeMax and the other toward zero, stopping it once it is
 * nearly silent. Start must have run before newMix, because the sources are created there.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class musicPlayer : MonoBehaviour
{
    private bool onIntro = true;


    private Array mix0 = new Array();
    private Array mix1 = new Array();
    /// <summary>
    /// Index of the clip playing in each slot; it is set to -1 on a new mix so the first increment
    /// starts at index 0.
    /// </summary>
    private int[] tema = new int[2];
    /// <summary>
    /// Active slot: 0 or 1.
    /// </summary>
    private int _audio;
    private AudioSource[] _audioTV = new AudioSource[2];
    private AudioSource[] _audioPAD = new AudioSource[2];

    public float volumeMax = 0.125f;


    public void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }

    public void Start()
    {
        this.transform.position = new Vector3(0, 0, 1);
        this._audioTV[0] = this.gameObject.AddComponent<AudioSource>();
        this._audioTV[0].volume = 0;
        this._audioTV[0].playOnAwake = false;
        this._audioTV[1] = this.gameObject.AddComponent<AudioSource>();
        this._audioTV[1].volume = 0;
        this._audioTV[1].playOnAwake = false;
    }


    public void Update()
    {
        if (this._audio == 0)
        {
            // Lerping by deltaTime each frame moves the volume a fraction of the remaining gap,
            // giving an exponential fade in rather than a fixed-length one.
            this._audioTV[0].volume = Mathf.Lerp(this._audioTV[0].volume, this.volumeMax, Time.deltaTime);
            if ((mix0.length > 0) && !this._audioTV[0].isPlaying)
            {
                tema[0]++;
                if (tema[0] >= mix0.length)
                    tema[0] = 0;
                // A null entry is skipped; the source stays idle, so on the next frame the index
                // moves on to the next entry.
                if (mix0[tema[0]] != null) 
                {
					this._audioTV[0].clip = (AudioClip) mix0[tema[0]];
                    this._audioTV[0].Play();
                }
            }
            this._audioTV[1].volume = Mathf.Lerp(this._audioTV[1].volume, 0, Time.deltaTime);
            if (this._audioTV[1].volume < 0.01f)
                this._audioTV[1].Stop();
        }
        else
        {
            this._audioTV[1].volume = Mathf.Lerp(this._audioTV[1].volume, this.volumeMax, Time.deltaTime);
            if ((mix1.length > 0) && !this._audioTV[1].isPlaying)
            {
                tema[1]++;
                if (tema[1] >= mix1.length)
                    tema[1] = 0;
                if (mix1[tema[1]] != null)
                {
					this._audioTV[1].clip = (AudioClip) mix1[tema[1]];
                    this._audioTV[1].Play();
                }
            }
            this._audioTV[0].volume = Mathf.Lerp(this._audioTV[0].volume, 0, Time.deltaTime);
            if (this._audioTV[0].volume < 0.01f)
                this._audioTV[0].Stop();
        }
    }


    public void newMix(Array _mix)
    {
        this._newMix(_mix);
    }

    /// <summary>
    /// Copies the new playlist into the slot that is not playing, switches _audio to it and stops
    /// that source, so Update starts it from the first clip while the old slot fades out.
    /// </summary>
    public void _newMix(Array _mix)
    {
        int i;
        if (this._audio == 0)
        {
            while (this.mix1.length != 0)
                this.mix1.pop();
            for (i = 0; i < _mix.length; i++)
                this.mix1.push(_mix[i]);
            this._audio = 1;
            this.tema[1] = -1;
            this._audioTV[1].Stop();
        }
        else
        {
            while (this.mix0.length != 0)
                this.mix0.pop();
            for (i = 0; i < _mix.length; i++)
                this.mix0.push(_mix[i]);
            this._audio = 0;
            this.tema[0] = -1;
            this._audioTV[0].Stop();
        }
    }
}
