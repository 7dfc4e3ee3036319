using UnityEngine;
using GooglePlusAndroid;
using AdmobAdLib;
using pooling;

public class ManagerGoogle : MonoBehaviour 
{

    float last_time;
    float bannertime = 40;
	public static ManagerGoogle Instance;

    public delegate void Callback();
    public static event Callback OnAdsDisabled;
    public static event Callback OnInterstitialShown;    
    public static event Callback OnInterstitialClosed;
    
    

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else Destroy(gameObject);
    }

    public void OnEnable()
    {
        AdmobAdAgent.OnDismissScreenInterstitial += OnFullscreenbannerClosed;
    }

    public void OnDisable()
    {
        AdmobAdAgent.OnDismissScreenInterstitial -= OnFullscreenbannerClosed;
    }

    void UpdateBannerTime(float val)
    {
        bannertime = val;
    }

    public void ResetLastTime()
    {
        last_time = Time.time;
    }

	void Start()
    {
        Init();		
	}

    public void Init()
    {
#if UNITY_ANDROID
        BillingManager.Instance.MapSKU();
        
        BillingManager.Instance.Init();

        AdmobManager.Instance.Init();
#endif
    }

    public void InitFacebook()
    {
    }

    void FacebookPost()
    {
    }

    public void FacebookButton()
    {
    }

    public bool IsAdmobDisabled()
    {
        return AdmobManager.Instance.isAdvertsDisabled;
    }

    public void LoadInterstitialAd()
    {
        AdmobManager.Instance.LoadBanner(false);
    }

    public bool ShowFullscreenBanner()
    {
        if (IsAdmobDisabled()) return false;

        float curtime = Time.time;

        if (curtime - last_time >= bannertime)
        {
            bool exe = AdmobManager.Instance.ShowInterstitial();

            if (exe)
			{
				last_time = curtime;			

				if (OnInterstitialShown != null) OnInterstitialShown();
			}

            return exe;
        }

        return false;
    }

    public void OnFullscreenbannerClosed()
    {
		if (OnInterstitialClosed != null) OnInterstitialClosed();
    }

    public void HideSmallBanner1()
    {
        AdmobManager.Instance.HideBanner();
    }

    public void ShowSmallBanner1()
    {
        if (IsAdmobDisabled()) return;
        AdmobManager.Instance.ShowBanner();
    }

    public void RepositionSmallBanner(AdmobAd.AdLayout layout)
    {
        if (IsAdmobDisabled()) return;

        if (AdmobManager.Instance.BannerAdPosition != layout)
        {
            AdmobManager.Instance.RepositionBanner(layout);
        }
    }

    public void DisableAdmob()
    {
        AdmobManager.Instance.DisableAllAds();
        if (OnAdsDisabled != null) OnAdsDisabled();
    }
}
