/// <summary>
/// Plays sprite-sheet animations by rewriting the four vertices and UVs of this object's quad mesh
/// each frame. Start parses sheetData into per-frame texture rectangles and pixel offsets, then
/// Play picks an entry from sheetExposure and Update calls SetFrame while playing is set. SetFrame
/// draws the current frame and advances f, the fractional frame counter, stopping or rewinding at
/// the end. Stop, Pause and StopAndHide change the playing and cancelLoop flags that SetFrame
/// reads, and the x scale of the transform doubles as a visibility switch that IsPlaying reports.
/// </summary>
[System.Serializable]
public class animation : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject dummy;
    public string sheetData;
    public string aniBase;

    public string[] sheetExposure;
    private string[] frames;
    private UnityEngine.Mesh mesh;
    private UnityEngine.Vector3[] ver;
    private UnityEngine.Vector2[] uvs;
    private UnityEngine.Bounds bounds;
    private UnityEngine.Vector2 texSize;
    private float[] px;
    private float[] py;
    private float[] pw;
    private float[] ph;
    private float[] ox;
    private float[] oy;
    public float f;
    private string[] aniData;
    private float aniLength;
    private float aniDuration;
    private bool aniLoop;
    private string aniName;
    private bool playing;
    private bool cancelLoop;
    public bool autoRun;
    private float initZ;
    public bool playAnim;
    public string debugAnim;

    public animation()
    {
        this.aniBase = string.Empty;
        // Play clears this flag before any frame is drawn.
        this.cancelLoop = true;
        this.autoRun = true;
        this.debugAnim = string.Empty;
    }

    public virtual void Start()
    {
        // Takes the dummy's x and y but keeps this object's own z.
        UnityEngine.Vector3 position = transform.localPosition;
        position.x = dummy.transform.localPosition.x;
        transform.localPosition = position;
        position = transform.localPosition;
        position.y = dummy.transform.localPosition.y;
        transform.localPosition = position;
        this.initZ = transform.localPosition.z;
        dummy.GetComponent<UnityEngine.Renderer>().enabled = false;
        this.texSize.x = GetComponent<UnityEngine.Renderer>().material.mainTexture.width;
        this.texSize.y = GetComponent<UnityEngine.Renderer>().material.mainTexture.height;
        this.mesh = GetComponent<UnityEngine.MeshFilter>().mesh;
        this.ver = this.mesh.vertices;
        this.uvs = this.mesh.uv;
        this.bounds = this.mesh.bounds;
        // Each frame is six comma-separated numbers: x, y, width and height in texture pixels,
        // then x and y offsets in pixels.
        this.frames = this.sheetData.Split(new char[] { '/' });
        this.px = new float[this.frames.Length];
        this.py = new float[this.frames.Length];
        this.pw = new float[this.frames.Length];
        this.ph = new float[this.frames.Length];
        this.ox = new float[this.frames.Length];
        this.oy = new float[this.frames.Length];
        for (int i = 0; i < this.frames.Length; i++)
        {
            string[] fields = this.frames[i].Split(new char[] { ',' });
            // Pixel values become 0–1 UV fractions; for example, x=128 on a 512-wide texture gives
            // 0.25.
            this.px[i] = UnityScript.Lang.UnityBuiltins.parseFloat(fields[0]) / this.texSize.x;
            // Flipped because UV y grows upward. For example, y=64 on a 256-high texture gives
            // 0.75, the top edge of the rectangle in UV space.
            this.py[i] = 1f - UnityScript.Lang.UnityBuiltins.parseFloat(fields[1]) / this.texSize.y;
            this.pw[i] = UnityScript.Lang.UnityBuiltins.parseFloat(fields[2]) / this.texSize.x;
            this.ph[i] = UnityScript.Lang.UnityBuiltins.parseFloat(fields[3]) / this.texSize.y;
            // Offsets stay in pixels because they place the vertices, not the UVs.
            this.ox[i] = UnityScript.Lang.UnityBuiltins.parseFloat(fields[4]);
            this.oy[i] = UnityScript.Lang.UnityBuiltins.parseFloat(fields[5]);
        }
        if (this.aniBase != string.Empty) this.Play(this.aniBase); else if (this.autoRun) this.Play(0);
    }

    public virtual void Update()
    {
        this.PlayDebugAnim();
        if (!this.playing) return;
        this.SetFrame();
    }

    public virtual void SetFrame()
    {
        int frame = (int)f;
        // aniData holds name, loop flag and duration before the frame numbers, so frame sits at
        // index frame+3; once f passes the last frame nothing is drawn.
        if (this.aniData.Length <= frame + 3 || this.ver == null) return;
        // Frame numbers in the exposure list count from 1, while the parsed arrays count from 0.
        int sheetFrame = (int)(UnityScript.Lang.UnityBuiltins.parseFloat(this.aniData[frame + 3]) - 1);
        // Vertex 3 is top-left, 1 is top-right, 2 is bottom-right and 0 is bottom-left. Y is
        // negated so offsets and height extend downward from the origin.
        this.ver[3].x = this.ox[sheetFrame];
        this.ver[3].y = -this.oy[sheetFrame];
        // Multiplying back by the texture size turns the UV width into the frame's pixel width, so
        // the quad matches the frame's pixel size.
        this.ver[1].x = this.ox[sheetFrame] + this.pw[sheetFrame] * this.texSize.x;
        this.ver[1].y = -this.oy[sheetFrame];
        this.ver[2].x = this.ox[sheetFrame] + this.pw[sheetFrame] * this.texSize.x;
        this.ver[2].y = -(this.oy[sheetFrame] + this.ph[sheetFrame] * this.texSize.y);
        this.ver[0].x = this.ox[sheetFrame];
        this.ver[0].y = -(this.oy[sheetFrame] + this.ph[sheetFrame] * this.texSize.y);
        this.mesh.vertices = this.ver;
        this.mesh.RecalculateBounds();
        // UV corners mirror the vertex corners. Top is py, and bottom is py minus ph, because py
        // was already flipped.
        this.uvs[3].x = this.px[sheetFrame];
        this.uvs[3].y = this.py[sheetFrame];
        this.uvs[1].x = this.px[sheetFrame] + this.pw[sheetFrame];
        this.uvs[1].y = this.py[sheetFrame];
        this.uvs[2].x = this.px[sheetFrame] + this.pw[sheetFrame];
        this.uvs[2].y = this.py[sheetFrame] - this.ph[sheetFrame];
        this.uvs[0].x = this.px[sheetFrame];
        this.uvs[0].y = this.py[sheetFrame] - this.ph[sheetFrame];
        this.mesh.uv = this.uvs;
        // Advances at aniLength/aniDuration frames per second; for example, 10 frames over 500 ms
        // gives 20 frames per second.
        f += UnityEngine.Time.deltaTime * (this.aniLength / this.aniDuration);
        if (!(f <= this.aniLength)) if (this.aniLoop)
        {
            // A Stop(false) on a looping animation takes effect here, at the end of the current
            // cycle.
            if (this.cancelLoop) this.playing = false;
            f = 0;
            this.cancelLoop = false;
        }
        else
        {
            this.playing = false;
            this.cancelLoop = false;
        }
    }

    public virtual void Play(string nombre)
    {
        // Setting the x scale back to 1 undoes the hiding done by StopAndHide.
        UnityEngine.Vector3 scale = transform.localScale;
        scale.x = 1;
        transform.localScale = scale;
        for (int i = 0; i < this.sheetExposure.Length; i++)
        {
            // Each entry reads name, loop flag ("true" or anything else), duration in
            // milliseconds, then 1-based frame numbers.
            this.aniData = this.sheetExposure[i].Split(new char[] { ',' });
            if (this.aniData[0] == nombre)
            {
                this.aniLength = this.aniData.Length - 3;
                this.aniName = this.aniData[0];
                if (this.aniData[1] == "true") this.aniLoop = true; else this.aniLoop = false;
                this.aniDuration = UnityScript.Lang.UnityBuiltins.parseFloat(this.aniData[2]) / 1000f;
                this.playing = true;
                this.cancelLoop = false;
                f = 0;
                this.SetFrame();
                return;
            }
        }
        // If no name matched, aniData is left holding the last entry that was split, but playing
        // is off.
        this.playing = false;
        f = 0;
        UnityEngine.MonoBehaviour.print("ERROR ANIMACION : No existe esa la animacion " + nombre);
    }

    public virtual void Play(int n)
    {
        UnityEngine.Vector3 scale = transform.localScale;
        scale.x = 1;
        transform.localScale = scale;
        // Selects the entry by its position instead of by name.
        this.aniData = this.sheetExposure[n].Split(new char[] { ',' });
        if (this.aniData.Length < n) return;
        this.aniLength = this.aniData.Length - 3;
        this.aniName = this.aniData[0];
        if (this.aniData[1] == "true") this.aniLoop = true; else this.aniLoop = false;
        this.aniDuration = UnityScript.Lang.UnityBuiltins.parseFloat(this.aniData[2]) / 1000f;
        this.playing = true;
        this.cancelLoop = false;
        f = 0;
        SetFrame();
    }

    public virtual void Pause()
    {
        // Toggles, so a second call resumes from the same f.
        playing = !this.playing;
    }

    public virtual void Stop(bool inmediate)
    {
        if (inmediate)
        {
            this.playing = false;
            this.cancelLoop = false;
            f = 0;
        }
        else this.cancelLoop = true;
    }

    public virtual void StopAndHide(bool inmediate)
    {
        Stop(inmediate);
        UnityEngine.Vector3 scale = transform.localScale;
        // A zero x scale collapses the quad, and IsPlaying then returns false.
        scale.x = 0;
        transform.localScale = scale;
    }

    public virtual void PlayDebugAnim()
    {
        if (!this.playAnim) return;
        // Cleared first so the inspector toggle plays the debug animation once per setting.
        this.playAnim = false;
        Play(this.debugAnim);
    }

    public virtual float GetAnimationDuration(int n)
    {
        // Reads an entry's duration, converted from milliseconds to seconds, without starting it.
        string[] fields = this.sheetExposure[n].Split(new char[] { ',' });
        return UnityScript.Lang.UnityBuiltins.parseFloat(fields[2]) / 1000f;
    }

    public virtual float GetAnimationDuration()
    {
        return this.aniDuration;
    }

    public virtual bool IsPlaying()
    {
        // This reflects only visibility set by StopAndHide and Play, not the playing flag.
        return !(transform.localScale.x == 0);
    }

    public virtual string GetAniName()
    {
        return this.aniName;
    }
}
