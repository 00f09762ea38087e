/*
 * Works like the single-slot put target, but with up to five numbered slots. Entry i of useItems
 * belongs to slot i+1, and child "btn/k" clicks slot k. Under itemRoot, each slot "k" holds one
 * child per item that can be shown there. Clicking an occupied slot picks its item back into the
 * inventory and clears its saved state. Clicking an empty slot places the selected item, if it is
 * listed in useItems. The puzzle completes only when all slots are filled and their items, read in
 * order, spell useItems exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class putItem_op_canGet : baseGuizi {
    public delegate void EventHandler();
    public event EventHandler clickEvent;
    public event EventHandler cantOPEvent;
    private Transform click_btn1;
    private Transform click_btn2;
    private Transform click_btn3;
    private Transform click_btn4;
    private Transform click_btn5;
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
    /// <summary>
    /// Number of entries in useItems, which sets how many slot buttons Start wires.
    /// </summary>
    private int itemCount;

    // Use this for initialization
    void Start () {
        itemRoot = this.transform.Find("itemRoot");
        string[] StartStrArray = useItems.Split(',');
        for (int a = 0; a < StartStrArray.Length; a++)
        {
            if (StartStrArray[a] != string.Empty&&GameInfoDataManager.GetInstance().GetPutItemState(StartStrArray[a]))
            {
                // Restoring assumes a saved item sits in its own position's slot: the item at
                // entry a is shown in slot a+1.
                itemRoot.Find((a + 1) + "").gameObject.SetActive(true);
                itemRoot.Find((a + 1) + "/" + StartStrArray[a]).gameObject.SetActive(true);
            }
                
        }
        itemCount = StartStrArray.Length;
        // Buttons 1 to itemCount are wired. A count above five matches no case, so no button is
        // wired.
        switch (itemCount)
        {
            case 1:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                break;
            case 2:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                break;
            case 3:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                click_btn3 = this.transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click, "onClick");
                break;
            case 4:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                click_btn3 = this.transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click, "onClick");
                click_btn4 = this.transform.Find("btn/4");
                NewEventInterface.AddOnEvent(click_btn4, Click, "onClick");
                break;
            case 5:
                click_btn1 = this.transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click, "onClick");
                click_btn2 = this.transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click, "onClick");
                click_btn3 = this.transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click, "onClick");
                click_btn4 = this.transform.Find("btn/4");
                NewEventInterface.AddOnEvent(click_btn4, Click, "onClick");
                click_btn5 = this.transform.Find("btn/5");
                NewEventInterface.AddOnEvent(click_btn5, Click, "onClick");
                break;
        }
       
    }
    private bool canUseItem()
    {

        Transform panel = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(panel, checkbool1))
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

        // Stays 0 when the click came from none of the wired buttons, and such clicks are ignored.
        int input = 0;
        if (tr == click_btn1)
        {
            input = 1;
        }
        else if (tr == click_btn2)
        {
            input = 2;
        }
        else if (tr == click_btn3)
        {
            input = 3;
        }
        else if (tr == click_btn4)
        {
            input = 4;
        }
        else if (tr == click_btn5)
        {
            input = 5;
        }
        if (input != 0)
        {
            useItem(input);
        }
    }
    /// <summary>
    /// Returns the first active child of a slot, which is the item it holds, or null for an empty
    /// slot.
    /// </summary>
    private Transform GetItemName(Transform tr)
    {
        for (int a = 0; a < tr.childCount; a++)
        {
            if (tr.GetChild(a).gameObject.activeSelf)
            {
                return tr.GetChild(a);
            }
        }
        return null;
    }
    private void useItem(int itemRootIndex)
    {
        // The slot child "itemRootIndex" must exist under itemRoot.
        Transform tr = itemRoot.Find(itemRootIndex + "");
        // An occupied slot is emptied on click: the item goes back to the inventory, its saved
        // state is cleared, and both the item and the slot are hidden.
        if (tr.gameObject.activeSelf)
        {
            if (isOver)
            {
                return;
            }
            Transform tr1 = GetItemName(tr);
            if (tr1 == null)
            {
                print("拾取道具为空！！！");
                return;
            }
            gameSceneManager.instance.getItem(tr1, tr1.name, false);
            GameInfoDataManager.GetInstance().ChangePutItemState(tr1.name, false);
            tr1.gameObject.SetActive(false);
            tr.gameObject.SetActive(false);
            return;
        }
        GameObject selectOBJ = gameSceneManager.instance.GetSelectOBJ();
        // The same check on the entries of useItems as the single-slot version.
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
            // Any listed item may go into any slot; correct placement is only judged by checkIsOk.
            var Item = itemRoot.Find(itemRootIndex + "/" + selectOBJ.name);
            // The slot and the item inside it are both activated, matching how Start and the
            // pickup branch treat them as a pair.
            tr.gameObject.SetActive(true);
            Item.gameObject.SetActive(true);
            if (animPut && Item.GetComponent<Image>() != null)
            {
                Item.GetComponent<Image>().DOFade(0, 0);
                Item.DOScale(0,0);
                Item.DOScale(1,0.3f).SetEase(Ease.OutBack);
                Item.GetComponent<Image>().DOFade(1, 0.3f);
            }
            if (!不销毁道具)
            {
                gameSceneManager.instance.useItem(selectOBJ.name, true);
            }
            if (callUseItemMethod != string.Empty)
            {
                CallObj.gameObject.SendMessage(callUseItemMethod, selectOBJ.name);
            }
            GameInfoDataManager.GetInstance().ChangePutItemState(selectOBJ.name, true);
            if (checkIsOk())
            {
                // isOver is set before either branch, so no click during the 0.5 s delay can reach
                // onOpen twice.
                isOver = true;
                if (animPut)
                {
                    timerManager.GetInstance().addTimer(0.5f, over);
                }
                else
                {
                    onOpen();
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
    private void over(int ID, object obj)
    {
        onOpen();
    }
    /// <summary>
    /// Joins the shown item names of all slots in order and compares the result with useItems. With
    /// useItems "a,b", slots holding a then b give "a,b" and pass; swapped they give "b,a" and
    /// fail. An inactive slot fails at once.
    /// </summary>
    private bool checkIsOk()
    {
        string str = string.Empty;
        for (int a = 0; a < itemRoot.childCount; a++)
        {
            if (!itemRoot.GetChild(a).gameObject.activeSelf)
                return false;
            if (str == string.Empty)
            {
                str = GetItemName(itemRoot.GetChild(a)).name;
            }
            else
            { 
                str += ","+ GetItemName(itemRoot.GetChild(a)).name;
            }

        }
        if (str != useItems)
        {
            return false;
        }
        return true;
    }
}
