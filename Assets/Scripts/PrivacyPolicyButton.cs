/*
 * Clicking this object's collider opens the privacy policy page.
 */
using UnityEngine;

public class PrivacyPolicyButton : MonoBehaviour {
    void OnMouseDown(){
		Application.OpenURL("http://www.studio.example/privacy-policy.html");
	}
}
