using UnityEngine;

public class C_MoveSea : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Aligns the left edge of the sea with the screen's bottom-left corner in world space, keeping
	/// its y and z.
	/// </summary>
	public void StartSea(){
		transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x, transform.position.y, transform.position.z);
	}
}
