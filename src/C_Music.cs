/*
 * Keeps one source for the background track and one for effects, both silent while OnSound is
 * false, and shows the on or off icon object to match. The menu plays background track 1 in the
 * menu and track 0 in the game, and effects 3 to 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_Music : MonoBehaviour {

	public GameObject mh_MusicOn;
	public GameObject mh_MusicOFF;
	public AudioSource mh_AudioLocation;
	public AudioSource mh_AudioAction;
	public bool OnSound = true;

	public List<AudioClip> ml_FonMusic = new List<AudioClip> ();
	public List<AudioClip> ml_Sound = new List<AudioClip> ();

	// Use this for initialization
	void Start () {
		ChangeSound (true);
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Turning sound on always restarts background track 1, whatever was playing before.
	/// </summary>
	public void ChangeSound (bool OnOFF) {
		OnSound = OnOFF;
		mh_MusicOFF.SetActive(!OnOFF);
		mh_MusicOn.SetActive(OnOFF);
		if (mh_AudioLocation.isPlaying & !OnSound) {
			mh_AudioLocation.Stop();
		} else if (OnSound){
			PlayLocation(1);
		}

	}

	public void PlayLocation(int IndexL) {
		if (OnSound) {
			mh_AudioLocation.clip = ml_FonMusic[IndexL];
			mh_AudioLocation.Play();
		}
	}

	public void StopLocation() {
		if (OnSound) {
			mh_AudioLocation.Stop();
		}
	}

	public void PlayAction(int IndexL) {
		if (OnSound) {
			mh_AudioAction.clip = ml_Sound[IndexL];
			mh_AudioAction.Play();
		}
	}
}
