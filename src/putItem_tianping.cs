/*
 * Runs a two-pan balance. Clicking a pan with an allowed coin selected adds that coin's name to
 * the pan's list, while clicking without one raises clickEvent and returns the oldest coin from
 * that pan. After every change CalculationTP sums both lists and shows the level, left-heavy or
 * right-heavy pose with each placed coin visible. Equal non-zero sums call onOpen and set isOver,
 * after which coins can still be taken out but no more can be put in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//天平，天平初始为平衡，当任意一个指定物品放入天平，任意一侧的金币数量与指定数量相一致时，天平随之变化。
public class putItem_tianping : baseGuizi {

    #region 状态比对及状态转换

    /// <summary>
    /// 使用id指定道具 状态转换动画以及合图加载
    /// </summary>
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;

    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具 = false;

    [Tooltip("使用道具后不销毁道具")]
    public bool isOver = false;

    public bool animPut = false;
    #endregion

    public delegate void EventHandler();

    public event EventHandler clickEvent;

    public event EventHandler cantOPEvent;

    private int state;

    private Transform phRoot;

    private Transform zuoZhongRoot;

    private Transform youZhongRoot;

    /// <summary>
    /// Names are kept in insertion order, and removal takes index 0, so each pan gives coins back
    /// first in, first out.
    /// </summary>
    private ArrayList items_zuo = new ArrayList();

    private ArrayList items_you = new ArrayList();

    private void Start() {
        state = 0;
        phRoot = transform.Find("pinghen");
        zuoZhongRoot = transform.Find("zuozhong");
        youZhongRoot = transform.Find("youzhong");
        // Both pans share Click1, which tells them apart by the clicked object's name, so the
        // children must keep the names click_zuo and click_you.
        EventInterface.AddOnEvent(transform.Find("click_zuo").gameObject, gameObject, "Click1");
        EventInterface.AddOnEvent(transform.Find("click_you").gameObject, gameObject, "Click1");


    }



    //放入金币
    void putGoldName(string fx, string gdName) {
        if (fx == "click_zuo") {
            items_zuo.Add(gdName);
        } else if (fx == "click_you") {
            items_you.Add(gdName);
        }


        CalculationTP();

    }

    //取出金币
    void GetGoldName(Transform fx) {
        if (fx.name == "click_zuo") {
            if (items_zuo.Count > 0) {

                // The coin name goes back through getItem together with the transform at zuo/2
                // under the pan's parent; an empty pan changes nothing before the recount.
                gameSceneManager.instance.getItem(fx.parent.Find("zuo/2"), (string)items_zuo[0], false);
                items_zuo.RemoveAt(0);

            }
        } else if (fx.name == "click_you") {
            if (items_you.Count > 0) {
                gameSceneManager.instance.getItem(fx.parent.Find("you/2"), (string)items_you[0], false);
                items_you.RemoveAt(0);
            }
        }

        CalculationTP();
    }

    //计算金币差异 并且切换动画
    void CalculationTP() {
        int value1 = 0;
        int value2 = 0;
        // Weights come from the exact coin names g2_jinbi1 to g2_jinbi4, worth 1 to 4; any other
        // name counts 0. For example, left [g2_jinbi4] against right [g2_jinbi1, g2_jinbi2] gives
        // 4 > 3 and shows zuoZhongRoot.
        foreach (string obj in items_zuo) {
            if (obj == "g2_jinbi1") {
                value1 += 1;
            } else if (obj == "g2_jinbi2") {
                value1 += 2;
            } else if (obj == "g2_jinbi3") {
                value1 += 3;
            } else if (obj == "g2_jinbi4") {
                value1 += 4;
            }
        }

        foreach (string obj in items_you) {
            if (obj == "g2_jinbi1") {
                value2 += 1;
            } else if (obj == "g2_jinbi2") {
                value2 += 2;
            } else if (obj == "g2_jinbi3") {
                value2 += 3;
            } else if (obj == "g2_jinbi4") {
                value2 += 4;
            }
        }

        // All poses and their coin children are hidden first, so exactly one pose is visible after
        // the branch below.
        intRoot(phRoot);
        intRoot(zuoZhongRoot);
        intRoot(youZhongRoot);

        // Empty pans show the level pose without counting as solved, which is why this case
        // returns before the equality test.
        if (value1 == 0 && value2 == 0) {
            phRoot.gameObject.SetActive(true);

            return;
        }

        // Example: left [g2_jinbi3] and right [g2_jinbi1, g2_jinbi2] both total 3, which completes
        // the puzzle.
        if (value1 == value2) {
            showPH();
            return;
        } else if (value1 > value2) {
            putGold(zuoZhongRoot);
        } else if (value1 < value2) {
            putGold(youZhongRoot);
        }

    }

    //天平持平
    void showPH() {
        putGold(phRoot);

        //状态改变 天平完成
        onOpen();
        isOver = true;
    }

    void showAnim(Transform tr) {
        tr.gameObject.SetActive(true);

    }

    //数值不同时侧翻
    void putGold(Transform trRoot) {

        trRoot.gameObject.SetActive(true);
        Transform zuoObj = trRoot.Find("zuo");
        Transform youObj = trRoot.Find("you");

        // Children 1 to 4 under zuo and you stand for the coin kinds, so two coins of the same
        // kind light the same child once.
        foreach (string obj in items_zuo) {
            if (obj == "g2_jinbi1") {
                showAnim(zuoObj.Find("1"));
            } else if (obj == "g2_jinbi2") {
                showAnim(zuoObj.Find("2"));
            } else if (obj == "g2_jinbi3") {
                showAnim(zuoObj.Find("3"));
            } else if (obj == "g2_jinbi4") {
                showAnim(zuoObj.Find("4"));
            }
        }

        foreach (string obj in items_you) {
            if (obj == "g2_jinbi1") {
                showAnim(youObj.Find("1"));
            } else if (obj == "g2_jinbi2") {
                showAnim(youObj.Find("2"));
            } else if (obj == "g2_jinbi3") {
                showAnim(youObj.Find("3"));
            } else if (obj == "g2_jinbi4") {
                showAnim(youObj.Find("4"));
            }
        }




    }

    void intRoot(Transform trRoot) {

        trRoot.gameObject.SetActive(false);
        Transform zuoObj = trRoot.Find("zuo");
        Transform youObj = trRoot.Find("you");

        for (int i = 0; i < zuoObj.childCount; i++) {
            zuoObj.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < youObj.childCount; i++) {
            youObj.GetChild(i).gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 播放动画期间 海鸥不能点
    /// </summary>
    /// <returns></returns>
    bool canUseItem() {
        Transform panel = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(panel, checkbool1)) {
            return false;
        }

        return true;
    }

    public void Click1(GameObject go) {

        Transform fx = go.transform;

        GameObject obj = gameSceneManager.instance.GetSelectOBJ();

        //关于道具规则判断
        if (obj != null) {
            // Membership is tested as useItems containing the item name, so a useItems value such
            // as "g2_jinbi1,g2_jinbi3" admits those two coins.
            if (useItems.Contains(obj.name)) {
                // Once the pans balance, a matching coin is no longer placed; the click falls
                // through to clickEvent and takes a coin out of the pan instead.
                if (isOver == false) {
                    
                    audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                    putGoldName(fx.name, obj.name);
                    if (不销毁道具 == false) {
                        gameSceneManager.instance.useItem(obj.name, true);
                    }
                    if (callUseItemMethod!=string.Empty)
                    {
                        CallObj.gameObject.SendMessage(callUseItemMethod, obj.name);
                    }
                    GameInfoDataManager.GetInstance().ChangePutItemState(obj.name, true);

                    return;
                }

            }
        }
        if (clickEvent != null)
            clickEvent();


        //取出道具
        GetGoldName(fx);

    }
}
