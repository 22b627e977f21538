/*
 * Turns a ring of background panels into an endless image carousel. Each slide tweens every panel
 * to its neighbour's position and scale, while the panel at the trailing end jumps to the other
 * end; firstItm and lastItm hold the panel indices at the two ends. images shares those indices,
 * and the panel that wrapped gets its new picture from Resources, one picture per slide. blocked
 * makes slides requested mid-animation do nothing.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class slideshowController : MonoBehaviour
{
	public GameObject[] backgrounds;
	public SpriteRenderer[] images;
	
	private int actualImage;
	public int maxImages;
	
	private float[] backPositions;
	private Vector3[] backScales;
	
	/// <summary>
	/// Set for timeToMove seconds per slide; calls made meanwhile return at once and are not
	/// queued.
	/// </summary>
	private bool blocked;
	
	/// <summary>
	/// The ends start as panels 4 and 0, matching the five slots filled in SetInitialImages.
	/// </summary>
	private int lastItm = 4;
	private int firstItm;
	
	public float timeToMove = 0.3f;
	
	public void Start ()
	{
		backPositions = new float[backgrounds.Length];
		backScales = new Vector3[backgrounds.Length];
		
		for(int i = 0; i < backgrounds.Length; i++)
		{
			backPositions[i] = backgrounds[i].transform.position.x;
			backScales[i] = backgrounds[i].transform.localScale;
		}
		
		
        SetInitialImages();
		
		
		
		StartCoroutine(GameObject.Find("loadingScreen").GetComponent<loadingScreen>().HideLoadingScreen());
	}
	
	public IEnumerator SlideRight()
	{
		if(!blocked)
		{
			blocked = true;
			
			// The end panel comes last, so its neighbour reads where it stands before it moves.
			for(int n = 1; n <= backgrounds.Length; n++)
			{
				int i = (lastItm + n) % backgrounds.Length;
				if(i != lastItm)
				{
					int id = i + 1;
					if(id == backgrounds.Length)
						id = 0;
					
					backgrounds[i].GetComponent<DTween>().LocalPosXAndScale(backgrounds[i].transform.position.x, backgrounds[id].transform.position.x, 
                        backgrounds[i].transform.localScale, backgrounds[id].transform.localScale, timeToMove, CurveType.smoother);
				}
				
				else
				{
					float pos = backgrounds[firstItm].transform.position.x;
					backgrounds[lastItm].transform.position = new Vector3(pos, backgrounds[lastItm].transform.position.y, backgrounds[lastItm].transform.position.z);
				}
			}
			
			// The wrapped panel becomes the new first end and the one before it the new last, with
			// 0 wrapping to Length-1.
			firstItm = lastItm;
			
			lastItm = lastItm - 1;
			if(lastItm < 0)
				lastItm = backgrounds.Length - 1;
			
			SlideRightImages();
			
			
			yield return new WaitForSeconds(timeToMove);
			
			blocked = false;
		}
	}
	
	public IEnumerator SlideLeft()
	{
		if(!blocked)
		{
			blocked = true;
			
			for(int n = 1; n <= backgrounds.Length; n++)
			{
				int i = (firstItm + n) % backgrounds.Length;
				if(i != firstItm)
				{
					int id = i - 1;
					if(id == -1)
						id = backgrounds.Length - 1;
					
					backgrounds[i].GetComponent<DTween>().LocalPosXAndScale(backgrounds[i].transform.position.x, backgrounds[id].transform.position.x, 
                        backgrounds[i].transform.localScale, backgrounds[id].transform.localScale, timeToMove, CurveType.smoother);
				}
				
				else
				{
					float pos = backgrounds[lastItm].transform.position.x;
					backgrounds[firstItm].transform.position = new Vector3(pos, backgrounds[firstItm].transform.position.y, backgrounds[firstItm].transform.position.z);
				}
			}
			
			lastItm = firstItm;
			
			firstItm = firstItm + 1;
			if(firstItm >= backgrounds.Length)
				firstItm = 0;
			
			SlideLeftImages();
			
			
			yield return new WaitForSeconds(timeToMove);
			
			blocked = false;
		}
	}

    private void SetInitialImages()
    {
        // Slot 2 shows the current picture with two on each side; pictures run img_0 to
        // img_maxImages, so the two left slots wrap to the last two pictures.
        actualImage = 0;

        images[0].sprite = (Sprite)Resources.Load("Arte/img_" + (maxImages - 1), typeof(Sprite));
        images[1].sprite = (Sprite)Resources.Load("Arte/img_" + maxImages, typeof(Sprite));

        images[2].sprite = (Sprite)Resources.Load("Arte/img_" + actualImage, typeof(Sprite));
        images[3].sprite = (Sprite)Resources.Load("Arte/img_" + (actualImage + 1), typeof(Sprite));
        images[4].sprite = (Sprite)Resources.Load("Arte/img_" + (actualImage + 2), typeof(Sprite));
    }

    private void SlideRightImages()
    {
        // Pictures wrap over maxImages+1 indices. With maxImages 5 and actualImage 1 this gives 0
        // and id -2+6=4, the picture two left of centre, loaded into the panel that just wrapped.
        actualImage--;
        if (actualImage < 0)
            actualImage = maxImages;

        int id = actualImage - 2;
        if (id < 0)
            id += maxImages + 1;

        images[firstItm].sprite = (Sprite)Resources.Load("Arte/img_" + id, typeof(Sprite));
    }

    private void SlideLeftImages()
    {
        actualImage++;
        if (actualImage > maxImages)
            actualImage = 0;

        // With maxImages 5 and actualImage 4 this gives 5 and id 7-6=1, the picture two right of
        // centre.
        int id = actualImage + 2;
        if (id > maxImages)
            id -= maxImages + 1;

        images[lastItm].sprite = (Sprite)Resources.Load("Arte/img_" + id, typeof(Sprite));
    }
}
