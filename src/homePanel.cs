/*
 * Home screen controller. Start sets the static instance, resets a saved level flag, requests an
 * interstitial through ad_script, makes sure the game, panel, save-data and purchase managers
 * exist, unlocks level 1, finds its buttons and shows the gold count. Every button goes through
 * one Click handler, which compares the tapped transform with each field and starts the level,
 * opens the store or a panel, restores purchases, clears saved data or opens a link. The main
 * music starts one second later through a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

/// <summary>
/// 游戏的首页
/// </summary>
public class homePanel : MonoBehaviour {
    //定义单例，服务于场景中的各个模块
    public static homePanel instance;

    /// <summary>
    /// start_btn, removeAd_btn, reBuy_btn, MoreGame_btn, dianZan_btn, root and text1 come only from
    /// the inspector; the other button fields are overwritten by path lookups in Start.
    /// </summary>
    public Transform start_btn;
    public Transform removeAd_btn;//去除广告
    public Transform reBuy_btn;
    public Transform MoreGame_btn;//更多游戏
    public Transform dianZan_btn;//留评
    public Transform root;
    public Transform voice_btn;
    public Transform about_btn;
    public Transform shop_Btn;
    public Transform jieshao_btn;
	public Transform addGold_btn;

	public Transform weiboBtn;
	public Transform faceBookBtn;
    public Text text1;
    public Text text2;
    public Text goldText;//测试用的金币显示

    public static bool isOpen = false;
    void Start () {
        instance = this;
        //去除关数修改的错误
        if (GameManager.GetInstance().GetIsPassOver() != 0)
        {
            PlayerPrefs.SetInt("IsPassOver", 0);
        }

        ad_script.GetInstance().RequestInter();
        GameManager.GetInstance();
        // Level 1 is unlocked on every start.
        GameManager.UnlockLevel(1);
        PanelManager.GetInstance();
        GameInfoDataManager.GetInstance();
        voice_btn = transform.Find("root/voice_btn");
        shop_Btn = transform.Find("root/Store_btn");
        jieshao_btn = transform.Find("root/jieshao_btn");
        addGold_btn = transform.Find("root/Gold/add");
        goldText = transform.Find("root/Gold/Text").GetComponent<Text>();
        upDataGold();
        about_btn = transform.Find("root/about_btn");
		weiboBtn = transform.Find("root/weibo_btn");
		faceBookBtn = transform.Find("root/facebook_btn");

		// Each button is registered with this object and the handler name "Click" as a string, so
		// Click must keep its name and its GameObject parameter.
		EventInterface.AddOnEvent(start_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(removeAd_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(reBuy_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(MoreGame_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(dianZan_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(voice_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(shop_Btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(jieshao_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(addGold_btn.gameObject, gameObject, "Click");
        EventInterface.AddOnEvent(about_btn.gameObject, gameObject, "Click");
		EventInterface.AddOnEvent(weiboBtn.gameObject, gameObject, "Click");
		EventInterface.AddOnEvent(faceBookBtn.gameObject, gameObject, "Click");

		PurchaseManager.GetInstance();
        // If the store finished initialising before this screen loaded, the remove-ad button is
        // shown now.
        if (GameManager.storeInitOk)
        {
            storeIsInitOk();
        }

        // Chinese systems keep text1 as it is set in the scene; every other language gets the
        // English restore label.
        switch (Application.systemLanguage.ToString()) {
            case "ChineseSimplified":
			case "Chinese":
			case "ChineseTraditional":
                break;
            default:
                text1.text = "Restore purchase";
                break;
        }

        StartCoroutine(playMainMusic());
    }

    public void upDataGold()
    {
        // The gold count is turned into text by concatenating it with an empty string.
        goldText.text = GameManager.GetInstance().getGoldCount() + string.Empty;
    }

    void initInventory()
    {
        string dontDestoryItem = GameInfoDataManager.GetInstance().GetAllDontDestoryInventory();
        print(dontDestoryItem);
        string[] arr = dontDestoryItem.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] != string.Empty)
            {
                uiManager.instance.initAddItem(arr[i]);
            }
        }
    }

    IEnumerator playMainMusic()
    {
        yield return new WaitForSeconds(1);
        audioManager.GetInstance().PlayMainMuisc("music/mainMusic");
    }

    /// <summary>
    /// 显示首页
    /// </summary>
    public void show() {
        root.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏该页面
    /// </summary>
    public void hied() {
        root.gameObject.SetActive(false);
    }

    public void storeIsInitOk()
    {
        removeAd_btn.gameObject.SetActive(true);
    }

    IEnumerator UploadConfig() {
        yield return new WaitForSeconds(0.1f);

        WWW www = new WWW("http://config.example/getgameinfo.php?gameid=622");
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            isOpen = false;
        }
        else
        {
            print(www.text);
            cofigInfo ConfigData = cofigInfo.CreateFromJSON(www.text);
            print(ConfigData.state);
            print(ConfigData.comment);
            if(ConfigData.state==1 && ConfigData.comment == 1)
            {
                isOpen = true;
            }
        }

    }
    /// <summary>
    /// 功能 打开推荐
    /// </summary>
    /// <param name="isOk"></param>
    void callbc(bool isOk) {
        if (isOk) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/moreGamePanel", transform);
        }
    }

    /// <summary>
    /// 功能：处理首页按钮事件
    /// </summary>
    public void Click(GameObject go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform tr = go.transform;

        if (tr == start_btn) {
            // Starts whichever level GameManager reports as current.
            GameManager.GetInstance().loadLevel(GameManager.GetInstance().GetCurLevel());
		} else if (tr == removeAd_btn) {
            GameManager.GetInstance().showStore();
		}
		else if (tr == MoreGame_btn) {
			GameManager.GetInstance ().moGame ();
		}
		else if (tr == dianZan_btn) {
			GameManager.GetInstance().goToPJ();
        }
        else if (tr == reBuy_btn) {
            // A waiting indicator is shown before the restore call begins.
            GameManager.GetInstance().showWaiting(30);
            PurchaseManager.GetInstance().Restore();
        } else if (tr == voice_btn) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        } else if (tr == about_btn) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/aboutPanel", transform);
        } else if (tr == shop_Btn || tr == addGold_btn) {
            PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
        } else if (tr==jieshao_btn) {
            // This button deletes every key saved in PlayerPrefs.
            PlayerPrefs.DeleteAll();
        }
		else if (tr == faceBookBtn) {

			// Opens an external page in the system browser.
			Application.OpenURL ("https://www.facebook.com/rentadorgame/");
		}
		else if (tr == weiboBtn) {
			Application.OpenURL ("http://weibo.com/rentador22");
		}
    }
}

/// <summary>
/// Shape of a JSON reply with integer state and comment fields; JsonUtility fills public fields by
/// matching names and leaves absent fields at 0.
/// </summary>
public class cofigInfo
{
    public int state;
    public int comment;

    public static cofigInfo CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<cofigInfo>(jsonString);
    }
}
