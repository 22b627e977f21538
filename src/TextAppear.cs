using UnityEngine;

[System.Serializable]
public partial class TextAppear : MonoBehaviour {

	//texturas
	public Texture2D _tempTexture; //textura temporal
	public Texture2D _actualTexture; //textura actual
	/// <summary>
	/// Its total width is tracked in alphaWidth; the shader reads this texture to reveal the title
	/// stroke by stroke.
	/// </summary>
	public Texture2D alphaTexture; //textura para el shader

	//dimensiones y velocidad

	Vector2 textureSize;

	//textura: velocidad de paso de animacion
	private float speed=20f;

	//VECTOR: almacena colores del nuevo trazo. lo llamamos en el control de secuencia, para hojear atras
	private Color[] _alphas;
	
	//objetos en scene (referencias)
	public TutoText tutoTocar; //ornamento para tocar el libro

	/// <summary>
	/// Page objects in the scene, used to track page progress.
	/// </summary>
	public GameObject[] hojas; //hojas en scene

	// referencia a otro script: animacion del subtitulo
	public DTween subtituloTween;

	public bool prueba;
	public ramas_arbol ramasArbol;
	
	//variables para el sistema de secuencia
	private bool fadingIn=false;
	/// <summary>
	/// fadingIn, fadingOut and faded form the sequence state used while the title fades in or out.
	/// </summary>
	private bool fadingOut=false;
	private bool faded=false;

	//tamano del ancho de la textura hasta el momento
	private float tempWidth;
	//tamano tope de la textura, hasta que no pasemos este tope no activaremos el tocar nuevamente
	private float lastWidth;
	//tamano total del ancho de la textura alpha
	private float alphaWidth;
	//margenen de pixels totales: si el margen se pasa quiere decir que se desfasó la textura por lo que debemos sustituirla y regenerarla
	//hicimos este margen porque es posible que se vaya sumando el fade o algo pero realmente no genera un error fatal en el shader por lo que seria muy riguroso 
	//y desactivar la pagina, pero hay que tomar en cuenta que cada vez que el alphaPixelMargen se suma genera/indica que hay 1 pagina desfasada.
	private float alphaPixelMargin=0f;

	//almacena el valor de los pixels de la trayectoria de la base 
	Vector2[] SecuenciaPixels;
	
	//maxima cantidad de trazos dibujados
	public int maxSize = 11;

	//textos con valores de cantidad de trazos para cada texto en titulo
	
	int[] tituloPT_trazo = new int[]{8,8,7,7,7,5,7,5,4,8,6,3,1};
	/// <summary>
	/// Each position holds the stroke count of the same title text in this language; this array and
	/// the ones below have 12 entries, while the Portuguese one has 13.
	/// </summary>
	int[] tituloIT_trazo = new int[]{8,8,7,8,7,5,7,5,4,8,6,3};
	/// <summary>
	/// Counts differ per language because each translated title is drawn with its own number of
	/// strokes.
	/// </summary>
	int[] tituloFR_trazo = new int[]{11,8,8,7,6,5,8,6,4,8,6,3};
	int[] tituloEU_trazo = new int[]{8,12,7,7,7,5,7,5,4,8,6,5};
	int[] tituloEN_trazo = new int[]{8,9,5,7,7,5,7,5,4,7,6,6};
	int[] tituloDE_trazo = new int[]{8,8,9,7,7,5,7,5,4,8,6,7};
	int[] tituloES_trazo = new int[]{8,9,8,7,8,5,7,5,4,7,6,6};

}
