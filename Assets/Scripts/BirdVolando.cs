/*
 * Moves its object right and down by speed units per second; three seconds after Awake it calls
 * RestaVida on the GUI-tagged object and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class BirdVolando : MonoBehaviour {

	public float speed;

	private GameObject GUIObject;
		
	// Use this for initialization
	public virtual void  Start (){
		GUIObject = GameObject.FindGameObjectWithTag("GUI");
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		Vector3 pos = transform.position;
		pos.x += speed * Time.deltaTime;
		pos.y -= speed * Time.deltaTime;
		transform.position = pos;
	
	}

	public virtual void  Desaparece (){
		
		GUIObject.SendMessage("RestaVida");
		
		Destroy(gameObject);
	}
	
	public virtual void  Awake (){
		Invoke("Desaparece",3);
	}
}
