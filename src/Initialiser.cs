/*
 * Runs startup setup in Awake: optional no-sleep screen, settings, audio streams on this object,
 * languages, then DOTween sized for 200 tweens and 10 sequences.
 */
using UnityEngine;
using pooling;
using DG.Tweening;

public class Initialiser : MonoBehaviour {
	
	public bool dont_sleep = false;

	void Awake () {
		if (dont_sleep) Screen.sleepTimeout = SleepTimeout.NeverSleep;
		GameSettings.UpdateSettings();
		AudioController.InitStreams(gameObject);		
		Languages.Init();
		
		DOTween.Init(true, true, LogBehaviour.Verbose).SetCapacity(200, 10);
		

	}

    void ClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Warning: player prefs cleared");
    }
	
}
