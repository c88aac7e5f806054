using UnityEngine;

[System.Serializable]
public class MoveBirds : MonoBehaviour {

	public float speed;

	//Punto de destrucción
	GameObject finisherPoint;

	//Punto de risa
	GameObject risaPoint;
	
	private GameObject GUIObject;
	
	public AudioClip risa;

	bool flag = false;
	
	// Use this for initialization
	public virtual void  Start (){
		
		GUIObject = GameObject.FindGameObjectWithTag("GUI");
		
		//Punto de destrucción
		finisherPoint = GameObject.FindGameObjectWithTag("Finish");

		//Punto de risa
		risaPoint = GameObject.FindGameObjectWithTag("Risa");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		if(Vidas.gameOver == false){
				
			Vector3 pos = transform.position;
			pos.x += speed * Time.deltaTime;
			transform.position = pos;

			//Si pasa todos los pajaros es que se te han escapado por lo tanto restas las vidas
			if(transform.position.x < finisherPoint.transform.position.x){
				
				// The check against the Finish point assumes birds move toward smaller x, that is,
				// with a negative speed. RestaVida on the GUI object then takes a life.
				GUIObject.SendMessage("RestaVida");
				
				Destroy(gameObject);
			}

			//Cuando pasa por la parte de la cara de la bruja suenan las risas
			if(transform.position.x < risaPoint.transform.position.x){
				
				if(flag == false){

					GetComponent<AudioSource>().PlayOneShot(risa);

					// The flag makes the laugh play only once per bird, on the first frame it is
					// left of the Risa point.
					flag = !flag;
				}
			}
		}
	}
	
	public virtual void  Main (){}
}
