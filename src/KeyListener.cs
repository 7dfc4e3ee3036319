using UnityEngine;

public class KeyListener : MonoBehaviour {
    public delegate void Callback(KeyCode key);
    public static event Callback OnKeyPressed;

    public KeyCode[] keys_to_check = { KeyCode.Escape, KeyCode.F12 };
	
	void Awake () {
        DontDestroyOnLoad(this);
	}
	
	void Update () {
        // Keys are only polled when something subscribes. Each listed key fires once, on the frame
        // it goes down.
        if(OnKeyPressed!=null){
            foreach(KeyCode key in keys_to_check){
                if(Input.GetKeyDown(key)) OnKeyPressed(key);
            }
        }       
	    
	}


}
