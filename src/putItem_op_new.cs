/*
 * Accepts any selected item whose name contains the useItems text. A press on the "click" child
 * then consumes the item unless 不销毁道具 is set, passes its name on through SendMessage and
 * ChangePutItemState, calls onOpen, and sets isOver so later presses are ignored. A press with no
 * selection or a non-matching one does nothing, and GetCanOp returning false raises cantOPEvent
 * without spending the item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class putItem_op_new : baseGuizi {

    Transform click_btn;

    #region 状态比对及状态转换

    /// <summary>
    /// 使用id指定道具 状态转换动画以及合图加载
    /// </summary>
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;

    public int itemCount;

    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具 = false;

    [Tooltip("使用道具后不销毁道具")]
    public bool isOver = false;


    #endregion

    public delegate void EventHandler();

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
                // Substring test on the item name: with useItems set to "key", items named
                // "key_red" and "key_blue" both match.
                if (obj.name.Contains(useItems))
                    {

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
                        // Unity's SendMessage calls the method with this name on each component of
                        // CallObj's game object, passing the item name.
                        CallObj.gameObject.SendMessage(callUseItemMethod, obj.name);
                    }
                    GameInfoDataManager.GetInstance().ChangePutItemState(obj.name, true);


                    onOpen();
                    isOver = true;
                    return;
                }

            }
        }
    }
}
