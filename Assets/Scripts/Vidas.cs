using UnityEngine;
using System.Collections;

[System.Serializable]
public class Vidas : MonoBehaviour {

	//Número de vidas
	private int vidas;
	
	//Vidas sentadas
	public GameObject vida1;
	public GameObject vida2;
	public GameObject vida3;
	
	//Vidas sentadas gastadas
	public GameObject vida1GASTADA;
	public GameObject vida2GASTADA;
	public GameObject vida3GASTADA;
	
	//Pantalla para empezar el juego
	public GameObject GetReadyGO;
	public GameObject TapGO;
	
	//Pantalla de gameover (4 o menos vidas perdidas)
	public GameObject GameOverGO;
	
	//Pantalla de score y volver a jugar
	public GameObject ScoreGO;
	[System.NonSerialized]
	public static int score;
	[System.NonSerialized]
	public static int record;
	
	//Score en pantalla
	public GUIText ScoreTextFinal;
	public GUIText ScoreTextRecord;
	
	private bool start;
	private bool flag;
	private bool muerto;

	private bool GUIAlpha;
	private bool GUIAlphaGameOver;
	
	//Booleanos para diferentes animaciones y fades
	private bool ActivaScoreAndPlay;
	private bool ya;
	private bool playActivado;
	private bool activaFade;

	//Variable estática para el game over
	[System.NonSerialized]
	public static bool gameOver;


	//Cargando la primera vez para visualizar el anuncio intersticial doble
	[System.NonSerialized]
	private static bool first;

	public virtual void  Awake (){
		
		//Solo se carga la primera vez, esta variable es estática y no se destruye al
		//cargar el nivel por lo tanto sólo se carga la primera vez que se ejecuta el videojuego
		if(first == false){
			// first is static, so it survives level reloads and the ad shows only on the first
			// Awake of the run.
			first = true;
			InterstitialControl.ShowDoubleAd(0);
		}
		
		//Record cargado al iniciarse el juego
		if(PlayerPrefs.HasKey("record") == false){
			// A missing key is saved as 0, so later GetInt comparisons start from a stored zero.
			PlayerPrefs.SetInt("record", 0);
			PlayerPrefs.Save();
			record = 0;
		}
		else{
			record = PlayerPrefs.GetInt("record");
		}
	}
	
	/// <summary>
	/// timeScale 0 freezes Time.time and all deltaTime-based movement until the first click sets it
	/// back to 1.
	/// </summary>
	public virtual void  Start (){
		//Ponemos en pausa el juego
		Time.timeScale = 0;
		
		vidas = 3;
		
		ScoreTextFinal.enabled = false;
		ScoreTextRecord.enabled = false;
		
		//Al comenzar no esta iniciado el juego hasta pulsar la tecla de click
		start = false;
		
		//Score a 0
		score = 0;
		
		//Pantalla de comienzo a transparente pero porque la he hecho a 255 de alpha en el editor de materiales y para que no se vea que carga al principio.
		Color c = GetReadyGO.GetComponent<Renderer>().material.color;
		
		//Le damos transparencia en la inicialización
		float al = 1;
		// Get Ready and Tap start fully opaque and Game Over fully transparent; Update fades them
		// from these values.
		c.a = al;
		GetReadyGO.GetComponent<Renderer>().material.color = c;
		
		int altap = 1;
		Color t = TapGO.GetComponent<Renderer>().material.color;
		t.a = altap;
		TapGO.GetComponent<Renderer>().material.color = t;
		
		//Pantalla de gameover a transparente para que no se vea que carga al principio
		int alGO = 0;
		Color g = GameOverGO.GetComponent<Renderer>().material.color;
		g.a = alGO;
		GameOverGO.GetComponent<Renderer>().material.color = g;
		
		//Al comenzar no esta gameover
		gameOver = false;
		
		//Vidas gastadas no estan todavía
		vida1GASTADA.SetActive(false);
		vida2GASTADA.SetActive(false);
		vida3GASTADA.SetActive(false);
		
	}
	
