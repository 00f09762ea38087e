/*
 * Once per second, shows the child Button only while Unity Ads is initialised and ready; at level
 * 0 the button keeps its current state.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class showADMoveImage : MonoBehaviour
{
    private float tick;
    void Start()
    {
        tick = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Resetting tick to 0 drops any time beyond one second.
        tick += Time.deltaTime;
        if (tick >= 1) {
            check();
            tick = 0;
        }
    }

    private void check() {
        if (GameManager.cur_level == 0) {
            return;
        }
        // 检查广告是否初始化完成
        if (Advertisement.isInitialized && Advertisement.IsReady())
        {
            transform.Find("Button").gameObject.SetActive(true);
        }
        else {
            transform.Find("Button").gameObject.SetActive(false);
        }
    }
}
