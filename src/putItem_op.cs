/*
 * Lets the player place a selected inventory item on a target by clicking its "click" child. The
 * item's name must be one of the comma-separated names in useItems. Placing activates the child of
 * itemRoot with that name, can play a pop-in tween, consumes the item unless 不销毁道具 is set, and
 * saves the placed state in GameInfoDataManager. Start restores from that saved state, so items
 * placed earlier reappear. Once every child of itemRoot is active, onOpen runs a single time, with
 * isOver blocking further clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class putItem_op : baseGuizi {
    /// <summary>
    /// Optional callbacks, both checked for null. clickEvent fires on a click without a valid item,
    /// and cantOPEvent fires when GetCanOp() refuses.
    /// </summary>
    public delegate void EventHandler();
    public event EventHandler clickEvent;
    public event EventHandler cantOPEvent;
    private Transform click_btn;
    private Transform itemRoot;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具 = false;

    [Tooltip("使用道具后不销毁道具")]
    public bool isOver = false;
    public bool animPut = false;

    // Use this for initialization
    void Start () {
        // itemRoot's children are named after the items they display, which is how Start and Click
        // find them.
        itemRoot = this.transform.Find("itemRoot");
        click_btn = this.transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click, "onClick");

        string[] StartStrArray = useItems.Split(',');
        for (int a = 0; a < StartStrArray.Length; a++)
        {
            // Empty entries, such as one left by a trailing comma, are skipped. Only items whose
            // saved put state is true are shown again.
            if (StartStrArray[a] != string.Empty && GameInfoDataManager.GetInstance().GetPutItemState(StartStrArray[a]))
            {
                itemRoot.Find(StartStrArray[a]).gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Returns false when getbool on the panel named by checkTrans1 reports checkbool1 as true.
    /// </summary>
    private bool canUseItem()
    {
        
        Transform PanelChoosePeople = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(PanelChoosePeople, checkbool1))
        {
            return false;
        }
        return true;

    }

    private void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }

        if (tr == click_btn)
        {
            GameObject selectOBJ = gameSceneManager.instance.GetSelectOBJ();
            // The selected item must be one of the comma-separated entries of useItems.
            if (selectOBJ != null && System.Array.IndexOf(useItems.Split(','), selectOBJ.name) >= 0)
            { 
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // itemRoot must contain a child named exactly as the selected item.
                itemRoot.Find(selectOBJ.name).gameObject.SetActive(true);
                if (animPut && itemRoot.Find(selectOBJ.name).GetComponent<Image>() != null)
                {
                    // Starts the item at alpha 0 and scale 0, then tweens both to 1 over 0.3 s;
                    // OutBack briefly overshoots the scale.
                    itemRoot.Find(selectOBJ.name).GetComponent<Image>().DOFade(0,0);
                    itemRoot.Find(selectOBJ.name).DOScale(0, 0);
                    itemRoot.Find(selectOBJ.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                    itemRoot.Find(selectOBJ.name).GetComponent<Image>().DOFade(1,0.3f);
                }
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(selectOBJ.name, true);
                }
                if (callUseItemMethod != string.Empty)
                {
                    // Passes the item name to the method named callUseItemMethod on CallObj.
                    CallObj.gameObject.SendMessage(callUseItemMethod, selectOBJ.name);
                }
                // Records the placement so Start shows the item again next time.
                GameInfoDataManager.GetInstance().ChangePutItemState(selectOBJ.name, true);
                if (checkIsOk())
                {
                    if (animPut)
                    {
                        // The 0.5 s delay lets the 0.3 s put animation finish before onOpen.
                        // isOver is set before the delay, so a click while waiting opens nothing twice.
                        isOver = true;
                        timerManager.GetInstance().addTimer(0.5f, over);
                    }
                    else
                    {
                        onOpen();
                        isOver = true;
                    }
                    
                }
            }
            else
            {
                if (clickEvent != null)
                {
                    clickEvent();
                }
            }
        }
    }
    /// <summary>
    /// Timer callback that runs the delayed onOpen.
    /// </summary>
    private void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }
    /// <summary>
    /// True only when every child of itemRoot is active; an itemRoot with no children counts as
    /// complete.
    /// </summary>
    private bool checkIsOk()
    {
        for (int a = 0; a < itemRoot.childCount; a++)
        {
            if (!itemRoot.GetChild(a).gameObject.activeSelf)
                return false;

        }

        return true;
    }
}
