/*
 * Sizes and positions a sprite or mesh so it spans the screen width, height or both. Update picks
 * one path: with an exSprite attached, the sprite's width and height are set from the render
 * camera's exPixelPerfectCamera height and the screen aspect. Without one, the mesh's bounds are
 * compared with the main camera's top-right world point to get a local scale, and the object is
 * then placed vertically by alignment. In a built player the component disables itself after one
 * Update, so the layout is computed once per enable.
 */
using UnityEngine;

public enum ImageStretchEnum {
	None,
	FitWidth,
	FitHeight,
	FitWidthAndHeight,
};

public enum ImageAlignmentEnum {
	Center, Top, Bottom
};

[ExecuteInEditMode]
public class ImageStretch : MonoBehaviour {
	public ImageStretchEnum mode;
	public bool maintainAspectRatio;
	public ImageAlignmentEnum alignment;
	public bool customScale;
	public float x, y;
	public GameObject target;
	
	private exSprite sprite;
	private Transform trans;
	private MeshFilter filter;
	public bool zAsVertical = true;
	
	/// <summary>
	/// A null sprite here makes Update take the mesh path.
	/// </summary>
	void Awake () {
		sprite = GetComponent( typeof( exSprite ) ) as exSprite;
		trans = transform;
	}
	
	void Update () {
		if (sprite != null) {
			SpriteUpdate();
		} else {
			PlaneUpdate();
		}
		// In the editor it keeps recomputing every frame, since the class runs in edit mode.
		if(!Application.isEditor) this.enabled = false;
	}

	void SpriteUpdate () {
		exPixelPerfectCamera pixelPerfect = sprite.renderCamera.GetComponent(typeof( exPixelPerfectCamera )) as exPixelPerfectCamera;
		// In None mode no size is written below, so the sprite keeps its own size.
		sprite.customSize = !(mode == ImageStretchEnum.None);
		switch (mode) {
			case ImageStretchEnum.FitWidth :
				// Camera height times screen aspect, rounded up; e.g. height 320 at 1024x768 gives
				// ceil(426.67) = 427.
				sprite.width = Mathf.CeilToInt(pixelPerfect.height * ((float)Screen.width / (float)Screen.height));
				sprite.height = sprite.GetCurrentElement().trimRect.height;
				break;
			case ImageStretchEnum.FitHeight :
				sprite.width = sprite.GetCurrentElement().trimRect.width;
				sprite.height = pixelPerfect.height;
				break;
			case ImageStretchEnum.FitWidthAndHeight :
				sprite.width = Mathf.CeilToInt(pixelPerfect.height * ((float)Screen.width / (float)Screen.height));
				sprite.height = pixelPerfect.height;
				break;
		}
	}
	
	void PlaneUpdate () {
		// The filter is found once and reused; a set target changes where it is searched.
		if (filter == null) {
			if (target != null) {
				filter = target.GetComponentInChildren( typeof( MeshFilter ) ) as MeshFilter;
			} else {
				filter = GetComponentInChildren( typeof( MeshFilter ) ) as MeshFilter;
			}
		}
		
		Vector3 scale;
		// Scale = maxRange / extents stretches the mesh's half-size to the viewport's top-right
		// edge.
		Vector3 maxRange = Camera.main.ViewportToWorldPoint( Vector3.one );
		Vector3 extends = filter.sharedMesh.bounds.extents;
		Vector3 pos;
		
		Texture texture = filter.GetComponent<Renderer>().sharedMaterial.mainTexture;
		scale = Vector3.one;
		if (texture != null) {
			switch (mode) {
				case ImageStretchEnum.FitWidth :
					scale.x = maxRange.x / extends.x;
					if(maintainAspectRatio){
						// Keeps the texture aspect; e.g. scale.x 4 with a 512x256 texture gives
						// scale.y ceil(2) = 2.
						scale.y = Mathf.CeilToInt(scale.x * ((float)texture.height / (float)texture.width));
					} else {
						// With zAsVertical the mesh's z extent stands for its height, as for a
						// mesh lying in the XZ plane.
						scale.y = maxRange.y / ((zAsVertical) ? (extends.z) : (extends.y));
						scale.y = Mathf.CeilToInt(scale.y * ((float)texture.height / (float)Screen.height));
					}
					scale = new Vector3(scale.x, scale.y, 1);
					break;
				case ImageStretchEnum.FitHeight :
					scale.y = maxRange.y / ((zAsVertical) ? (extends.z) : (extends.y));
					if(maintainAspectRatio){
						scale.x = Mathf.CeilToInt(scale.y * ((float)texture.width / (float)texture.height));
					} else {
						scale.x = maxRange.x / extends.x;
						scale.x = Mathf.CeilToInt(scale.x * ((float)texture.width / (float)Screen.width));
					}
					scale = new Vector3(scale.x, scale.y, 1);
					break;
				case ImageStretchEnum.FitWidthAndHeight :
					if (maintainAspectRatio){
						// Fits the axis with the larger world range and derives the other from the
						// texture aspect.
						if (maxRange.x > maxRange.y) {
							scale.x = maxRange.x / extends.x;
							scale.y = Mathf.CeilToInt(scale.x * ((float)texture.height / (float)texture.width));
						} else {
							scale.y = maxRange.y / ((zAsVertical) ? (extends.z) : (extends.y));
							scale.x = Mathf.CeilToInt(scale.y * ((float)texture.width / (float)texture.height));
						}
						scale = new Vector3(scale.x, scale.y, 1);
					} else {
						scale = new Vector3(maxRange.x / extends.x, maxRange.y / ((zAsVertical) ? (extends.z) : (extends.y)), 1 );
					}
					break;
			}
		}
		
		pos = trans.position;
		// x is always recentred to 0; z is left as it was.
		pos.x = 0;
		
		if (customScale) {
			scale.x *= x;
			scale.y *= y;
		}
		
		switch (alignment) {
			case ImageAlignmentEnum.Top :
				// Puts the scaled half-height flush with the top edge; e.g. maxRange.y 5, scale.y
				// 2, extent 1 gives 3.
				pos.y = maxRange.y - scale.y * ((zAsVertical) ? (extends.z) : (extends.y));
				break;
			case ImageAlignmentEnum.Bottom :
				pos.y = -maxRange.y + scale.y * ((zAsVertical) ? (extends.z) : (extends.y));
				break;
			default :
				pos.y = 0;
				break;
		}
		
		trans.position = pos;
		trans.localScale = scale;
	}
}