	public virtual void  Update (){
		
		//Si no esta empezado y no ha salido de los aspas ponemos 
		if(start == false && flag == false){
			
			// flag stays true after the first click, so this start block runs only once per level
			// load.
			if (Input.GetMouseButtonDown(0)) {
				//Comenzamos
				Time.timeScale = 1; //Ponemos el tiempo en marcha
				
				//Iniciamos el juego por lo que hay que disminuir el alfa de cada GUI para que un tieempo vayan desapareciendo los dos textos de comenzar
				//y del Tap
				start = true;
				GUIAlpha = true;
				flag = true;
				
			}
			
			//Al darle al Escape sale de la aplicacion
			if(Input.GetKey(KeyCode.Escape)){
				Application.Quit();
			}
		}
		
		if(GUIAlpha == true){
			//OJO: En móvil Mathf.Lerp no funciona bien!
			float algrpha =  GetReadyGO.GetComponent<Renderer>().material.color.a - Time.deltaTime;
			Color palgrgp = GetReadyGO.GetComponent<Renderer>().material.color;
			palgrgp.a = algrpha;
			GetReadyGO.GetComponent<Renderer>().material.color = palgrgp;
			
			float altapa =  TapGO.GetComponent<Renderer>().material.color.a - Time.deltaTime;
			Color pt = TapGO.GetComponent<Renderer>().material.color;
			pt.a = altapa;
			TapGO.GetComponent<Renderer>().material.color = pt;
			
			// Only Get Ready's alpha ends the fade. Tap falls at the same rate from the same
			// starting value.
			if(GetReadyGO.GetComponent<Renderer>().material.color.a <= 0){
				GUIAlpha = false;
			}
		}
		
		// This runs every frame while the game over animation plays, so the record check repeats
		// but only saves when score is higher.
		if(GUIAlphaGameOver == true){
			
			//Ha terminado el juego y el jugador ha perdido
			gameOver = true;
			
			//Cambiamos el record
			if(PlayerPrefs.GetInt("record") < score){
				PlayerPrefs.SetInt("record", score);
				PlayerPrefs.Save();
				record = score;
			}
			
			//Desactivamos la bolita del score
			ScoreGO.SetActive(false);
			
			//Mostramos el GameOver
			float posgamover = GameOverGO.transform.position.y + Time.deltaTime;
			Vector3 pgg = GameOverGO.transform.position;
			pgg.y = posgamover;
			GameOverGO.transform.position=pgg;
			
			// Alpha rises by two per second, so from 0 it passes 1 after about half a second while
			// the screen drifts up one unit per second.
			float algrph = GameOverGO.GetComponent<Renderer>().material.color.a + Time.deltaTime * 2;
			Color gra = GameOverGO.GetComponent<Renderer>().material.color;
			gra.a = algrph;
			GameOverGO.GetComponent<Renderer>().material.color = gra;
			
			//Y añadimos el estado de mostrar las pantallas del score y el volver a jugar
			if(GameOverGO.GetComponent<Renderer>().material.color.a > 1){
				GUIAlphaGameOver = false;
				ActivaScoreAndPlay = true;
			}
		}
		
		//Animacion pantallas final score y play again
		if(ActivaScoreAndPlay == true){
			
			ScoreGO.SetActive(true);
			// The score panel rises 15 units per second and snaps to y = 0 once it crosses it.
			float pos =  ScoreGO.transform.position.y + Time.deltaTime * 15;
			Vector3 p = ScoreGO.transform.position;
			p.y = pos;
			ScoreGO.transform.position = p;
			
			if(ScoreGO.transform.position.y > 0){
				int poss = 0;
				Vector3 pp = ScoreGO.transform.position;
				pp.y = poss;
				ScoreGO.transform.position = pp;
			
				ActivaScoreAndPlay = false;
				
				//Mostramos los Scores
				ScoreTextFinal.enabled = true;
				ScoreTextRecord.enabled = true;
				
				// The one-second delay keeps a click just after the panel lands from restarting
				// the game at once.
				StartCoroutine(ActivaPlay());
			}
		}
		
		if(playActivado == true){
			if(Input.GetKey(KeyCode.Escape)){
				Application.Quit();
			}
			if(Input.GetMouseButtonDown(0)){
				// Reloading the level runs Awake and Start again, which resets lives, score and
				// timeScale, while the statics keep their values.
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	
	public virtual System.Collections.IEnumerator ActivaPlay (){
		
		//Esperamos 1 segundo antes de activar para poder volver a jugar
		yield return new WaitForSeconds(1);
		
		//Esto es para poder visualizar los escores durante 1 segundo
		playActivado = true;
	}
	
	public virtual void  RestaVida (){
		//Esta función me llega la llamada cada vez que un pajaro pasa sin ser abatido y debo reducir la vida
		
		//Reduzco 1 vida
		vidas -= 1;
		
		//Comprobamos el número de vidas para desactivar la del en pantalla
		switch(vidas){
			// Lives start at 3. Values below 0 match no case and change nothing on screen.
			case 2:
				vida3.SetActive(false);
				vida3GASTADA.SetActive(true);
			break;
			case 1:
				vida2.SetActive(false);
				vida2GASTADA.SetActive(true);
			break;
			
			case 0:
				vida1.SetActive(false);
				vida1GASTADA.SetActive(true);
				//Llamamos a gameover
				GameOver();
			break;
		}
	}
	
	/// <summary>
	/// Setting start to false and GUIAlphaGameOver to true hands control to Update, which sets
	/// gameOver on the next frame.
	/// </summary>
	public virtual void  GameOver (){
		//Quedan 0 vidas y el juego termina, así que ya puedo cargar el GAME OVER
		start = false;
		muerto = true;
		GUIAlphaGameOver = true;
		
		// Vibrate only has an effect on handheld devices.
		Handheld.Vibrate();

	}
	
	public virtual void  Main (){}
}
