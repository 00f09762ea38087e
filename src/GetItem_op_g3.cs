/*
 * Pickup panel that offers one or two items. Tapping an item hides it, hands it to
 * gameSceneManager together with its own display target and keep-across-loads flag, and records it
 * as taken in GameInfoDataManager. Start finds the child transforms, hides items already taken and
 * can start a slide-in tween. After each pickup, check hides the matching object under CallObj.
 * Once both slots are inactive, the finishing step heid runs, either after the slide-back tween or
 * after a 0.1 s timer.
 */
using DG.Tweening;
using UnityEngine;

public class GetItem_op_g3 : baseGuizi {

    private Transform item1;
    private Transform showItemGet1;
    private Transform item2;
    private Transform showItemGet2;
    public int itemCount;//物品数量1~2

    public string GetItemName1;
    public string GetItemName2;
    public bool dontDestoryItemByLoad1;
    public bool dontDestoryItemByLoad2;

    public bool move;
    public Vector3 endPositing;

    public string destoryItemName;//摧毁dontdestory的物品名字
    public string itemPathInscene;//场景物品父类路径
    public bool AotoGetItem1=false;
    void Start() {

        item1 = transform.Find("mask/item");
        showItemGet1 = transform.Find("itemGet");
        item2 = transform.Find("mask1/item");
        showItemGet2 = transform.Find("itemGet1");

        // With one item the second slot is deactivated, so check treats it as already taken; it
        // still gets a click handler, and a non-empty GetItemName2 re-decides its visibility
        // below.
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
        // An empty name leaves the slot's visibility as set above; otherwise the slot shows only
        // while that item is not yet recorded as taken.
        if (GetItemName1 != string.Empty)
            item1.gameObject.SetActive(!GameInfoDataManager.GetInstance().GetGetItemState(GetItemName1));
        if (GetItemName2 != string.Empty)
            item2.gameObject.SetActive(!GameInfoDataManager.GetInstance().GetGetItemState(GetItemName2));
        // Goes through the same path as a tap, including the inventory add and the saved state,
        // unless saved progress already hid the item.
        if (AotoGetItem1 && item1.gameObject.activeSelf) {
            Click(item1);
        }
    }

    void heid() {

        if (完成后是否隐藏自己) {
            // After 1 s, callbc receives this panel's game object as the timer payload and
            // deactivates it.
            timerManager.GetInstance().addTimer(1f, callbc, gameObject);
        }

        if (完成后要打开的OBJ != null) {
            完成后要打开的OBJ.gameObject.SetActive(true);
        }
        OtherCheck();
        // lastPanel(true) runs on every finish, whether or not the panel hides itself.
        gameSceneManager.instance.lastPanel(true);
    }

    void callbc(int id,object obj) {
        // Any exception from the cast or from SetActive is swallowed, so a payload that is not a
        // GameObject does nothing.
        try
        {
            if (obj != null)
            {
                GameObject go = (GameObject)obj;
                go.SetActive(false);
            }
        }
        catch
        {

        }
    }

    private void Click(Transform tr) {
        if (tr == item1) {
            item1.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet1, GetItemName1, dontDestoryItemByLoad1);
            // Saving the taken state is what makes Start hide this item on the next load.
            GameInfoDataManager.GetInstance().ChangeGetItemState(GetItemName1, true);
            check(GetItemName1);
        }
        else if (tr == item2) {
            item2.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet2, GetItemName2, dontDestoryItemByLoad2);
            GameInfoDataManager.GetInstance().ChangeGetItemState(GetItemName2, true);
            check(GetItemName2);
        }
    }

    void doHeid(int id, object obj) {
        heid();
    }

    void check(string itemName) {
        if (itemPathInscene != string.Empty)
        {
            // The path is the prefix followed by the item name, for example prefix "items/" and
            // name "key" look up "items/key" under CallObj.
            Transform tr = CallObj.transform.Find(itemPathInscene+itemName);
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
            }
            else
            {
                print("请添加item物体--" + itemPathInscene + itemName);
            }
        }
        // Both slots inactive means the panel is finished; with a single-item panel this happens
        // on the first pickup.
        if (!item1.gameObject.activeSelf && !item2.gameObject.activeSelf) {
            if (move && 完成后是否隐藏自己)
            {
                // The tween returns the move child to the origin over 0.5 s, and heid runs when
                // the tween is killed, which DOTween does by default when it completes.
                transform.Find("move/1").DOLocalMove(new Vector3(0, 0, 0), 0.5f).OnKill(heid);
            }
            else
                timerManager.GetInstance().addTimer(0.1f, doHeid);
            if (destoryItemName != string.Empty)
            {
                // The named item is removed from the inventory once every pickup on this panel is
                // done.
                gameSceneManager.instance.useItem(destoryItemName);
            }

        }
    }
}
