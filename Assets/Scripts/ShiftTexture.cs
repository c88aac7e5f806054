using UnityEngine;

//Esto es para usar en el inspector una lista desplegable con las opciones
[System.Serializable]
public enum ScrollDirection {
	LeftToRight,
	DownToUp,
	LeftToRightAndDownToUp
}

[System.Serializable]
public class ShiftTexture : MonoBehaviour {
	
	
	//Variables
	public ScrollDirection direction;

	//Sirve para el sentido de la textura aunque el movimiento se defina al revés
	public bool reverse;

	//Ralentización
	public float damping;


	private Material mat;

	public ShiftTexture(){
		
		// With the default of 1 the offset moves one texture unit per second.
		damping = 1;
	}
	
	// Use this for initialization
	public virtual void  Start (){
	
		//cogemos el renderer del componente
		Renderer rend = null;
		// Reading rend.material gives this object its own material instance, so scrolling does not
		// move other objects that share the material.
		rend = (Renderer) GetComponent(typeof(Renderer));
		
		//mat es variable privada así que no salen en el inspector pero asignamos el material en uso
		mat = rend.material;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		// At damping 1 and 60 fps each frame shifts the offset by about 0.0167 units.
		float s = 0f;
		
		if(mat != null){
		
			//El sentido de la textura
			s = damping * Time.deltaTime;
		
			//Utilizamos cada opción de la lista como si fuera un switch y asignamos o incrementamos cada offset del material
			Vector2 offset = mat.mainTextureOffset;
			// Offsets are always decreased, whichever direction is chosen.
			switch(direction){
				case ScrollDirection.LeftToRight:
					offset.x -= s;
				break;
				case ScrollDirection.DownToUp:
					offset.y -= s;
				break;
				case ScrollDirection.LeftToRightAndDownToUp:
					offset.x -= s;
					offset.y -= s;
				break;
			}
			mat.mainTextureOffset = offset;
		}
	
	}
	
	public virtual void  Main (){}
}
