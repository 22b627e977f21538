/*
 * Each frame sets z from x and y, and can scale x and y by height so the object looks smaller
 * toward one end.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class setMyZ : MonoBehaviour
{
    public Vector2 offset;
    public bool perspective;
    public float far = 384;
    public float near = 768;
    public float farSize = 0.5F;
    public float nearSize = 1;
    private float sizeMultiplier;
    public virtual void Start () //UnityScript lifecycle function
    {
        // Computed once here, so changing the range or sizes at runtime does not change the slope.
        sizeMultiplier = (nearSize-farSize)/(near-far);
    }
	
	public virtual void Update () //UnityScript lifecycle function
    {
	    
        float z = -(transform.position.y-offset.y)-500;
        float x = -(transform.position.x+offset.x);
        // Equals y - offset.y + 500 + (x + offset.x)/4000, so y sets depth and x only breaks ties.
        // For example, y 100, x 40 and zero offsets give 600.01.
        float m_newZ = -((z*4000)+x)/4000;
        transform.position = new Vector3(transform.position.x, transform.position.y, m_newZ);
        if(perspective) {
            float y = -transform.position.y;
            float mSize = 0;
            
            if(far >= near) {
                if(y > far) mSize = farSize;
                else if(y < near) mSize = nearSize;
                else  {
                    print("WANTED SCALE "+gameObject.name+" : "+mSize);
                    mSize = farSize+(y-far)*sizeMultiplier;
                }
            } else  {
                // With the defaults far 384 and near 768, y is the negated height; y 576 gives 0.5
                // + 192 × 0.5/384 = 0.75.
                if(y < far) mSize = farSize;
                else if(y > near) mSize = nearSize;
                else  mSize = farSize+(y-far)*sizeMultiplier;
            }
             transform.localScale = new Vector3(mSize, transform.localScale.y, transform.localScale.z);
             transform.localScale = new Vector3(transform.localScale.x, mSize, transform.localScale.z);
        }
    }


	
	public virtual void Main()
	{
	}

}
