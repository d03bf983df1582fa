/*
 * Game controller reached through StartUp.Me, which creates a StartUpAuto object if no instance
 * has set itself yet. On startup it caps the resolution, keeps itself and DontDestoryList across
 * scenes, loads the level-select scene and initializes the native SDK. On each scene load it
 * decides whether play can start or the out-of-lives panel must show. It wraps ad and purchase
 * calls to LorvivioGameSdk, and the purchase results come back through ProcessPurchase and
 * OnPurchaseFailed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class StartUp : MonoBehaviour {
    public Font ChineseFont;
    public Font EnglishFont;
    public Font WeiYuFont;
    public bool Is_UI_TutorialShow=true;
    private static StartUp me;
    public static StartUp Me
    {
        get
        {
            if (me==null)
            {
                me=new GameObject("StartUpAuto").AddComponent<StartUp>();
            }
            return me;
        }

    }

    public GameObject UI_Clear;
    public GameObject UI_Win;
    public GameObject[] DontDestoryList;
    public GameObject UI_Playing;
    public GameObject UI_GetBall;
    public GameObject UI_UnLock;
    public DebugUI UI_Debug;
    public GameObject UI_Tutorial;
    public GameObject UI_Setting;
    public GameObject UI_BuyLoading;
    public GameObject UI_Language;
    public GameObject UI_Credits;
    public GameObject UI_AdNoteLoad;
    public GameObject UI_BuyDone;
    public GameObject UI_BuyFail;
    public GameCenterManager gameCenter;
    public TitleUI title;
    public AudioClip[] bgm;
    public AudioSource ad;
    public Select_Cat cat;
    private bool IsCanTouch;
    public UnityEngine.UI.Button Btn_ad;
    public float ScreenWidth;
    public float ScreenHeight;

    public void ScreenDebug(string str)
    {
        // Does nothing in the Windows editor; on other platforms the text goes to the debug panel.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        UI_Debug.Add(str);
    }

    void Awake ()
    {
        ScreenWidth = Screen.width;
        ScreenHeight=Screen.height;
        me = this;
        Application.targetFrameRate = 60;
        // Screens taller than 1334 are scaled to 1334 high with the width kept in proportion,
        // using integer math: 1440x2560 gives 1440*1334/2560 = 750.
        if (Screen.height>1334)
        {
            float width = Screen.width*1334/ Screen.height;
            ScreenWidth = width;
            ScreenHeight = 1334;
            Screen.SetResolution((int)width,1334,true);
            
        }
        // Overrides the inspector value, so the tutorial always shows at launch.
        Is_UI_TutorialShow = true;
        UI_Tutorial.SetActive(true);
       
        Singleton<LanguageMap>.me.Init();
    }

	

	public void Restart()
    {
        LoadScene(Singleton<DataPool>.me.currentLevelId);
        
    }

    public void LoadScene(int levelID)
    {
        // Clears HideManager before the scene changes. Scene names are s plus the id, so level 3
        // loads s3.
        HideManager.Me.Clear();
        Singleton<DataPool>.me.currentLevelId = levelID;
        SceneManager.LoadScene("s" + levelID);
    }

	void Start () {

        Singleton<DataPool>.me.UpdateStarNumber();


        // Kept alive so Me and the listed objects survive every scene load.
        DontDestroyOnLoad(gameObject);
        if (DontDestoryList!=null)
        {
            for (int i = 0; i < DontDestoryList.Length; i++)
            {
                DontDestroyOnLoad(DontDestoryList[i]);
            }
            
        }
       

        
        Singleton<DataPool>.me.SetAfter8LevelBGMID();
        SceneManager.LoadSceneAsync("chose_test");
		// The native SDK is initialized only after the level-select load has started, and that
		// load finishes asynchronously.
		LorvivioGameSdk.Init ();
    }


    public void CallBack_GetBallAd()
    {
        Me.ScreenDebug("CallBack_GetBallAd");
        // Adds one refill's worth of lives and refreshes the get-ball panel if it is on screen.
        Singleton<DataPool>.me.LifeNumber += Singleton<DataPool>.me.AutoLifeNumber;
       
        if (UI_GetBall.activeInHierarchy)
        {
            UI_GetBall.GetComponent<GetBallUI>().AddBall();
        }
    }
    public void CallBack_EnterLevelAd()
    {
        Me.ScreenDebug("CallBack_EnterLevelAd");
        UI_UnLock.GetComponent<UnLockUI>().AdUnlockCallBack();
    }

    public void CallBack_GetMaxBall()
    {
        Me.ScreenDebug("CallBack_GetMaxBall");
        Invoke("HideBuyLoadingUI",2);
        Me.UI_BuyLoading.GetComponent<BuyLoading>().SetText(26);
        UI_Clear.GetComponent<ClearUI>().Btn_Restart.SetActive(true);
        UI_Clear.GetComponent<ClearUI>().Btn_GetBall.SetActive(false);
    }

    public void HideBuyLoadingUI()
    {
        Me.UI_BuyLoading.SetActive(false);
    }

	void Update () {
        if (Input.GetKeyDown(KeyCode.F))
        {
            Debug.Log(Singleton<DataPool>.me.IsMaxLife);
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            ScreenDebug("fffff");
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only asks the SDK to quit; the app exits when OnQuitCallBack later receives true.
            LorvivioGameSdk.Quit();
        }
    }

    void OnLevelWasLoaded(int level)
    {

        // Nothing happens while the level-select panel is active; the lives check applies only
        // when it is not.
        if (UI_SelectLevel.activeInHierarchy)
        {
            return;
        }
        if (Singleton<DataPool>.me.LifeNumber <=0 && !Singleton<DataPool>.me.IsMaxLife)
        {
            // With no lives and no max-life purchase, lives reset to AutoLifeNumber once
            // AutoLifeSecond seconds have passed since LastClearBall. With 600 s, a clear 700 s
            // ago refills, while one 300 s ago shows the get-ball panel.
            if (Singleton<DataPool>.me.LastClearBall.Add(new System.TimeSpan(0, 0, Singleton<DataPool>.me.AutoLifeSecond)) < System.DateTime.Now)
            {
                Singleton<DataPool>.me.LifeNumber = Singleton<DataPool>.me.AutoLifeNumber;
                StartGame();
            }
            else
            {
                UI_GetBall.SetActive(true);
               
            }
        }
        else
        {
            StartGame();
        }
        
    }

    void StartGame()
    {
        IsCanTouch = true;
        if (Is_UI_TutorialShow)
        {
            UI_Tutorial.SetActive(true);
        }
        UI_Playing.SetActive(true);
       
    }

    public void ToSelectLevel()
    {
        UI_GetBall.SetActive(false);
        UI_Playing.SetActive(false);
        UI_Clear.SetActive(false);
        UI_Win.SetActive(false);
		// Leaving a level reports it as failed with cause exit.
		LorvivioGameSdk.OnFailed(Singleton<DataPool>.me.currentLevelId.ToString(), "exit"); 

        SceneManager.LoadSceneAsync("chose_test");
    }

    public void EnterGame()
    {
        
        Me.UI_SelectLevel.SetActive(false);
        cat.Enter();
        ShowBanner();
    }

    public void OpenLeaderBoard()
    {
        gameCenter.ViewLeaderboard();
    }

    public void OpenAchievements()
    {
        gameCenter.ViewAchievements();
    }

    void OnPlayerConnected()
    {
        Debug.Log("Player Connected");
    }

    void OnPlayerDisconnected()
    {
        Debug.Log("Player Disconnected");
    }

    public void OpenSetting()
    {
        UI_Setting.SetActive(true);
    }

    public void CloseAfterBuy()
    {
    }

    public void Get10Life()
    {
        // When offline, nothing happens and the loading panel stays hidden.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        UI_BuyLoading.SetActive(true);
        ShowVideoForTenLife();

    }

    /// <summary>
    /// Players marked IsMaxLife see no ads; the show calls return early for them. HideBanner
    /// still closes a banner shown before the purchase.
    /// </summary>
    public void ShowBanner()
    {
        if (Singleton<DataPool>.me.IsMaxLife)
            return;
        LorvivioGameSdk.ShowBannerAd(100000001);
    }
    public void HideBanner()
    {
        LorvivioGameSdk.HideBannerAd(100000001);
    }
    public void ShowChaping()
    {
        if (Singleton<DataPool>.me.IsMaxLife)
            return;
        LorvivioGameSdk.ShowInsertAd(100000002);
    }
    public void ShowVideoForTenLife()
    {
        if (Singleton<DataPool>.me.IsMaxLife)
            return;
        LorvivioGameSdk.ShowVideoAd(100000003);
    }
    public void ShowVideoForDemoLevel()
    {
    }
    public void HideAdNotLoadPage()
    {
        UI_AdNoteLoad.SetActive(false);
    }

    public void HideUI_BuyDone()
    {
        UI_BuyDone.SetActive(false);
    }
    public void HideUI_BuyFail()
    {
        UI_BuyFail.SetActive(false);
    }

    public void OnPurchaseFailed()
    {
        Me.UI_BuyLoading.SetActive(false);
        Me.UI_BuyFail.SetActive(true);
        
        
    }
    public void ProcessPurchase()
    {
        // Setting IsMaxLife turns later ad show calls into no-ops; the max-life button in settings
        // is hidden.
        Singleton<DataPool>.me.IsMaxLife = true;
        Me.UI_BuyLoading.SetActive(false);
        Me.UI_BuyDone.SetActive(true);
        UI_Setting.GetComponent<SettingUI>().Btn_Max.SetActive(false);
    }

    public void OnPurchaseClicked()
    {
        UI_BuyLoading.SetActive(true);
        LorvivioGameSdk.PayMoney(1);
    }
  
    public GameObject UI_SelectLevel;

    /// <summary>
    /// id indexes bgm directly, so it must be within that array.
    /// </summary>
    public void PlayerBgm(int id)
    {
        ad.Stop();
        ad.clip = bgm[id];
        ad.Play();
    }
}
