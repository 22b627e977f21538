/*
 * Each frame maps aspect×100, truncated, to an orthographic size: 177→380, 160→425, 150→450,
 * 125→545; any other ratio keeps the current size.
 */
using UnityEngine;

public class cameraAspect : MonoBehaviour {

public void Start () {
}

public void Update () {
int ratio = (int)Mathf.Floor(camera.aspect*100);
if (ratio == 177) {
camera.orthographicSize=380;
}
else if (ratio == 160) {
camera.orthographicSize=425;
}
else if (ratio == 150) {
camera.orthographicSize=450;
}
else if (ratio == 125) {
camera.orthographicSize=545;
}
}
}
