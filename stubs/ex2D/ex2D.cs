// Stand-in for the ex2D sprite plugin: a sprite's size and its camera's height. No drawing.
using UnityEngine;

public class exSprite : MonoBehaviour {
	public Camera renderCamera;
	public bool customSize;
	public float width, height;
	// The current element of the sprite's atlas, set by the scene
	public Element element;

	public class Element {
		public Rect trimRect;
	}

	public Element GetCurrentElement () {
		return element;
	}
}

public class exPixelPerfectCamera : MonoBehaviour {
	public float height;
}
