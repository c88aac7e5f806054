using UnityEngine;

[System.Serializable]
public class DestroyTime : MonoBehaviour {

	// Use this for initialization
	public virtual void  Start (){
		// Removes whatever object this is attached to two seconds after it starts.
		Destroy(gameObject, 2);
	}
	
	public virtual void  Main (){}
}
