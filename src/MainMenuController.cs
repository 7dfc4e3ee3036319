/*
 * Starts the background music track named by BackMusic when this object starts.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	private string BackMusic = "GameBackground";

	void Start()
	{
		AudioController.PlayMusic (BackMusic);
	}

	void Update()
	{

	}
}
