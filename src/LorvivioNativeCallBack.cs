/*
 * Handles ad, payment and quit results as public methods on a GameObject named LorvivioNative,
 * created by InitLorvivioCallBack and kept across scene loads. Video-ad end states hide the
 * purchase loading panel, and a completed rewarded video adds ten lives. Payment results go to
 * StartUp's purchase handlers, and a quit confirmation exits the app. The other handlers only log.
 */
using UnityEngine;

public class LorvivioNativeCallBack: MonoBehaviour {
    private static LorvivioNativeCallBack _ins;
    /// <summary>
    /// Builds the receiver through InitLorvivioCallBack on the first call and returns that same one
    /// afterwards.
    /// </summary>
    public static LorvivioNativeCallBack Ins(){
        if(_ins==null){
            _ins = InitLorvivioCallBack();
        }
        return _ins;
    }

	public static LorvivioNativeCallBack InitLorvivioCallBack(){
		GameObject callback=new GameObject ();
		
		LorvivioNativeCallBack lorvivioCallBack=callback.AddComponent<LorvivioNativeCallBack> ();
		lorvivioCallBack.Init ();
		DontDestroyOnLoad (callback);
        return lorvivioCallBack;
		
	}
	
	void OnGUI(){
	}

	public void Init(){
		this.name = "LorvivioNative";
	}

	void Start () {
	}


	public void OnVideoAdReady() {
		
		Debug.Log ("OnVideoAdReady");
	}
	
	public void OnVideoAdFailed(string errMsg) {
		
		Debug.Log ("OnVideoAdFailed:"+errMsg);
        StartUp.Me.UI_BuyLoading.SetActive(false);

    }
	
	public void OnVideoAdPlayStart() {
		
		Debug.Log ("OnVideoAdPlayStart");
        StartUp.Me.UI_BuyLoading.SetActive(false);

    }
	
	/// <summary>
	/// Lives grow by 10 only when reward is exactly the string true; any other text, including
	/// True, grants nothing.
	/// </summary>
	public void OnVideoAdPlayComplete(string reward) { // reward: true false
        if (reward == "true")
        {
            Singleton<DataPool>.me.LifeNumber = Singleton<DataPool>.me.LifeNumber + 10;
        }
		
		Debug.Log ("OnVideoAdPlayComplete");
        StartUp.Me.UI_BuyLoading.SetActive(false);
    }
	
	public void OnVideoAdClick() {
		
		Debug.Log ("OnVideoAdClick");
	}
	
	public void OnVideoAdPlayFailed(string msg) { // 不进行奖励
		
		Debug.Log ("OnVideoAdPlayFailed");
        StartUp.Me.UI_BuyLoading.SetActive(false);

    }
	
	public void OnVideoAdClose() {
		Debug.Log ("OnVideoAdClose");
        StartUp.Me.UI_BuyLoading.SetActive(false);

    }
	
	public void OnInsertAdReady() {
		
		Debug.Log ("OnInsertAdReady");
	}
	
	public void OnInsertAdShow() {
		
		Debug.Log ("OnInsertAdShow");
	}
	
	public void OnInsertAdFailed(string errMsg) {
		
		Debug.Log ("OnInsertAdFailed:"+errMsg);
	}
	
	public void OnInsertAdClick() {
		
		Debug.Log ("OnInsertAdClick");
	}
	
	public void OnInsertAdClose() {
		
		Debug.Log ("OnInsertAdClose");
	}

	public void OnBannerAdShow() {
		
		Debug.Log ("OnBannerAdShow");
	}
	
	public void OnBannerAdClick() {
		
		Debug.Log ("OnBannerAdClick");
	}
	
	public void OnBannerAdFailed(string errMsg) {
		
		Debug.Log ("OnBannerAdFailed:"+ errMsg);
	}
	
	/// <summary>
	/// Any status other than exactly true, including an empty string, is treated as a failed
	/// purchase.
	/// </summary>
	public void OnPayFinish(string status){
		if (status == "true")
			StartUp.Me.ProcessPurchase ();
		else
			StartUp.Me.OnPurchaseFailed ();
	}
	public void OnRepairPayFinish(string pid){
	}

	public void OnQuitCallBack(string status){
		// Any other status leaves the game running.
		if (status == "true")
			Application.Quit ();
	}
	public void OnRewardCodeBack(string reward){
	}
}
