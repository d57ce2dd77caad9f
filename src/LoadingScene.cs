/*
 * Boot scene script. Start hides the animation objects, shows the loading object and begins
 * loading the "main" scene asynchronously, then asks the ad plugin to preload banner and
 * interstitial ads.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour {

	public static LoadingScene self;

	public AudioClip bgAudio;

	public GameObject movieObj;					//开机动画对象
	public GameObject aniObj;					//开机动画2对象
	public GameObject loadingObj;				//加载界面对象
	
	
	// Use this for initialization
	void Awake() {
		self = this;
	}

	void Start () {
		loadingObj.SetActive(false);
		aniObj.SetActive(false);
		Loading();
		
		Debug.Log ("preload ad");
		Adunion4Unity.Instance.preloadBannerAd();
		Adunion4Unity.Instance.preloadInterstitialAd();
	}

	public void Loading() {
		Data.Self.BootAnimation = true;
		movieObj.SetActive(false);
		if(loadingObj)
			loadingObj.SetActive(true);
		Application.LoadLevelAsync("main");	
	}

}
