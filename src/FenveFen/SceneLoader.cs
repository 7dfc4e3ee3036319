/*
 * Runs every scene change as one persistent loader. SwitchToScene either loads the target at once
 * or fades a full-screen image to opaque with DOTween, loads the scene, waits until it is active
 * and fades back out. While the screen is covered, onScreenObscured records the target, releases
 * audio streams, tries a fullscreen ad and may offer a rate dialog. The small banner is placed for
 * the target scene only once the interstitial closes, or at once if none was shown. in_transition
 * stays set from the switch until CompleteTransition, so a second switch during that time is
 * ignored. SceneLoaderSettings holds the per-scene ad and rating rules it reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

namespace FenveFen{

    public class SceneLoader : MonoBehaviour {
        /// <summary>
        /// Set by the first Awake; other scripts such as SwitchBackToScene reach the loader through
        /// it.
        /// </summary>
        public static SceneLoader Instance;

        /// <summary>
        /// Default means "use transition_method"; Awake ensures that field itself is never Default,
        /// so SwitchToScene always resolves to Tween or None.
        /// </summary>
        public enum TransitionMethod { Default, Tween, None }
        enum AnalyticsEvents { StartApplication, CloseApplication, LogScreen }

        /// <summary>
        /// Kept because OnInterClosed receives no arguments yet must know which scene's banner
        /// layout to apply.
        /// </summary>
        Scenes _target_scene;

        /// <summary>
        /// Set at the start of SwitchToScene and cleared only by CompleteTransition after the new
        /// scene is active and any fade-out ends.
        /// </summary>
        bool in_transition;

        public GameObject loading_screen;
        public GameObject fadeScreen;
        Image fade_image;

        public bool splash_transition = true;
        public List<Scenes> splash_scenes = new List<Scenes>();

        public Scenes first_scene = Scenes.MainMenu;
        public Scenes push_scene = Scenes.Push;
        public float splash_duration = 2f;

        public float transition_duration = 1f;
        public TransitionMethod transition_method = TransitionMethod.Tween;

        void Awake () {

            // Only the first instance is registered and kept across scene loads; a later copy is destroyed.
            if (!Instance)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);

                // fadeScreen must carry an Image; it is the overlay that every Tween transition
                // fades.
                fade_image = fadeScreen.GetComponent<Image>();

                if (transition_method == TransitionMethod.Default)
                    transition_method = TransitionMethod.Tween;
            }
            else Destroy(gameObject);
        }

        void OnEnable()
        {
            // Paired with OnDisable so the static events stop calling this loader once it is
            // disabled or destroyed.
            ManagerGoogle.OnInterstitialShown += ShowLoadingScreen;
            ManagerGoogle.OnInterstitialClosed += OnInterClosed;
        }

        void OnDisable()
        {
            ManagerGoogle.OnInterstitialShown -= ShowLoadingScreen;
            ManagerGoogle.OnInterstitialClosed -= OnInterClosed;
        }

        /// <summary>
        /// Start and close events send the enum name as both category and action with value 0;
        /// LogScreen sends only _message as the screen name.
        /// </summary>
        void LogEvent(AnalyticsEvents _event, string _message = "")
        {
            switch (_event) {
                case AnalyticsEvents.StartApplication:
                case AnalyticsEvents.CloseApplication:
                    GoogleAnalytics.Instance.LogEvent(_event.ToString(), _event.ToString(), string.Empty, 0);
                    break;
                case AnalyticsEvents.LogScreen:
                    GoogleAnalytics.Instance.LogScreen(_message);
                    break;
            }
        }

        void Start () {
            splash_transition = true;

            if (splash_transition) StartCoroutine(SplashSequence());
            LogEvent(AnalyticsEvents.StartApplication);
        }

        void ShowRateUs(Scenes current_scene, Scenes target_scene)
        {
            // Offered only when leaving a scene listed in rate_me_after_end for a different one;
            // reloading the same scene shows nothing.
            if (target_scene != current_scene && SceneLoaderSettings.rate_me_after_end.Contains(current_scene))
                RateMePlugin.RateMeModule.Instance.ShowDialogue(true, false);
        }

        void ShowBigBanner(Scenes current_scene)
        {
            bool shown = false;

            if (!SceneLoaderSettings.not_allowed_interstitial.Contains(current_scene))
                shown = ManagerGoogle.Instance.ShowFullscreenBanner();

            // When the scene bars interstitials or ShowFullscreenBanner returns false, no close
            // event will arrive, so the banner is placed directly here.
            if (!shown) OnInterClosed();
        }

        void RepositionBanner(Scenes target_scene)
        {
            // Scenes in not_allowed_small_banner hide it; others use their small_banner_override
            // entry if present, else the default layout.
            bool show_small_banner = !SceneLoaderSettings.not_allowed_small_banner.Contains(target_scene);

            if (show_small_banner)
            {
                AdmobAd.AdLayout adPos = SceneLoaderSettings.small_banner_default_pos;

                if (SceneLoaderSettings.small_banner_override.ContainsKey(target_scene))
                {
                    adPos = SceneLoaderSettings.small_banner_override[target_scene];
                }
                ManagerGoogle.Instance.RepositionSmallBanner(adPos);
                ManagerGoogle.Instance.ShowSmallBanner1();
            }
            else ManagerGoogle.Instance.HideSmallBanner1();
        }

        void CompleteTransition()
        {
            in_transition = false;
        }

        public void ShowLoadingScreen()
        {
        }

        void onScreenObscured(Scenes target_scene)
        {
            // The scene being left is found by parsing the active scene's name into Scenes, so
            // scene names must match enum member names.
            Scenes curScene = Utils.ToEnum<Scenes>(SceneManager.GetActiveScene().name);

            _target_scene = target_scene;

            // Runs before the next scene is loaded, whether or not a fade happened first.
            AudioController.ReleaseStreams();

            ShowBigBanner(curScene);

            ShowRateUs(curScene, target_scene);

            
        }

        void OnInterClosed()
        {
            Debug.Log("OnInterCLosed");
            RepositionBanner(_target_scene);
        }

        /// <summary>
        /// Instant path: obscured-screen work, then the load, then a coroutine that clears
        /// in_transition once the new scene is active.
        /// </summary>
        void LoadScene(Scenes scene_to_load)
        {
            string scene = scene_to_load.ToString();
            
            onScreenObscured(scene_to_load);            

            SceneManager.LoadScene(scene);
            StartCoroutine(WaitForTransitionComplete(scene)); 
        }

        public void OnApplicationQuit()
        {
            PlayerPrefs.Save();

			LogEvent(AnalyticsEvents.CloseApplication);
        }

        IEnumerator SplashSequence()
        {
            // A switch made while the previous transition runs is dropped, so each next switch
            // waits for it to end.
            for (int i = 0; i < splash_scenes.Count; i++)
            {
                SwitchToScene(splash_scenes[i], TransitionMethod.Default);
                yield return new WaitForSeconds(splash_duration);
                while (IsLoadingLevel()) yield return null;
            }

            // After the splash list, the push scene replaces first_scene when the push service
            // reports news.
            SwitchToScene(ObtavelPushService.AreNewsAvailable() ? push_scene : first_scene);
        }


        public bool IsLoadingLevel()
        {
            return in_transition;
        }
				
		/// <summary>
		/// override_duration below zero (default -1) means use transition_duration; passing 0.5
		/// fades 0.5 seconds to opaque and 0.5 back.
		/// </summary>
		public void SwitchToScene(Scenes target_scene, TransitionMethod method = TransitionMethod.Default, float override_duration = -1){
			if(!IsLoadingLevel()){
				in_transition = true;
				
				if(method == TransitionMethod.Default)
					method = transition_method;
				
				float duration = override_duration < 0 ? transition_duration : override_duration;

                // Logged before the load begins, with the target's enum name as the screen name.
                LogEvent(AnalyticsEvents.LogScreen, target_scene.ToString());

				switch(method){
                    case TransitionMethod.None:
                        LoadScene(target_scene);
                        break;

					case TransitionMethod.Tween:						
						StartTransition(target_scene, fade_image, duration);						
						break;                                    
				}
			}
		}
		
        /// <summary>
        /// open=false activates the image and fades it to opaque; open=true fades it to clear and
        /// deactivates it before the callback. SetUpdate(true) runs the tween on unscaled time, so
        /// a zero timeScale doesn't stall it.
        /// </summary>
        public static void SceneTransition(bool open, TweenCallback callback, Image fade_image, float fadeTime)
        {
            if (open)
            {                
                TweenCallback m_tCallBack = delegate()
                {
                    fade_image.gameObject.SetActive(false);
                    if (callback != null) callback();
                };

                fade_image.DOFade(0, fadeTime).OnComplete(m_tCallBack).SetUpdate(true);
            }
            else
            {
                fade_image.gameObject.SetActive(true);
                fade_image.DOFade(1, fadeTime).OnComplete(callback).SetUpdate(true);
            }
        }

        public void StartTransition(Scenes scene_to_load, Image fade_image, float transition_duration)
        {
            string scene = scene_to_load.ToString();
            if (fade_image != null)
            {
                TweenCallback StartLayout = delegate()
                {                    
                    SceneManager.LoadScene(scene);
                    StartCoroutine(WaitForTransitionComplete(scene, transition_duration, fade_image)); 
                };

                // Order is fade to opaque, then ads, audio release and rating, then the load, so
                // all of it happens behind a covered screen.
                SceneTransition(false, delegate()
                {
                    onScreenObscured(scene_to_load);
                    StartLayout();
                }, fade_image, transition_duration);
            }
            else
            {       
                Debug.Log("Fade image null");
                                    
            }
        }

        /// <summary>
        /// Polls each frame because LoadScene only takes effect on a later frame; in_transition
        /// stays true through the fade-out and clears in its completion callback.
        /// </summary>
        IEnumerator WaitForTransitionComplete(string level, float transition_duration, Image fade_image)
        {
            while (SceneManager.GetActiveScene().name != level) yield return null;

            SceneTransition(true, delegate()
            {                
                CompleteTransition();
            }, fade_image, transition_duration);
        }

        IEnumerator WaitForTransitionComplete(string level)
        {
            while (SceneManager.GetActiveScene().name != level) yield return null;
            
            CompleteTransition();
		}        
    }

    /// <summary>
    /// Static per-scene rules read by SceneLoader; edits take effect from the next switch.
    /// </summary>
    public static class SceneLoaderSettings
    {
        #region Banner
        public static AdmobAd.AdLayout small_banner_default_pos = AdmobAd.AdLayout.Bottom_Centered;

        /// <summary>
        /// Empty unless filled elsewhere; an entry gives that target scene its own banner layout.
        /// </summary>
        public static Dictionary<Scenes, AdmobAd.AdLayout> small_banner_override = new Dictionary<Scenes, AdmobAd.AdLayout>();

        public static List<Scenes> not_allowed_small_banner = new List<Scenes>() 
        {   
            Scenes.OBTAVEL_Splash, 
            Scenes.Push,
			Scenes.MainMenu
        };

        /// <summary>
        /// Checked against the scene being left, not the target.
        /// </summary>
        public static List<Scenes> not_allowed_interstitial = new List<Scenes>() 
        { 
            Scenes.InitScene, 
            Scenes.OBTAVEL_Splash,
            Scenes.Push        
        };
        #endregion

        #region Rate Me
        /// <summary>
        /// Leaving any scene listed here for another scene triggers the rate dialog.
        /// </summary>
        public static List<Scenes> rate_me_after_end = new List<Scenes>()
        {
            Scenes.Scene
        };
        #endregion
    }   
	
}
