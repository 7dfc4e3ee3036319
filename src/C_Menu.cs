/*
 * Drives the title menu. Each left click becomes a physics raycast from the main camera, and the
 * tag of the hit collider picks the action. Pressing play fades the screen in the Blackout
 * coroutine, and only then swaps the menu object for the game view, starts the next location and
 * plays game music. The back button reverses this: it restores the play button's saved position
 * and the menu music, then offers a rate dialog or an interstitial ad. Music and sound effects go
 * through the C_Music component in mc_music.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using RateMePlugin;

public class C_Menu : MonoBehaviour {

	private Ray m_Ray;
	private RaycastHit m_RayCast;
	private GameObject m_Button;
	private bool m_ButtonPress;
	public GameObject mh_View;
	public GameObject mh_Menu;
	public C_Music mc_music;
	public bool m_isMenu;
	public Transform mh_ButPlay;
	private Vector3 m_StartButPlay;
	/// <summary>
	/// Static, so the time the menu started can be read without a reference to this component.
	/// </summary>
	public static float m_time;
	public Transform reclamapanel;
	// Use this for initialization
	void Start () {
		m_time = Time.time;
		GoogleAnalytics.Instance.LogScreen("menu");
		m_ButtonPress = false;
		mh_View.SetActive(false);
		mh_Menu.SetActive(true);
		// Saved so the back button can undo the play button's animation by restoring this local
		// position.
		m_StartButPlay = mh_ButPlay.localPosition;
		m_isMenu = true;
		mc_music.PlayLocation(1);
		reclamapanel.position = new Vector3 (-0.818f, -0.84f, 0);
        ManagerGoogle.Instance.HideSmallBanner1();
    }

	public void f_BuyAdMob () {
		// Stores 0 under the "admob" preference key; nothing in this component reads it back.
		PlayerPrefs.SetInt ("admob", 0);
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{

			if (!m_ButtonPress)
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// Only the first collider within 500 world units along the ray is considered.
				if (Physics.Raycast(ray, out m_RayCast, 500))
				{

					// m_isMenu is cleared in this branch, so more taps on the play button during
					// the fade cannot start a second Blackout.
					if (m_isMenu && m_RayCast.collider.CompareTag ("ButtonPlay"))
					{
						GoogleAnalytics.Instance.LogScreen("game");
						reclamapanel.position = new Vector3 (-0.818f, -0.84f, 0);
						m_isMenu = false;
						mh_ButPlay.gameObject.GetComponent<Animation>().Play();
						mc_music.PlayAction(3);
						StartCoroutine(Blackout(false));
					}
					if (m_RayCast.collider.CompareTag ("ButtonStudio")) {
						Application.OpenURL ("http://www.studio.example/");
						mc_music.PlayAction(4);
					}
					if (m_RayCast.collider.CompareTag ("ButtonMusicOn")) {
						GetComponent<C_Music>().ChangeSound(false);
						mc_music.PlayAction(4);
					}
					if (m_RayCast.collider.CompareTag ("ButtonMusicOFF")) {
						GetComponent<C_Music>().ChangeSound(true);
						mc_music.PlayAction(4);
					}
					if (m_RayCast.collider.CompareTag ("ButtonLike")) {
						Application.OpenURL ("market://details?id=com.examplestudio.PuzzleCar");
						mc_music.PlayAction(4);
					}
					if (m_RayCast.collider.CompareTag ("ButtonBuy")) {
						mc_music.PlayAction(4);
					}
					if (m_RayCast.collider.CompareTag ("ButtonQuit")) {
						mc_music.PlayAction(4);
						Application.Quit();
					}
					if (m_RayCast.collider.CompareTag ("ButtonBack")) {
						mc_music.PlayAction(5);
						reclamapanel.position = new Vector3 (-0.818f, -0.84f, 0);
						mc_music.StopLocation();
						mh_View.SetActive(false);
						mh_Menu.SetActive(true);
						GoogleAnalytics.Instance.LogScreen("menu");
						m_isMenu = true;
						mh_ButPlay.localPosition = m_StartButPlay;
						mc_music.PlayLocation(1);
                        ManagerGoogle.Instance.HideSmallBanner1();
                        // The interstitial is shown only when ShowDialogue returns false, so one
                        // return to the menu never triggers both.
                        if (!RateMeModule.Instance.ShowDialogue(true, false))
                            f_StartInter();
                    }
				}	
			}
			m_ButtonPress = false;
		}
	}

	public static void f_StartInter()
    {
        ManagerGoogle.Instance.ShowFullscreenBanner();
	}

	IEnumerator Blackout( bool inverse )
	{
		// Fades the material of the first renderer found under the main camera; going from alpha 0
		// to 1 in steps of 0.02 takes about 50 frames.
		Material tempMaterial = Camera.main.GetComponentInChildren<Renderer>().material;
		Color tempColor = tempMaterial.GetColor("_Color");
		
		if( !inverse )
		{
			while(tempColor.a < 1f)
			{
				yield return new WaitForEndOfFrame();
				tempColor.a = tempColor.a + 0.02f;
				tempMaterial.SetColor("_Color",tempColor);
			} 
			
			// Reached only after alpha reaches 1, so the menu-to-game swap happens at the end of
			// the fade.
			mh_Menu.SetActive(false);
			mh_View.SetActive(true);
			ManagerGoogle.Instance.ShowSmallBanner1();
			transform.GetComponent<C_Game>().NextLocation(); 
			mc_music.PlayLocation(0);
		}
		else if( inverse )
		{
			// Inverse mode only lowers alpha back toward 0 and changes nothing else; the play path
			// calls this with inverse false.
			while(tempColor.a > 0)
			{
				yield return new WaitForEndOfFrame();
				tempColor.a = tempColor.a - 0.02f;
				tempMaterial.SetColor("_Color",tempColor);
			}
		}
	}

}
