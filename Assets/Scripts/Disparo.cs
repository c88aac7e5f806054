using UnityEngine;

[System.Serializable]
public class Disparo : MonoBehaviour {
	
	//Aqui se guardan los prefabs de los 2 tipos de pajaros
	public GameObject plumasPrefab;
	
	public GameObject birdMuertoPrefab;
	
	public GameObject birdVolandoPrefab;
	
	private GameObject GUIObject;
	
	public AudioClip shoot;

	public AudioClip desplumado;

	public AudioClip matado;
		
	// Use this for initialization
	public virtual void  Start (){
		GUIObject = GameObject.FindGameObjectWithTag("GUI");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		if(Vidas.gameOver == false){
		
			if(Input.GetMouseButtonDown(0) ){
			
				//Sonido de disparo
				GetComponent<AudioSource>().PlayOneShot(shoot);
			
					//DISPARO
					RaycastHit hit = new RaycastHit();
					
					// The ray starts at this object and points along its forward axis, so aiming
					// follows this transform, not the mouse position.
					Ray ray = new Ray(transform.position,transform.forward);
					if(Physics.Raycast(ray, out hit)){
						//si el objeto que golpea el raycast tiene el tag
						if (hit.collider.tag == "BirdCenter"){
								
								//Incrementa el score
								Vidas.score += 1;
								
								//Sonido matado
								GetComponent<AudioSource>().PlayOneShot(matado);
							
								//Desaparece el primer pajaro volando y aparece el muerto
								Destroy(hit.collider.gameObject);
								// The dead bird appears at the shooter's position, not at the hit
								// point.
								Instantiate(birdMuertoPrefab, transform.position, Quaternion.identity);
						}
						else{
							//Desaparesce el pajaro que vuela completo y aparece el desplumado cayendose al suelo, 
							//como si se le hubieran caido las plumas y se le hubiera roto un ala
							Destroy(hit.collider.transform.parent.gameObject);
							// Any hit without the BirdCenter tag destroys the collider's parent,
							// so every other collider the ray can reach must have a parent.
							Instantiate(birdVolandoPrefab, transform.position, Quaternion.identity);
							
							//Plumas
							Instantiate(plumasPrefab);
					
							//Sonido desplumado
							GetComponent<AudioSource>().PlayOneShot(desplumado);
						}
					}
			}
		}
	
	}
	
	public virtual void  Main (){}
}
