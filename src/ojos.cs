/*
 * Animates a pair of eyes in the dark. Each pair gets a random size and offset, blinks by showing
 * one random frame every one to three seconds, and fades out when the light object comes near.
 */
using UnityEngine;

using System;



[Serializable]
public class ojos : MonoBehaviour {
    public GameObject[] frames;
    public float timer;
    public GameObject _light;
    public float alfa;

    public virtual void Start() {
        CloseEyes();
        timer = UnityEngine.Random.Range(1.0f, 3.0f);
        // The same factor on x and y keeps the proportions; the integer Range gives offsets from
        // -100 to 99.
        float randomScale = UnityEngine.Random.Range(0.5f, 1.5f);

        Vector3 scale = transform.localScale;
        scale.x = randomScale;
        transform.localScale = scale;

        scale = transform.localScale;
        scale.y = randomScale;
        transform.localScale = scale;

        Vector3 pos = transform.position;
        pos.x = transform.position.x + UnityEngine.Random.Range(-100, +100);
        transform.position = pos;

        pos = transform.position;
        pos.y = transform.position.y + UnityEngine.Random.Range(-100, +100);
        transform.position = pos;
    }

    public virtual void Update() {
        timer -= Time.deltaTime;
        if (timer < 0) {
            timer = 0;
            timer = UnityEngine.Random.Range(1.0f, 3.0f);
            CloseEyes();
            frames[UnityEngine.Random.Range(0, frames.Length - 1)].transform.renderer.enabled = true;
        }
        var disToPos = Vector3.Distance(_light.transform.position, transform.position);
        // The hide radius scales with the light's z scale, so a z of 2 gives 85 units. Each frame
        // every frame's alpha moves a quarter of the way toward 0 or 1.
        if (disToPos < 85* (_light.transform.localScale.z / 2)) alfa = 0;
        else alfa = 1;
        for (int i = 0; i < frames.Length; i++) {
            float newAlpha = Mathf.Lerp(frames[i].transform.renderer.material.color.a, alfa, 0.25f);

            Color color = frames[i].transform.renderer.material.color;
            color.a = newAlpha;
            frames[i].transform.renderer.material.color = color;
        }
    }

    // Methods
    public virtual void CloseEyes() {
        for (int i = 0; i < frames.Length; i++) frames[i].transform.renderer.enabled = false;
    }

}
