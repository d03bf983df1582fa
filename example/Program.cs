// The start: it does the engine's part and no more. It builds the scenes in code, with the
// inspector references that Unity would set, runs frames, and turns typed lines into waits, keys,
// clicks and native messages.
using System;
using System.Globalization;
using System.Linq;
using com.lorvivio.natives;
using UnityEngine;
using UnityEngine.UI;

Scenes.Open();
string line;
// Engine.quit is checked before each read, so no line is read after Application.Quit.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Scenes.Do(line);
}

public static class Scenes
{
    // A fresh world: the host's settings, the game's data, and the startup scene.
    public static void Open()
    {
        Engine.Reset();
        // The data and the texts are replaced before LevelCount is read below, so a rerun starts
        // again with five lives and no stars.
        Singleton<DataPool>.me = new DataPool();
        Singleton<LanguageMap>.me = new LanguageMap();
        Statistics.calls.Clear();
        // With paid false, every payment answers unpaid until something sets paid again.
        LorvivioSdk.paid = false;
        // The order of adding gives the build indices: startup is 0, chose_test is 1 and level i
        // is i + 2, so s0 reports 2 to OnLevelWasLoaded.
        Engine.Scenes.Add("startup", StartupScene);
        Engine.Scenes.Add("chose_test", SelectScene);
        for (int i = 0; i < Singleton<DataPool>.me.LevelCount; i++)
        {
            Engine.Scenes.Add("s" + i, LevelScene);
        }
        // Reset goes first: it marks every old object dead and empties the scene table, so a
        // second Open does not make the Scenes.Add calls below throw on duplicate names.
        Engine.Open("startup");
    }

    public static void Do(string line)
    {
        // The first word is the command and the rest are its arguments, with runs of spaces
        // collapsed; a blank line returns before it is echoed.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        Engine.Say("> " + line);
        switch (w[0])
        {
            case "wait":
                // Whole frames run until the given seconds are covered, so wait 1 steps about 60
                // frames of 1/60 s, and a quit stops it early.
                for (float t = 0; t < float.Parse(w[1], CultureInfo.InvariantCulture) && !Engine.quit; t += Engine.dt) Engine.Frame();
                break;
            case "key":
                // The key reads as pressed for exactly one frame and is then cleared; a name that
                // is not a KeyCode throws before any frame runs.
                Engine.key = Enum.Parse<KeyCode>(w[1]);
                Engine.Frame();
                Engine.key = null;
                break;
            case "send":
                // Find sees only active objects, so a hidden panel is reported as missing.
                GameObject target = GameObject.Find(w[1]);
                if (target == null) Engine.Say("no object " + w[1]);
                else target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "net":
                Engine.reachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
        }
    }

    /// <summary>
    /// Builders run while Engine.loading is set, so SetActive(false) here neither prints nor wakes
    /// anything.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    static void StartupScene()
    {
        GameObject go = Make("StartUp");
        StartUp s = go.AddComponent<StartUp>();
        GameObject canvas = Make("Canvas");
        s.DontDestoryList = new[] { canvas };
        // Each public GameObject field of StartUp whose name starts with UI_ gets an inactive
        // child of the canvas, and the lines below rely on these fields being filled first.
        foreach (var f in typeof(StartUp).GetFields().Where(f => f.Name.StartsWith("UI_") && f.FieldType == typeof(GameObject)))
        {
            f.SetValue(s, Make(f.Name, canvas, false));
        }
        // UI_Debug is typed DebugUI, so the reflection above skips it and it is built by hand.
        GameObject debug = Make("UI_Debug", canvas, false);
        debug.AddComponent<Text>();
        s.UI_Debug = debug.AddComponent<DebugUI>();
        ClearUI clear = s.UI_Clear.AddComponent<ClearUI>();
        clear.Btn_Restart = Make("Btn_Restart", s.UI_Clear, false);
        clear.Btn_GetBall = Make("Btn_GetBall", s.UI_Clear);
        s.UI_GetBall.AddComponent<Text>();
        s.UI_GetBall.AddComponent<GetBallUI>();
        s.UI_UnLock.AddComponent<UnLockUI>();
        s.UI_Setting.AddComponent<SettingUI>().Btn_Max = Make("Btn_Max", s.UI_Setting);
        s.UI_BuyLoading.AddComponent<Text>();
        s.UI_BuyLoading.AddComponent<BuyLoading>();
        s.UI_SelectLevel.AddComponent<SelectLevelUI>();
        s.title = Make("title", canvas).AddComponent<TitleUI>();
        s.title.view = Make("TitleText", s.title.gameObject, false);
        s.Btn_ad = Make("Btn_ad", canvas).AddComponent<Button>();
        s.gameCenter = go.AddComponent<GameCenterManager>();
        s.ad = go.AddComponent<AudioSource>();
        // The nine clips, bgm0 to bgm8, match the values that Random.Range(0, 9) can give in
        // SetAfter8LevelBGMID.
        s.bgm = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "bgm" + i }).ToArray();
    }

    static void SelectScene()
    {
        int count = Singleton<DataPool>.me.LevelCount;
        GameObject cat = Make("Cat");
        Select_Cat sc = cat.AddComponent<Select_Cat>();
        sc.core = Make("core", cat).transform;
        sc.anim = sc.core.gameObject.AddComponent<Animator>();
        sc.smoke = Make("smoke", cat);
        sc.smoke.AddComponent<ParticleSystem>();
        sc.PosList = new Transform[count];
        sc.levelItem = new SelectLevelItem[count];
        sc.colorgroup = Make("colorgroup");
        for (int i = 0; i < count; i++)
        {
            sc.PosList[i] = Make("Pos" + i).transform;
            // Level positions lie 4 units apart on x, so Pos3 sits at x = 12.
            sc.PosList[i].position = new Vector3(4 * i, 0, 0);
            SelectLevelItem item = Make("Item" + i, null, false).AddComponent<SelectLevelItem>();
            item.animRot = Make("rot", item.gameObject).AddComponent<Animator>();
            item.animScale = Make("scale", item.gameObject).AddComponent<Animator>();
            sc.levelItem[i] = item;
        }
        for (int i = 0; i < 2; i++)
        {
            WaterColorGroup group = Make("water" + i, sc.colorgroup).AddComponent<WaterColorGroup>();
            // In group i, level l gets red l/count and green i, so with 12 levels, level 6 in
            // group 1 is (0.5, 1, 1).
            group.colors = Enumerable.Range(0, count).Select(l => new Color(l / (float)count, i, 1)).ToArray();
            Make("surface", group.gameObject).AddComponent<Renderer>();
        }
        Make("Main Camera").AddComponent<Camera>();
    }

    static void LevelScene()
    {
        Make("Player").AddComponent<Player>();
        GameObject camera = Make("PlayerCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<PlayerCamera>();
        for (int i = 1; i <= 3; i++)
        {
            // The stars get Ids 1 to 3, and Player.OnStarEnter records them per level.
            Make("Star" + i).AddComponent<Star>().Id = i;
        }
    }
}
