/*
 * Keeps one persistent listener that each frame raises OnKeyPressed for every key in keys_to_check
 * pressed that frame.
 */
using UnityEngine;

public class KeyListener : MonoBehaviour {
    public delegate void Callback(KeyCode key);
    public static event Callback OnKeyPressed;

    public KeyCode[] keys_to_check = { KeyCode.Escape, KeyCode.F12 };
    static KeyListener instance;
	
	void Awake () {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else Destroy(gameObject);
	}
	
	void Update () {
        // Polling is skipped while nobody subscribes.
        if(OnKeyPressed!=null){
            foreach(KeyCode key in keys_to_check){
                if(Input.GetKeyDown(key)) OnKeyPressed(key);
            }
        }       
	    
	}


}
