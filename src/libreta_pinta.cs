/*
 * Lets the player draw on the texture of hoja. Each frame, while the mouse button or pad Fire1 is
 * held, a raycast onto hoja gives the UV point under the cursor. The pen inks a short line from
 * the previous point, and the eraser clears a square. The pixels array mirrors the ink per texel,
 * with 1 for inked and 0 for clear. Start clears the texture and then restores the saved drawing
 * from _Flags.ReadLibreta. Guardar hands the texture to _Flags.SaveLibreta. SetGoma chooses pen or
 * eraser, and SetSelected moves the highlight between the tool icons.
 */
using UnityEngine;

public partial class libreta_pinta : MonoBehaviour 
{
	public Transform hoja;
	
	public Color inkColor;
	public Color deleteColor;

	/// <summary>
	/// The number of texels written per frame along the stroke segment.
	/// </summary>
	public float resolucion = 10f;
	
	private bool pintando = false;
		
	private Texture2D tex;
	
	private RaycastHit hit;
	
	private Vector2 pixelUV;
	private Vector2 pixelUVOld;
	private bool goma;
	
	/// <summary>
	/// Indexed as y * width + x, matching the texel layout used by ReadLibreta.
	/// </summary>
	private byte[] pixels;
	
	private GameObject lastSelected;

	/// <summary>
	/// Half the eraser side, so the eraser clears a 12 by 12 square.
	/// </summary>
	private int deleteMargin = 6;
	
	// Use this for initialization
	public void Start () 
	{
		tex = this.hoja.renderer.material.mainTexture as Texture2D;
		pixels = new byte[tex.width * tex.height];
		print (pixels.Length);
		BorraTodo();
		ReadLibreta();
	}
	
	public void SetGoma(bool b)
	{
		goma = b;
	}
	
	public void SetSelected(GameObject sel)
	{
		if(lastSelected)
			lastSelected.SendMessage("SetColorOff");
		
		sel.SendMessage("SetColorOn");
		lastSelected = sel;
	}
	
	// Update is called once per frame
	public void Update () 
	{	
		Vector2 mousePos = Input.mousePosition;
		
		if(_Flags.PadEnabled()) 
		{
			mousePos = Camera.main.gameObject.GetComponent<GamePadController>().Get2DPos();
		}
		
		if((_Flags.PadEnabled() && Input.GetButton("Fire1"))
		  || !_Flags.PadEnabled() && Input.GetMouseButton(0))
		{
            if (Physics.Raycast (Camera.main.ScreenPointToRay(mousePos),out hit))
			{
				if(hit.transform == this.hoja)
				{
					// On the first hit of a stroke, the old point equals the new one, so no line
					// is drawn from where the last stroke ended.
					if(pintando)
					{
					   	pixelUVOld = pixelUV;
						pixelUV = hit.textureCoord;
					}
					else
					{
						pixelUV = hit.textureCoord;
						pixelUVOld = hit.textureCoord;
						pintando = true;
					}	
				}

			}
		}
		else
		{
			pintando = false;	
		}
		
		if(pintando)
		{
			if(goma)
				Borra();
			else
				Pinta();
		}
	}

	public void BorraTodo()
	{
		for(int i = 0; i < tex.width; i++)
		{
			for(int j = 0; j < tex.height; j++)
			{
				tex.SetPixel(i,j,new Color(0,0,0,0));
				pixels[j * tex.width + i] = (byte)0;
			}
		}
		tex.Apply();
	}
		
	public void Borra()
	{
		// Clamping keeps the square on the texture. For example, with width 512, a UV x of 0.005
		// gives x 2, which is raised to 6, so columns 0 to 11 are cleared.
		int x = (int)(pixelUV.x * tex.width);
		int y = (int)(pixelUV.y * tex.height);
		
		if(x < deleteMargin) x = deleteMargin;
		if(y < deleteMargin) y = deleteMargin;
		
		if(x > tex.width - deleteMargin - 1) x = tex.width - deleteMargin - 1;
		if(y > tex.height - deleteMargin - 1) y = tex.height - deleteMargin - 1;
		
		for(int i = x - deleteMargin; i < x + deleteMargin; i++)
		{
			for(int j = y - deleteMargin; j < y + deleteMargin; j++)
			{
				tex.SetPixel(i,j,deleteColor);
				
				int index = j * tex.width + i;

				if(pixels.Length > index && index >= 0)	
					pixels[index] = (byte)0;
			}
		}
		tex.Apply();
	}
	
	public void Pinta()
	{
		Vector2 tpixelUV = pixelUV;
		Vector2 tpixelUVOld = pixelUVOld;
		
		// For example, with old (0.5, 0.5), new (0.4, 0.5) and resolucion 10, the step is (0.01,
		// 0). The loop inks 0.41 through 0.50, ending on the old point. The new point itself is
		// inked by the next frame's segment.
		Vector2 step = new Vector2((tpixelUVOld.x - tpixelUV.x) / resolucion,(tpixelUVOld.y - tpixelUV.y) / resolucion);
		
		for(int i = 0; i < resolucion; i++)
		{
			tpixelUV.x += step.x;
			tpixelUV.y += step.y;

			tex.SetPixel((int)(tpixelUV.x * tex.width), (int)(tpixelUV.y * tex.height),inkColor);
			int index = (int)(tpixelUV.y * tex.height) * tex.width + (int)(tpixelUV.x * tex.width);
			if(pixels.Length > index && index >= 0)
				pixels[index] = (byte)1;
		}

	
		tex.Apply();
			
	}

	public void Guardar()
	{
		_Flags.SaveLibreta(tex);
	}
	
	
	
	
	/// <summary>
	/// Inks the cells saved by _Flags.SaveLibreta: character y * width + x is the texel
	/// GetPixel(x, y), '1' when it was inked.
	/// </summary>
	public void ReadLibreta()
	{
		string libreta = _Flags.ReadLibreta();
		
		for(int k = 0; k < libreta.Length; k++)
		{
			if(libreta[k] == '1')
			{
				// For example, with width 512, k = 1030 gives x 6 and y 2.
				int x = k % tex.width;
				int y = k / tex.width;
				tex.SetPixel(x, y, inkColor);
				pixels[y * tex.width + x] = (byte)1;
			}
		}
		tex.Apply();
	}
}
