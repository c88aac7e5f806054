using UnityEngine;

[System.Serializable]
public class BirdVolando2 : MonoBehaviour {

	public float speed;
	
	// Use this for initialization
	public virtual void  Start (){
		Destroy(gameObject, 3);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// Equal x and y steps move the bird diagonally at speed units per second on each axis.
		// Start destroys it three seconds later.
		Vector3 pos = transform.position;
		pos.x += speed * Time.deltaTime;
		pos.y += speed * Time.deltaTime;
		transform.position = pos;
	
	}
	
	public virtual void  Main (){}
}
