/*
 * Drives the level-select character. It sits at the waypoint for DataPool's currentLevelId, slides
 * to a new waypoint on Left or Right, and jumps into the chosen level on Enter. Left and Right do
 * not change currentLevelId; they move to PosList at its present value, so the caller must set the
 * new id first. CanChange locks input from the start of a move until Idle runs ChangeTime later.
 * Level markers, watercolor groups and background music all follow the current id, and Start
 * registers this object with StartUp and the level-select UI.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class Select_Cat : MonoBehaviour
{
    public Animator anim;
    public Transform core;
    public Transform[] PosList;
    public GameObject smoke;
    public float ChangeTime = 0.5f;
    public float TurnTime = 0.15f;
    public bool CanChange = true;

    public SelectLevelItem[] levelItem;
    public List<WaterColorGroup> colorGroupList = new List<WaterColorGroup>();
    private List<Object> preloadlist = new List<Object>();
    public GameObject colorgroup;
    void Awake()
    {
        HideSmoke();
        // Collects every WaterColorGroup under colorgroup once; LoadData and each move recolor
        // through this list.
        colorGroupList.AddRange(colorgroup.GetComponentsInChildren<WaterColorGroup>());
        
    }


    void Start()
    {
        StartUp.Me.cat = this;
        StartUp.Me.UI_SelectLevel.GetComponent<SelectLevelUI>().cat = this;
        StartUp.Me.title.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
        // Runs after 0.8 seconds; the title shown just above is closed at the end of LoadData.
        Invoke("LoadData",0.8f);
       

    }

    public void LoadData()
    {
        for (int i = 0; i < colorGroupList.Count; i++)
        {
            colorGroupList[i].ChangeColor(Singleton<DataPool>.me.currentLevelId);
        }

        // Leaves only the current level's marker active and skips null slots in levelItem.
        for (int i = 0; i < levelItem.Length; i++)
        {
            if (levelItem[i]!=null)
            {
                if (i == Singleton<DataPool>.me.currentLevelId)
                {
                    if (!levelItem[i].gameObject.activeInHierarchy)
                    {
                        levelItem[i].gameObject.SetActive(true);
                    }
                    
                }
                else
                {
                    if (levelItem[i].gameObject.activeInHierarchy)
                    {
                        levelItem[i].gameObject.SetActive(false);
                    }
                    
                }
            }

        }
        PreLoad();
        // Ids up to 8 use the id itself as the bgm index, so id 3 plays bgm[3]; higher ids are
        // mapped through GetBGMID.
        if (Singleton<DataPool>.me.currentLevelId > 8)
        {
            StartUp.Me.PlayerBgm(Singleton<DataPool>.me.GetBGMID(Singleton<DataPool>.me.currentLevelId));

        }
        else
        {
            StartUp.Me.PlayerBgm(Singleton<DataPool>.me.currentLevelId);
        }
        
        
        StartUp.Me.title.gameObject.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
    }

    public void PreLoad()
    {
        // Warms up shader variants and loads the in-level sounds ahead of entering a level.
        Resources.Load<ShaderVariantCollection>("NewShaderVariants").WarmUp();
        SoundManager.Me.Load("Sound/die");
        SoundManager.Me.Load("Sound/drop");
        SoundManager.Me.Load("Sound/in");
        SoundManager.Me.Load("Sound/jump");
        SoundManager.Me.Load("Sound/jump1");
        SoundManager.Me.Load("Sound/lock");
        SoundManager.Me.Load("Sound/pickstar");
    }

    public void OnEnable()
    {
      
        // Snaps to the current waypoint without tweening; currentLevelId must be within PosList.
        transform.position = PosList[Singleton<DataPool>.me.currentLevelId].position; 
        
        StartUp.Me.UI_SelectLevel.SetActive(true);
        CanChange = true;
        anim.SetTrigger("idle");
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Timeline from the call: the jump sound plays at 1.2 s. At 1.87 s the flare shows and the
    /// model hides, matching the BGM fade and the marker's scale animation. The level loads at 2.45
    /// s. CanChange stays false throughout, so Left and Right are ignored.
    /// </summary>
    public void Enter()
    {
        SoundManager.Me.StopBgmFade(1.87f);
        CanChange = false;
        anim.SetTrigger("jump");
        if (levelItem[Singleton<DataPool>.me.currentLevelId] != null)
        {
            levelItem[Singleton<DataPool>.me.currentLevelId].Enter();
        }
        Invoke("EnterGame",2.45f);
        Invoke("Hide",1.87f);
        Invoke("JumpSound",1.2f);
    }

    public void JumpSound()
    {
        SoundManager.Me.Play("Sound/jump",Camera.main.transform.position);
    }

    public void EnterGame()
    {
       

        StartUp.Me.LoadScene(Singleton<DataPool>.me.currentLevelId);
        // Reports the level id, as text, as a mission start.
        LorvivioGameSdk.OnBegin(Singleton<DataPool>.me.currentLevelId.ToString());
         StartUp.Me.ShowBanner();
    }

    public void Hide()
    {

        GUtil.InstancePrefab("Effect/Flare_Enter", transform.position+new Vector3(0,4,2));
        SoundManager.Me.Play("Sound/in", Camera.main.transform.position); 
        core.gameObject.SetActive(false);
    }

    public void Left()
    {
       
        if (!CanChange)
             return;
        CanChange = false;
        PlaySmoke();
        // Cancelling first stops a smoke stop left over from an earlier move from cutting this
        // smoke short, so the smoke ends ChangeTime after the latest move.
        CancelInvoke("HideSmoke");
        Invoke("HideSmoke",ChangeTime);
        // Faces 270 degrees for a move left; Right uses 90, and Idle turns back to 180.
        core.DORotateQuaternion(Quaternion.Euler(0,270,0),TurnTime);
        anim.SetTrigger("move");
        // A linear move over ChangeTime, the same delay as Idle, so input unlocks as the character
        // arrives.
        transform.DOMove(PosList[Singleton<DataPool>.me.currentLevelId].position,ChangeTime).SetEase(Ease.Linear);
        Invoke("Idle",ChangeTime);
        for (int i = 0; i < colorGroupList.Count; i++)
        {
            colorGroupList[i].TurnColor(Singleton<DataPool>.me.currentLevelId);
        }
        if (Singleton<DataPool>.me.currentLevelId > 8)
        {
            StartUp.Me.PlayerBgm(Singleton<DataPool>.me.GetBGMID(Singleton<DataPool>.me.currentLevelId));
        }
        else
        {
            StartUp.Me.PlayerBgm(Singleton<DataPool>.me.currentLevelId);
        }
        
        // The destination marker appears at once; Idle hides the others when the move ends.
        if (levelItem[Singleton<DataPool>.me.currentLevelId] != null)
        {
            levelItem[Singleton<DataPool>.me.currentLevelId].gameObject.SetActive(true);
        }
        
    }

    public void PlaySmoke()
    {
        smoke.GetComponent<ParticleSystem>().Play();
    }

    public void HideSmoke()
    {
        smoke.GetComponent<ParticleSystem>().Stop();
    }

    public void Right()
    {

        if (!CanChange)
            return;
        CanChange = false;
        PlaySmoke();
        CancelInvoke("HideSmoke");
        Invoke("HideSmoke", ChangeTime);
        core.DORotateQuaternion(Quaternion.Euler(0, 90, 0), TurnTime);
        anim.SetTrigger("move");
        transform.DOMove(PosList[Singleton<DataPool>.me.currentLevelId].position, ChangeTime).SetEase(Ease.Linear);
        Invoke("Idle", ChangeTime);
        for (int i = 0; i < colorGroupList.Count; i++)
        {
            colorGroupList[i].TurnColor(Singleton<DataPool>.me.currentLevelId);
        }
        if (Singleton<DataPool>.me.currentLevelId > 8)
        {
            StartUp.Me.PlayerBgm(Singleton<DataPool>.me.GetBGMID(Singleton<DataPool>.me.currentLevelId));

        }
        else
        {
            StartUp.Me.PlayerBgm(Singleton<DataPool>.me.currentLevelId);
        }
       
        if (levelItem[Singleton<DataPool>.me.currentLevelId]!=null)
        {
            levelItem[Singleton<DataPool>.me.currentLevelId].gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Unlocks input, returns to the idle pose and leaves only the current level's marker active.
    /// </summary>
    public void Idle() 
    {
        core.DORotateQuaternion(Quaternion.Euler(0, 180, 0), TurnTime);
        CanChange = true;
        anim.SetTrigger("idle");
        for (int i = 0; i < levelItem.Length; i++)
        {
            if (levelItem[i] != null)
            {
                if (i == Singleton<DataPool>.me.currentLevelId)
                {
                    if (!levelItem[i].gameObject.activeInHierarchy)
                    {
                        levelItem[i].gameObject.SetActive(true);
                    }

                }
                else
                {
                    if (levelItem[i].gameObject.activeInHierarchy)
                    {
                        levelItem[i].gameObject.SetActive(false);
                    }

                }
            }

        }


    }
   

}
