using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Admob : MonoBehaviour {

    public static Admob instance;
    public string ad_banner_id;
    public string ad_interstitial_id;
    public string ad_banner_ios_id;
    public string ad_interstitial_ios_id;
    public string[] banner_levels;
    public string[] interstitial_levels;
    public bool use_banners;

    private BannerView bannerView;
    private InterstitialAd interstitial;

    public int first_after;
    public int then_every;
    private int views_count;


	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
        instance = this;

#if UNITY_ANDROID
        if (use_banners) {
            // create banner
            bannerView = new BannerView(ad_banner_id, AdSize.Banner, AdPosition.Bottom);
            // request and load banner
            AdRequest request_banner = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
            bannerView.LoadAd(request_banner);
        }
        // create interstitial
        interstitial = new InterstitialAd(ad_interstitial_id);

        // request and load interstitial
        AdRequest request_interstitial = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request_interstitial);

        interstitial.OnAdClosed += HandleAdClosed;
#elif UNITY_IPHONE
        if (use_banners) {
            // create banner
            bannerView = new BannerView(ad_banner_ios_id, AdSize.Banner, AdPosition.Bottom);
            // request and load banner
            AdRequest request_banner = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
            bannerView.LoadAd(request_banner);
        }
        // create interstitial
        interstitial = new InterstitialAd(ad_interstitial_ios_id);
        // request and load interstitial
        AdRequest request_interstitial = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request_interstitial);

        interstitial.OnAdClosed += HandleAdClosed;
#endif
    }

    public void HandleAdClosed(object sender, EventArgs args) {
        AdRequest request_interstitial = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request_interstitial);
    }


	
	// Update is called once per frame
	void Update () {
	
	}

    public void LoadInterstitial() {
        AdRequest request_interstitial = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request_interstitial);
    }

    public void ShowInterstitial() {
        if (first_after == 0) {
            if (views_count == 0) {
                if (interstitial.IsLoaded()) {
                    interstitial.Show();
                    views_count = then_every;
                }
            } else {
                views_count--;
            }
        } else {
            first_after--;
        }
    }

    private void OnLevelWasLoaded(int level) {
        if (use_banners) {
            if (IsOnList(SceneManager.GetActiveScene().name, banner_levels)) {
                bannerView.Show();
            } else {
                bannerView.Hide();
            }
        }
        if (IsOnList(SceneManager.GetActiveScene().name, interstitial_levels)) {
            ShowInterstitial();
        }
    }

    private void OnApplicationQuit() {
        if(use_banners)
            bannerView.Destroy();
    }

    private bool IsOnList(string str, string[] list) {
        bool ret = false;
        foreach(string level in list) {
            if (level.Equals(str))
                ret = true;
        }
        return ret;
    }
}
