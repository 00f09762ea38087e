// Stand-in for the mobile ads plugin's wrapper script: shows no ads, only prints what it would do.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    // The ad wrapper lives across scenes, as its banner does.
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void RequestInter()
    {
        Debug.Log("ads: request interstitial");
    }

    public void hiedBanner()
    {
        Debug.Log("ads: hide banner");
    }
}
