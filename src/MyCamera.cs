/*
 * Caps the frame rate at 60 and sets the orthographic size from the background sprite's pixel
 * height; Awake stores the GUILayer in GameData.gLayer.
 */
using UnityEngine;

[System.Serializable]
public class MyCamera : MonoBehaviour
{
	private float fadeSpeed = 0.5f;
	private float alpha = 1.0f;
	private float fadeDir = 1;
	private float camDirect = 0.0f;
	public SpriteRenderer bg;
	public MyCamera (){
	}

	public virtual void Awake ()
	{
		Debug.Log("set GUILayer.");
		GameData.gLayer = GetComponent ( typeof(GUILayer) ) as GUILayer ;
	}

	public virtual void Start ()
	{
		Application.targetFrameRate = 60;
		alpha = 1;
		Debug.Log( ( bg.bounds.max.y - bg.bounds.min.y) * 100 );
		Debug.Log ( bg.sprite.rect.height );
		// Orthographic size is half the view height in units; dividing the pixel height by 2 and
		// by 100 assumes 100 pixels per unit, so 1136 px gives 5.68.
		camera.orthographicSize = bg.sprite.rect.height / 2 / 100; 
	}
	// 背景為pixel per perfect
	public virtual void SetCameraPixelPerfect ()
	{
		Debug.Log( ( bg.bounds.max.y - bg.bounds.min.y) * 100 );
		Debug.Log ( bg.sprite.rect.height );
		camera.orthographicSize = bg.sprite.rect.height / 2 / 100;
	}
}
