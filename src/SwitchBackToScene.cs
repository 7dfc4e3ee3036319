/*
 * While enabled, switches to target_scene when KeyListener reports Escape or when Action is
 * called.
 */
using UnityEngine;
using FenveFen;

public class SwitchBackToScene : MonoBehaviour {

    public Scenes target_scene;

    void OnEnable () {
        KeyListener.OnKeyPressed += ProcessKey;
    }

    void OnDisable()
    {
        KeyListener.OnKeyPressed -= ProcessKey;
    }

    public void ProcessKey(KeyCode key)
    {
        if (key == KeyCode.Escape)
            Action();
    }

	public void Action() {
        SceneLoader.Instance.SwitchToScene(target_scene);
    }
}
