/*
 * Shows one or two pickable items. Pressing one hides it, hands it to gameSceneManager.getItem
 * along with its display object, and records it as obtained, so a later Start keeps it hidden.
 * When no item is left visible, the panel can tween its moving part back, then hides itself after
 * a delay and opens a follow-up object; it can also consume the item named by destoryItemName.
 * Control runs Click, then check, then heid, reached either from a tween's OnKill or through
 * timerManager.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 获得道具
/// </summary>
public class GetItem_op : baseGuizi
{

    Transform item1;
    Transform showItemGet1;
    Transform item2;
    Transform showItemGet2;

    public int itemCount;
    public string GetItemName1;
    public string GetItemName2;
    public bool dontDestoryItemByLoad1;
    public bool dontDestoryItemByLoad2;
    /// <summary>
    /// 是否移动
    /// </summary>
    public bool move;
    public Vector3 endPositing;
    public string destoryItemName;
    public string itemPathInscene;
    public bool AotoGetItem1;
    // Use this for initialization
    void Start()
    {
        item1 = transform.Find("mask/item");
        showItemGet1 = transform.Find("itemGet");
        item2 = transform.Find("mask1/item");
        showItemGet2 = transform.Find("itemGet1");
        // With a single item, item2 is hidden up front so that the "both items gone" test in check
        // can pass after item1 alone.
        if (itemCount == 1)
        {
            item2.gameObject.SetActive(false);
        }
        showItemGet1.gameObject.SetActive(false);
        showItemGet2.gameObject.SetActive(false);
        NewEventInterface.AddOnEvent(item1, Click);
        NewEventInterface.AddOnEvent(item2, Click);
        if (move)
        {
            transform.Find("move").gameObject.SetActive(true);
            transform.Find("move/1").DOLocalMove(endPositing, 0.5f);
        }
        // An empty name skips the saved-state lookup and leaves the item as placed in the scene.
        if (GetItemName1 != "")
        {
            item1.gameObject.SetActive(!GameInfoDataManager.GetInstance().GetGetItemState(GetItemName1));
        }
        if (GetItemName2 != "")
        {
            item2.gameObject.SetActive(!GameInfoDataManager.GetInstance().GetGetItemState(GetItemName2));
        }
        if (AotoGetItem1 && item1.gameObject.activeSelf)
        {
            // The first item is given straight away, unless saved progress already hid it.
            Click(item1);
        }
    }
    void heid()
    {

        // The hide is scheduled through timerManager, with this gameObject passed as the
        // callback's argument.
        if (完成后是否隐藏自己)
        {
            timerManager.GetInstance().addTimer(1, callbc, gameObject);
        }
        if (完成后要打开的OBJ != null)
        {
            完成后要打开的OBJ.gameObject.SetActive(true);
        }
        OtherCheck();
    }
    void callbc(int id, object obj)
    {
        // Any exception raised while deactivating the passed object is caught and ignored.
        try
        {
            if (obj != null)
            {
                ((GameObject)obj).SetActive(false);
            }
        }
        catch
        {


        }
    }
    void Click(Transform tr)
    {
        if (tr == item1)
        {
            item1.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet1, GetItemName1, dontDestoryItemByLoad1);
            GameInfoDataManager.GetInstance().ChangeGetItemState(GetItemName1, true);
            check(GetItemName1);

        }
        else if (tr == item2)
        {
            item2.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet2, GetItemName2, dontDestoryItemByLoad2);
            GameInfoDataManager.GetInstance().ChangeGetItemState(GetItemName2, true);
            check(GetItemName2);
        }
    }

    void doHeid(int id, object obj)
    {
        heid();
    }
    void check(string itemName)
    {
        // The scene copy is found by joining the path and the item name directly, so the path
        // needs its own trailing separator. For example, "room/items/" and "key" give
        // "room/items/key".
        if (itemPathInscene != "")
        {
         Transform tr=   CallObj.transform.Find(itemPathInscene + itemName);
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
            }
            else
            {
                print("请添加item物体--" + itemPathInscene + itemName);
            }
        }

        // The panel finishes only when both items are inactive. The tween path reaches heid
        // through OnKill, and the other path reaches it through doHeid after the timer.
        if (!item1.gameObject.activeSelf && !item2.gameObject.activeSelf)
        {
            if (move && 完成后是否隐藏自己)
            {
                transform.Find("move/1").DOLocalMove(new Vector3(0, 0, 0), 0.5f).OnKill(heid);

            }
            else
            {
                timerManager.GetInstance().addTimer(0.5f, doHeid);
            }
            if (destoryItemName != "")
            {

                gameSceneManager.instance.useItem(destoryItemName);
            }


        }



    }
}
