/*
 * Slides a tutorial panel in along one local axis, steps through its text objects on player
 * presses, then slides the panel back out. Start records the panel's placed coordinate as endPos,
 * moves the panel to hidePos and makes every text after the first transparent. ShowTuto freezes
 * Alice, tweens the panel from hidePos to endPos, plays showFX and waits for input. HideTuto
 * reverses the tween and unfreezes Alice. ShowTuto therefore relies on Start having already run.
 */
using UnityEngine;
using System.Collections;

public enum HideAxis{x,y,z};

[System.Serializable]
public class TutoText : MonoBehaviour {
	
	public HideAxis hideAxis=HideAxis.x;
	public float hidePos;
	float endPos;
	public float  hideTime = -1;
	
	public bool  blockAlice = true;
	
	public flechaTutorial flechaTuto;
	
	public AudioClip showFX;
	fxPlayer _fxPlayer;
	
	public TextObject[]  textos;
	public float[] tiemposTextos;
	float showTime=1f;
	float minDelayTime=1;
	
	public void  Start () {
		switch(hideAxis){
		case HideAxis.x:
			endPos = transform.localPosition.x;
			Vector3 posX = transform.localPosition;
			posX.x = hidePos;
			transform.localPosition = posX;
			break;
		case HideAxis.y:
			endPos = transform.localPosition.y;
			Vector3 posY = transform.localPosition;
			posY.y = hidePos;
			transform.localPosition = posY;
			break;
		case HideAxis.z:
			endPos = transform.localPosition.z;
			Vector3 posZ = transform.localPosition;
			posZ.z = hidePos;
			transform.localPosition = posZ;
			break;
		}
		
		
		// With zero or one text nothing is hidden, because the first text stays visible; a
		// 0.1-second alpha tween from 0 to 0 makes each later text invisible.
		if(textos!=null&&textos.Length>1)
			for (int i=1;i<textos.Length;i++)
				textos[i].GetComponent<DTween>().Alpha(0,0,0.1f,CurveType.smooth);
		
		_fxPlayer = GameObject.Find("_fxPlayer").GetComponent<fxPlayer>();
		
		
	}
	public IEnumerator ShowTuto () {
		
		GameObject Alice = GameObject.Find("Alice");
		if(Alice!=null) Alice.GetComponent<Alice>().Freeze();
		
		switch(hideAxis){
		case HideAxis.x:
			GetComponent<DTween>().LocalPositionX(hidePos,endPos,showTime,CurveType.smooth);
			break;
		case HideAxis.y:
			GetComponent<DTween>().LocalPositionY(hidePos,endPos,showTime,CurveType.smooth);
			break;
		case HideAxis.z:
			// The z case tweens the whole local position from its current value, keeping x and y
			// and changing only z.
			GetComponent<DTween>().LocalPosition(transform.localPosition,new Vector3(transform.localPosition.x,transform.localPosition.y,endPos),showTime,CurveType.smooth);
			break;
		}
		
		
		fxPlayer.Play(showFX);
		if(flechaTuto)StartCoroutine(flechaTuto.Show(hideTime));
		
		// Waits out the one-second slide plus the one-second minimum delay before any press
		// counts.
		yield return new WaitForSeconds (showTime);
		
		yield return new WaitForSeconds (minDelayTime);
		
		if(textos!=null&&textos.Length>1){
			for (int i=1;i<textos.Length;i++)
			{
				// Polls the held button every 0.2 s. A press still held after the previous step's
				// 0.5 s fade therefore advances again at once.
				if(_Flags.PadEnabled())
					while(!Input.GetButton("Fire1"))yield return new WaitForSeconds (0.2f);
				else
					while(!Input.GetMouseButton(0))yield return new WaitForSeconds (0.2f);
				
				// With three texts, for example: a press fades text 0 out and text 1 in, then
				// another press fades text 1 out and text 2 in.
				textos[i-1].GetComponent<DTween>().Alpha(1,0,0.5f,CurveType.smooth);
				
				yield return new WaitForSeconds (0.5f);
				
				textos[i].GetComponent<DTween>().Alpha(0,1,0.5f,CurveType.smooth);
			}
			
			// The index is textos.Length - 1, so tiemposTextos needs at least as many entries as
			// textos.
			yield return new WaitForSeconds (tiemposTextos[textos.Length-1]);
			
			if(_Flags.PadEnabled())
				while(!Input.GetButton("Fire1"))yield return new WaitForSeconds (0.2f);
			else
				while(!Input.GetMouseButton(0))yield return new WaitForSeconds (0.2f);
			
			
			
			HideTuto();
		}
		else if(hideTime>0){
			
			if(_Flags.PadEnabled())
				while(!Input.GetButton("Fire1"))yield return new WaitForSeconds (0.2f);
			else
				while(!Input.GetMouseButton(0))yield return new WaitForSeconds (0.2f);
			
			
			
			HideTuto();
		}
	}
	
	/// <summary>
	/// Slides the panel back to hidePos in 0.5 s and plays showFX again, using the same axis switch
	/// as ShowTuto.
	/// </summary>
	public virtual void HideTuto () {
		
		switch(hideAxis){
		case HideAxis.x:
			GetComponent<DTween>().LocalPositionX(endPos,hidePos,0.5f,CurveType.smooth);
			break;
		case HideAxis.y:
			GetComponent<DTween>().LocalPositionY(endPos,hidePos,0.5f,CurveType.smooth);
			break;
		case HideAxis.z:
			GetComponent<DTween>().LocalPosition(transform.localPosition,new Vector3(transform.localPosition.x,transform.localPosition.y,hidePos),0.5f,CurveType.smooth);
			break;
		}
		
		fxPlayer.Play(showFX);
		
		GameObject Alice = GameObject.Find("Alice");
		if(Alice!=null) Alice.GetComponent<Alice>().UnFreeze();
	}
}
