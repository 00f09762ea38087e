/*
 * Turns the object into a slot that accepts either of two named items. A press on its "click"
 * child with a matching item selected consumes that item and reports it to other objects and to
 * the saved state. It then copies the opened and not-opened settings that belong to that item,
 * calls onOpen, and locks the slot through isOver, after which presses are ignored. A press with
 * no matching selection raises clickEvent, while a match refused by GetCanOp raises cantOPEvent
 * instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class putItem_op_more : baseGuizi {

    Transform click_btn;

    #region 状态比对及状态转换

    /// <summary>
    /// 使用id指定道具 状态转换动画以及合图加载
    /// </summary>
    [Tooltip("使用道具的名字")]
    public string useItem1;
    /// <summary>
    /// 使用id指定道具 状态转换动画以及合图加载
    /// </summary>

    [Tooltip("使用道具的名字")]
    public string useItem2;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;

    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具 = false;

    [Tooltip("使用道具后不销毁道具")]
    public bool isOver = false;

    public string Overed_Dont_Open_guizi1;

    public string Overed_Open_guizi1;

    public string Overed_Dont_Open_guizi2;

    public string Overed_Open_guizi2;

    #endregion

    public delegate void EventHandler();

    public event EventHandler clickEvent;

    public event EventHandler cantOPEvent;

    private void Start() {
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click, "onClick");
        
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


    void Click(Transform tr) {

        if (isOver == true)
            return;
        if (tr == click_btn) {

            GameObject obj = gameSceneManager.instance.GetSelectOBJ();
            if (obj != null)
            {
                // Names must match exactly; if useItem1 and useItem2 are equal, the useItem1
                // branch below is the one taken.
                if ((useItem1 == obj.name)|| (useItem2 == obj.name))
                {

                    // Checked before anything is spent, so a refused attempt leaves the item in
                    // the inventory and isOver false, allowing a retry.
                    if (GetCanOp() == false)
                    {
                        if (cantOPEvent != null)
                            cantOPEvent();
                        return;
                    }

                    //使用了道具 切换动画
                    audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                    if (不销毁道具 == false)
                    {
                        gameSceneManager.instance.useItem(obj.name, true);
                    }
                    if (callUseItemMethod!=string.Empty)
                    {
                        CallObj.gameObject.SendMessage(callUseItemMethod, obj.name);
                    }
                    GameInfoDataManager.GetInstance().ChangePutItemState(obj.name, true);


                    // These assignments must come before onOpen so it reads the pair for the item
                    // just used; for example, selecting useItem2 copies Overed_Dont_Open_guizi2
                    // and Overed_Open_guizi2.
                    if (obj.name == useItem1)
                    {
                        Overed_Dont_Open_guizi = Overed_Dont_Open_guizi1;
                        Overed_Open_guizi = Overed_Open_guizi1;
                    }
                    else if (obj.name == useItem2)
                    {
                        Overed_Dont_Open_guizi = Overed_Dont_Open_guizi2;
                        Overed_Open_guizi = Overed_Open_guizi2;
                    }



                    onOpen();
                    isOver = true;
                    return;
                }

            }

            if (clickEvent != null)
                clickEvent();
        }
    }

    /// <summary>
    /// Opens without any item, keeping whichever Overed pair Click last copied, or the inherited
    /// values if Click never matched.
    /// </summary>
    void over(int ID, object obj) {
        onOpen();
        isOver = true;

    }
}
