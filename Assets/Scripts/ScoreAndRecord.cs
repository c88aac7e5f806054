/*
 * Every frame copies either the saved record or the current score from Vidas into this object's
 * GUIText, depending on recordTrueScoreFalse.
 */
using UnityEngine;

[System.Serializable]
public class ScoreAndRecord : MonoBehaviour {

	public bool recordTrueScoreFalse;

	// Update is called once per frame
	public virtual void  Update (){
		
		if(recordTrueScoreFalse == true){
			GetComponent<GUIText>().text = Vidas.record.ToString();
		}
		
		if(recordTrueScoreFalse == false){
			GetComponent<GUIText>().text = Vidas.score.ToString();
		}
	}
	
	public virtual void  Main (){}
}
