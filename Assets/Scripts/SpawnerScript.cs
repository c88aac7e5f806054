using UnityEngine;

[System.Serializable]
public class SpawnerScript : MonoBehaviour {

	
	//Prefab que utiliza este objeto vacio Spawner
	public GameObject birdPrefab;
	
	//Porcentaje del tiempo para la generación de la siguiente aparición
	private float nextTime;
	
	//Siguiente aparición cada 1.5 segundos
	public float spawnRate;

	//Variables privadas para instanciar los pajaros
	private GameObject clone;
	private MoveBirds script;

	public float speedInit;
	public float speedIncrement;

	public SpawnerScript() {
		spawnRate = 1.5f;
	}

	/// <summary>
	/// Forces 800x1280 fullscreen before any Start runs.
	/// </summary>
	public virtual void  Awake (){
		//Me ocupo de poner la resolución nativa para evitar efecto pixel en pantalla pequeña
		Screen.SetResolution(800, 1280, true);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		//Esto es lo mismo que si fuera el Update(1.5f, 1.5f, SpawnBird) es decir cada 1,5f segundos
		//se instancia un objeto pajaro
		if(Vidas.gameOver == false){
			
			// nextTime starts at 0, so a bird spawns as soon as Time.time passes zero, then one
			// every spawnRate seconds.
			if(nextTime < Time.time){
			
				SpawnBird();	
			
				nextTime = Time.time + spawnRate;
			
			}
		}
	}
	
	/// <summary>
	/// Each bird copies the prefab's position and rotation and gets speedInit, so the prefab must
	/// have a MoveBirds component.
	/// </summary>
	public virtual void  SpawnBird (){
		
		//Instanciamos el objeto prefab
		clone = (GameObject)Instantiate(birdPrefab, birdPrefab.transform.position, birdPrefab.transform.rotation);
		
		//Cogemos el script de movimiento del pajaro
		script = (MoveBirds) clone.GetComponent(typeof(MoveBirds));
		
		//Y actualizamos la velocidad que queremos que el pajaro lleve y lo actualizamos en el update con su script
		
		script.speed = speedInit;
		
		
	
	}
	
	public virtual void  Main (){}
}
