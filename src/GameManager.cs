/*
 * Acts as the central singleton that survives scene loads. It holds the current level statically,
 * routes every level change through the scene named loading, and opens shared panels under the UI
 * canvas through PanelManager. loadLevel sets cur_level and then loads loading. Update notices
 * that scene and, one second later, loads either home or "game" plus the level number. Unlock
 * progress, gold and bought tips are read from PlayerPrefs. Purchases go to PurchaseManager, whose
 * result callback closes the waiting panel through hideWaiting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 游戏管理：关卡、商店、提示、对话等全局入口
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager instance;

    // 当前关卡，122 表示回首页
    public static int cur_level;
    public static bool storeInitOk;
    public static float sceneAnimTime = 0.3f;

    GameObject waitingObj;
    bool isGoOn;

    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "GameManager";
            instance = obj.AddComponent(typeof(GameManager)) as GameManager;
            // 提示表随管理器常驻
            obj.AddComponent(typeof(GameTIshi));
            DontDestroyOnLoad(obj);
        }
        return instance;
    }

    void Update()
    {
        // loading 场景加载完后继续：进入关卡或回首页
        if (Application.loadedLevelName != "loading")
        {
            // Clearing the flag outside the loading scene lets the next visit start goOn again.
            // Inside that scene, the flag limits Update, which runs every frame, to one coroutine
            // per visit.
            isGoOn = false;
        }
        else if (!isGoOn)
        {
            isGoOn = true;
            StartCoroutine(goOn());
        }
    }

    IEnumerator goOn()
    {
        yield return new WaitForSeconds(1);
        // For example, cur_level 5 loads "game5", while 122 loads home.
        Application.LoadLevelAsync(cur_level == 122 ? "home" : "game" + cur_level);
    }

    public static void UnlockLevel(int level)
    {
        // This only ever raises the stored level. Before any unlock the key is absent, and
        // GetCurLevel then reports 1 by its own default.
        if (level > PlayerPrefs.GetInt("curLevel", 0))
        {
            PlayerPrefs.SetInt("curLevel", level);
        }
    }

    public int GetCurLevel()
    {
        return PlayerPrefs.GetInt("curLevel", 1);
    }

    public int GetIsPassOver()
    {
        return PlayerPrefs.GetInt("IsPassOver", 0);
    }

    public int getGoldCount()
    {
        return PlayerPrefs.GetInt("goldCount", 0);
    }

    public void loadLevel(int level)
    {
        cur_level = level;
        Application.LoadLevelAsync("loading");
    }

    /// <summary>
    /// Canvas_ui is preferred and Canvas is the fallback. When neither exists, the parent is null
    /// and the panel is created at the scene root.
    /// </summary>
    Transform uiRoot()
    {
        GameObject go = GameObject.Find("Canvas_ui");
        if (go == null)
        {
            go = GameObject.Find("Canvas");
        }
        return go == null ? null : go.transform;
    }

    GameObject open(string path)
    {
        return PanelManager.GetInstance().LoadOther(path, uiRoot()) as GameObject;
    }

    public void showStore()
    {
        open("Prefabs/public/storePanel");
    }

    public void showWaiting(float time)
    {
        waitingObj = open("Prefabs/public/waitingPanel");
        // The coroutine destroys this panel after the given time unless hideWaiting destroyed it
        // first. A destroyed object compares equal to null, so the check in waitOver skips it.
        StartCoroutine(waitOver(waitingObj, time));
    }

    IEnumerator waitOver(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        if (go != null)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// 商店回应后关闭等待面板
    /// </summary>
    public void hideWaiting()
    {
        if (waitingObj != null)
        {
            Destroy(waitingObj);
        }
    }

    public void moGame()
    {
        MoreGameManager.GetInstance().DownLoadConfig(moGameOver);
    }

    void moGameOver(bool isOk)
    {
        open(isOk ? "Prefabs/public/moreGamePanel" : "Prefabs/public/noNetPanel");
    }

    public void goToPJ()
    {
        Application.OpenURL("https://store.example/app/review");
    }

    public void reqHelp()
    {
        // 已购买本关提示或全部提示才显示
        if (PlayerPrefs.GetInt("allTips", 0) != 1 && PlayerPrefs.GetInt("tip" + cur_level, 0) != 1)
        {
            // Without a bought tip for this level or all tips, the store opens instead of the tip.
            showStore();
            return;
        }
        GameObject go = open("Prefabs/public/tipPanel");
        // The tip panel prefab must contain a child at root/Text that has a Text component.
        go.transform.Find("root/Text").GetComponent<Text>().text = GameTIshi.getInfo(cur_level);
    }

    public void buyHelp()
    {
        PurchaseManager.GetInstance().Buy("magic_tips2");
    }

    public void buyAllHelp()
    {
        PurchaseManager.GetInstance().Buy("magic_alltips");
    }

    public static void BuyAD()
    {
        PurchaseManager.GetInstance().Buy("magic_ads");
    }

    public void showTalk(int talkID)
    {
        // The dialogue panel is opened first, and then it is told which talk to show.
        open("Prefabs/public/readMessagePanel").GetComponent<readMessagePanel>().showTalk(talkID);
    }
}
