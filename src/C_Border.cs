/*
 * Pins this object to the left or right edge of the main camera's view when it starts. A
 * right-anchored object that is not tagged Button instead starts one sprite width past the right
 * edge and eases in to it.
 */
using UnityEngine;
using System.Collections;

public class C_Border : MonoBehaviour {
	
	/// <summary>
	/// Only MiddleLeft and MiddleRight move the object; any other anchor leaves its position
	/// unchanged.
	/// </summary>
	public TextAnchor me_position;
	
	void Start () 
	{
		if (me_position == TextAnchor.MiddleLeft) 
		{
			transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x,transform.position.y,transform.position.z) ; //левая сторона
		}
		else if (me_position == TextAnchor.MiddleRight) {
			if (transform.CompareTag ("Button")) {
				// Negating the x of the screen's bottom-left corner mirrors it about world x = 0,
				// which is the right edge only while the camera is centred on x = 0.
				transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x * -1f, transform.position.y, transform.position.z); //правая сторона
			} else {
				StartPlashka ();
			}
		}
	}
    
	public void StartPlashka()
	{
		//иницилизация с правой стороны, выходя за пределы камеры с учетом ширины предемта
		Sprite tempSprite = transform.GetComponent<SpriteRenderer> ().sprite;
		// extents.x is half the sprite width, so adding it twice places the object one full width
		// beyond the right edge. This needs a SpriteRenderer with a sprite on this object.
		transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x * -1f + tempSprite.bounds.extents.x*2f, transform.position.y, transform.position.z); 
		StartCoroutine ("MovePlashka");

	}

	IEnumerator MovePlashka()
	{
		//движение до позиции - правый край камеры
		Vector3 FinalPos = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x * -1f, transform.position.y, transform.position.z); 
		// Each Lerp closes about deltaTime*5 of the remaining gap, so the motion slows near the
		// end; the 0.005 threshold and the final snap make it finish.
		while (Vector3.Distance (transform.position, FinalPos) > 0.005f) {
			transform.position = Vector3.Lerp (transform.position,FinalPos,Time.deltaTime*5f);
			yield return null;
		}
		transform.position = FinalPos;
	}

}
