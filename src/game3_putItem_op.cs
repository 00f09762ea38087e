/*
 * Slot panel for one of three named items. Tapping the click child with a listed item selected
 * shows that item's copy under itemRoot, optionally tweens it in, consumes the item, saves that it
 * was placed, and opens the object chosen for that item through onOpen. Start restores items
 * placed in earlier sessions from GameInfoDataManager. After one successful placement, isOver
 * blocks all further taps. The two events let other scripts react to taps with no usable item, or
 * to a placement that GetCanOp refuses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 放置物体（如钥匙等），摆放物体满足条件后打开盒子
/// </summary>
public class game3_putItem_op : baseGuizi {

    private Transform click_btn;
    private Transform itemRoot;

    public delegate void EventHandler();
    /// <summary>
    /// Raised when the click child is tapped with nothing selected or with a selected item that is
    /// not in the list.
    /// </summary>
    public event EventHandler clickEvent;
    /// <summary>
    /// Raised when a listed item is selected but GetCanOp returns false; the item is then neither
    /// placed nor consumed.
    /// </summary>
    public event EventHandler cantOPEvent;

    public bool animPut = false;

    [Tooltip("使用道具的名字")]
    private string useItems = "g3_hong,g3_lv,g3_lan";
    
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;

    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;

    #region conct
    public GameObject showObj1;
    public GameObject showObj2;
    public GameObject showObj3;
#endregion
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;

    void Start() {
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click);

        // Empty entries, such as those left by a trailing comma, are skipped.
        string[] arrs = useItems.Split(',');
        for (int i = 0; i < arrs.Length; i++) {
            if (arrs[i] != string.Empty)
            {
                if (GameInfoDataManager.GetInstance().GetPutItemState(arrs[i]))
                {
                    itemRoot.Find(arrs[i]).gameObject.SetActive(true);
                }
                
            }
        }
    }


    private bool canUseItem() {
        Transform tr = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(tr, checkbool1)) {
            return false;
        }
        else
            return true;
    }

    private void Click(Transform tr) {
        if (isOver) {
            return;
        }
        //点击按钮
        if (tr == click_btn) {
            GameObject obj = gameSceneManager.instance.GetSelectOBJ();
            // The selected item must be one of the comma-separated entries of useItems.
            if (obj != null && System.Array.IndexOf(useItems.Split(','), obj.name) >= 0)
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                // Each item name picks its own show object as the target opened on finish; for
                // example, g3_lv picks showObj2.
                if (obj.name == "g3_hong")
                {
                    完成后要打开的OBJ = showObj1;
                }
                else if (obj.name == "g3_lv")
                {
                    完成后要打开的OBJ = showObj2;
                }
                else if (obj.name == "g3_lan")
                {
                    完成后要打开的OBJ = showObj3;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                itemRoot.Find(obj.name).gameObject.SetActive(true);
                //播放动画
                if (animPut && itemRoot.Find(obj.name).GetComponent<Image>() != null) {
                    // Zero-length tweens first snap the image to transparent and to zero scale,
                    // then both grow back over 0.3 s with an overshooting ease.
                    itemRoot.Find(obj.name).GetComponent<Image>().DOFade(0, 0f);
                    itemRoot.Find(obj.name).DOScale(0f, 0f);
                    itemRoot.Find(obj.name).DOScale(1f, 0.3f).SetEase(Ease.OutBack);
                    itemRoot.Find(obj.name).GetComponent<Image>().DOFade(1, 0.3f);
                }

                if (!不销毁道具) {
                    gameSceneManager.instance.useItem(obj.name);
                }
                if (callUseItemMethod != string.Empty)
                {
                    CallObj.SendMessage(callUseItemMethod, obj.name);
                }
                // The placed state is saved per item name, which is what Start reads to show the
                // item again on a later load.
                GameInfoDataManager.GetInstance().ChangePutItemState(obj.name, true);
                //动画效果持续时间
                if (animPut)
                {
                    // Waits 0.5 s, past the 0.3 s tween. isOver is set first, so clicks inside that
                    // window do nothing.
                    isOver = true;
                    timerManager.GetInstance().addTimer(0.5f, over);
                }
                else
                {
                    // Without the animation, the finish step runs at once.
                    onOpen();
                    isOver = true;
                }
            }
            else if (clickEvent != null)
            {
                clickEvent();
            }
        }
    }

    /// <summary>
    /// Timer callback that runs the finish step after the animation delay.
    /// </summary>
    void over(int ID, object obj) {
        onOpen();
        isOver = true;
    }

    bool checkIsOk() {
        for (int i = 0; i < itemRoot.childCount; i++) {
            if (!itemRoot.GetChild(i).gameObject.activeSelf) {
                return false;
            }
        }
        return true;
    }
}
