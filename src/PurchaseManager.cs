/*
 * Connects the game to AppStore through a persistent singleton. Start initializes the store, sets
 * GameManager.storeInitOk, and tells homePanel when it exists. Buy and Restore pass callbacks that
 * first close the waiting panel and then grant products through give, which sets one PlayerPrefs
 * flag per product id.
 */
using UnityEngine;

/// <summary>
/// 内购管理：magic_tips2 本关提示，magic_alltips 全部提示，magic_ads 去广告
/// </summary>
public class PurchaseManager : MonoBehaviour
{
    static PurchaseManager instance;

    public static PurchaseManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "PurchaseManager";
            instance = obj.AddComponent(typeof(PurchaseManager)) as PurchaseManager;
            DontDestroyOnLoad(obj);
        }
        return instance;
    }

    void Start()
    {
        // Start runs before this object's first frame update, so the store is initialized only
        // after GetInstance is first called.
        AppStore.Initialize(initOver);
    }

    void initOver()
    {
        GameManager.storeInitOk = true;
        if (homePanel.instance != null)
        {
            homePanel.instance.storeIsInitOk();
        }
    }

    public string GetPrice(string id)
    {
        return AppStore.GetPrice(id);
    }

    public void Buy(string id)
    {
        AppStore.Purchase(id, buyOver);
    }

    public void Restore()
    {
        AppStore.Restore(restoreOver);
    }

    void buyOver(string id, bool isOk)
    {
        // The waiting panel closes whether or not the purchase succeeded.
        GameManager.GetInstance().hideWaiting();
        if (isOk)
        {
            give(id);
        }
    }

    void restoreOver(string[] ids)
    {
        GameManager.GetInstance().hideWaiting();
        // 本关提示是消耗品，不恢复
        foreach (string id in ids)
        {
            if (id != "magic_tips2")
            {
                give(id);
            }
        }
    }

    void give(string id)
    {
        if (id == "magic_tips2")
        {
            // The flag is keyed by GetCurLevel, the highest unlocked level, so with curLevel 4
            // this sets tip4.
            PlayerPrefs.SetInt("tip" + GameManager.GetInstance().GetCurLevel(), 1);
        }
        else if (id == "magic_alltips")
        {
            PlayerPrefs.SetInt("allTips", 1);
        }
        else if (id == "magic_ads")
        {
            PlayerPrefs.SetInt("noAds", 1);
            if (ad_script.instance != null)
            {
                ad_script.instance.hiedBanner();
            }
        }
        // This writes the flags to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
