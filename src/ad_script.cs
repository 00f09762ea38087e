/*
 * Lazy global accessor: the first request creates a game object named ad_script carrying the ad
 * component and stores that component in instance, and later calls return the same component while
 * instance stays set.
 */
using UnityEngine;

/// <summary>
/// 广告插屏
/// </summary>
public class ad_script : MonoBehaviour {
    //全局唯一
    public static GoogleMobileAdsDemoScript instance = null;
    // Use this for initialization
    void Start () {
    }
    public static GoogleMobileAdsDemoScript GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "ad_script";
            instance = obj.AddComponent(typeof(GoogleMobileAdsDemoScript)) as GoogleMobileAdsDemoScript;
        }
        return instance;
    }
}
