using UnityEngine;

using System;



/// <summary>
/// Eyes that blink at random and fade out when within the candle's light radius.
/// </summary>
[Serializable]
public class ojos : MonoBehaviour {
    public GameObject[] frames;
    public float timer;
    public GameObject _light;
    public float alfa;

    public virtual void Start() {
        CloseEyes();
        timer = UnityEngine.Random.Range(1.0f, 3.0f);
        float rand = UnityEngine.Random.Range(0.5f, 1.5f);

        float rX;
        rX = rand;
        Vector3 scale = transform.localScale;
        scale.x = rX;
        transform.localScale = scale;

        float rY;
        rY = rand;
        scale = transform.localScale;
        scale.y = rY;
        transform.localScale = scale;

        float rX2;
        rX2 = transform.position.x + UnityEngine.Random.Range(-100, +100);
        Vector3 pos = transform.position;
        pos.x = rX2;
        transform.position = pos;

        float rY2;
        rY2 = transform.position.y + UnityEngine.Random.Range(-100, +100);
        pos = transform.position;
        pos.y = rY2;
        transform.position = pos;
    }

    public virtual void Update() {
        timer -= Time.deltaTime;
        if (timer < 0) {
            timer = 0;
            timer = UnityEngine.Random.Range(1.0f, 3.0f);
            CloseEyes();
            // Range with ints excludes the max, so the last frame is never chosen.
            frames[UnityEngine.Random.Range(0, frames.Length - 1)].transform.renderer.enabled = true;
        }
        var disToPos = Vector3.Distance(_light.transform.position, transform.position);
        // Light radius scales with the candle's z scale, its base size: 85 units per half z scale.
        if (disToPos < 85* (_light.transform.localScale.z / 2)) alfa = 0;
        else alfa = 1;
        for (int i = 0; i < frames.Length; i++) {
            float aph;
            // Moves a quarter of the remaining way each frame, so alpha eases rather than snaps.
            aph = Mathf.Lerp(frames[i].transform.renderer.material.color.a, alfa, 0.25f);

            Color temp = frames[i].transform.renderer.material.color;
            temp.a = aph;
            frames[i].transform.renderer.material.color = temp;
        }
    }

    // Methods
    public virtual void CloseEyes() {
        for (int i = 0; i < frames.Length; i++) frames[i].transform.renderer.enabled = false;
    }

}
