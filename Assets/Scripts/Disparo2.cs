using UnityEngine;

[System.Serializable]
public class Disparo2 : MonoBehaviour {
	
	//Aqui se guardan el prefabs de los pajaros materializados
	public GameObject birdHuesosPrefab;
	
	private GameObject GUIObject;

	public AudioClip matado;
		
	// Use this for initialization
	public virtual void  Start (){
		GUIObject = GameObject.FindGameObjectWithTag("GUI");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		if(Vidas.gameOver == false){
		
			//Controles para PC con click de ratón	
			if(Input.GetMouseButtonDown(0) ){
			
				//DISPARO
				RaycastHit hit = new RaycastHit();
				
				// The shot follows this object's forward axis; the click only triggers it, it does
				// not aim it.
				Ray ray = new Ray(transform.position,transform.forward);
					// Only colliders tagged Bird count, and the bones prefab takes the hit bird's
					// position and rotation.
					if(Physics.Raycast(ray, out hit)){
						//si el objeto que golpea el raycast tiene el tag
						if (hit.collider.tag == "Bird"){
								
								//Incrementa el score
								Vidas.score += 1;
								
								//Sonido matado
								GetComponent<AudioSource>().PlayOneShot(matado);
							
								//Partículas
								Instantiate(birdHuesosPrefab, hit.collider.transform.position, hit.collider.transform.rotation);
								
								//Desaparece el pajaro
								Destroy(hit.collider.gameObject);
						}
					}
			}
		}
	
	}
	
	public virtual void  Main (){}
}
