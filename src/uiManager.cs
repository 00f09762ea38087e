/*
 * Drives the in-game HUD. Awake finds the buttons by path and routes them all through Click, and
 * Update slides the settings bars away after 10 seconds unless a click resets the timer. An
 * inventory bar is built by cloning the hidden template slot "item" under itemRoot. Content height
 * and scrolling follow itemCount, and gameSceneManager.instance.itemList holds the item names.
 * GetItem flies a picked-up object toward the bag before handing it to the scene. Selecting a slot
 * opens that item's inspection panel for the current level, and the panels are tracked in the
 * showOBJ and zhi fields so that closePanel can close the others.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class uiManager : MonoBehaviour {

    private Transform btn_help;
    private Transform btn_home;
    private Transform btn_dianzan;
    private Transform btn_moreGame;
    private Transform Gold;

    private Transform itemRoot;
    private Transform itemRootShow;
    private Transform Magnifier;
    private Transform itemClone;
    private Transform addGoldRoot;
    private Transform setting_btn;

    private Transform root;


    private Transform vedio_btn;
    private Transform removeAD_btn;
    private Transform root2;
    private Transform voice_btn;
    private Transform shouHui_btn;
    public static uiManager instance;
    private Transform huiquBtn;
    /// <summary>
    /// Number of slots counted by initAddItem, deleItem and initItemRoot. It sets the content
    /// height to 94 per slot plus 10, and scrolling is turned on at 5 or more slots.
    /// </summary>
    public int itemCount;
    /// <summary>
    /// beibao and openBeibao are public and are registered in Awake together with the buttons found
    /// there, so they need their values before Awake runs.
    /// </summary>
    public Transform beibao;
    public Transform openBeibao;
    private ArrayList DontDestoryInventoryItems = new ArrayList();

    /// <summary>
    /// While true, Update adds frame time to showTime, and hideSetting runs once it reaches 10
    /// seconds.
    /// </summary>
    private bool isShowSetting;
    private float showTime;

    void Awake()
    {
        instance=this;

        // The bars start out shown, so the auto-hide countdown starts in the first frame.
        isShowSetting = true;

        itemCount = 0;

        showTime = 0;
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");

        btn_help = transform.Find("Button_help");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        // The close button sits inside the sliding inventory panel and is only shown after the
        // slide-in finishes.
        huiquBtn = itemRootShow.Find("huiqu");
        itemClone = transform.Find("item");

        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");
        shouHui_btn = transform.Find("mask/root/shouqi");

        // Every button uses the same Click handler, which tells them apart by comparing the passed
        // Transform against these fields.
        NewEventInterface.AddOnEvent(shouHui_btn, Click, "onClick");

        NewEventInterface.AddOnEvent(btn_help, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_home, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_dianzan, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_moreGame, Click, "onClick");

        NewEventInterface.AddOnEvent(addGoldRoot, Click, "onClick");
        NewEventInterface.AddOnEvent(setting_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(vedio_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(voice_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(beibao, Click, "onClick");
        NewEventInterface.AddOnEvent(openBeibao, Click, "onClick");
        NewEventInterface.AddOnEvent(huiquBtn, Click, "onClick");
        transform.Find("mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GameManager.GetInstance().getGoldCount();

        // Level 0 hides the settings, help and video controls, and Update also skips the timer on
        // this level.
        if (GameManager.cur_level == 0) {
            setting_btn.gameObject.SetActive(false);
            root.gameObject.SetActive(false);
            root2.gameObject.SetActive(false);
            btn_help.gameObject.SetActive(false);
            transform.Find("Button_vedio").gameObject.SetActive(false);
        }

    }
    void Update()
    {
        // Level 122 is set just before the home button loads the loading scene, so the countdown
        // stops during that switch.
        if (GameManager.cur_level == 122 || GameManager.cur_level == 0)
        {
            return;
        }

        if (isShowSetting)
        {
            showTime += Time.deltaTime;
            if (showTime >= 10)
            {
                hideSetting();
            }
        }
    }
    void hideSetting()
    {
        isShowSetting = false;
        showTime = 0;
        // The settings button comes back in OnKill of the root slide, which fires when the
        // 0.5-second tween ends.
        root.DOLocalMoveX(-550, 0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(338, 0.5f);
    }
    void showBtn()
    {
        setting_btn.gameObject.SetActive(true);
    }
    void showInventory()
    {
        // Acts as a toggle. An open panel slides out to x 655 and is then deactivated with the bag
        // buttons swapped back. A closed one is activated first so it can slide in to x 521.
        if (itemRootShow.gameObject.activeSelf)
        {
            itemRootShow.DOLocalMoveX(655, 0.5f).OnKill(heid1);
            huiquBtn.gameObject.SetActive(false);
        }
        else
        {
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            itemRootShow.DOLocalMoveX(521, 0.5f).OnKill(show1);
        }
    }
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
        beibao.gameObject.SetActive(true);
        openBeibao.gameObject.SetActive(false);
    }
    void show1()
    {
        huiquBtn.gameObject.SetActive(true);
    }
    public void Click(Transform tr)
    {
        // The click sound plays before the branch, so every registered button makes it.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr==btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home)
        {
            // Without an ad_script instance the click does nothing at all, including the scene
            // change.
            if (null == ad_script.instance)
            {
                return;
            }
            ad_script.GetInstance().hiedBanner();
            GameManager.cur_level = 122;
            Application.LoadLevelAsync("loading");
        }
        else if (tr == btn_dianzan)
        {
            // Resetting showTime restarts the 10-second countdown. The gold button does the same.
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
        }
        else if (tr==removeAD_btn)
        {
            GameManager.BuyAD();
        }
        else if (tr == beibao || tr==huiquBtn || tr==openBeibao)
        {
            showInventory();
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0;

            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr==voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        }
        else if (tr == setting_btn)
        {
            // Reverses hideSetting: the bars slide back to x -40.8 and y 71, and the countdown
            // starts again from zero.
            setting_btn.gameObject.SetActive(false);
            root.DOLocalMoveX(-40.8f, 0.5f);
            root2.DOLocalMoveY(71, 0.5f);
            isShowSetting = true;
            showTime = 0;
        }
        else if (tr == vedio_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr==shouHui_btn)
        {
            hideSetting();
        }
    }

    public void initAddItem(string itemName)
    {
        // Adds one item: it records the name in the scene's list, then clones a slot for it.
        gameSceneManager.instance.itemList.Add(itemName);

        Transform tnew=Instantiate(itemClone);
        tnew.SetParent(itemRoot,false);
        tnew.gameObject.SetActive(true);

        // Sprites are looked up as item/<name>, and a missing one falls back to the default
        // sprite.
        Sprite sprite = Resources.Load("item/" + itemName, typeof(Sprite)) as Sprite;

        if (null == sprite)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sprite = Resources.Load("default", typeof(Sprite)) as Sprite;
        }                                                     

        itemCount++; 
        // The slot takes the item's name so that deleItem can find it with Find and selectItem can
        // pass the name on to hasEvent.
        tnew.name = itemName;
        var daoju = tnew.Find("daoju").gameObject;
        daoju.GetComponent<Image>().sprite = sprite;
        NewEventInterface.AddOnEvent(tnew, selectItem, "ButtononClick");
        daoju.SetActive(true);

        hasLook(tnew.gameObject, itemName);

        // childCount already includes the new slot, so the fifth item turns scrolling on.
        if (itemRoot.childCount < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        // For example, 3 items give a height of 94 * 3 + 10 = 292.
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,94 * itemCount+10);
    }



    public void addItem(string itemName)
    {
        initAddItem(itemName);
    }
    public void deleItem(string itemName)
    {
        // When saving is on, the item is taken from the normal inventory first and only then from
        // the one that persists across loads.
        if (GameInfoDataManager.GetInstance().isSave)
        {
            if (!GameInfoDataManager.GetInstance().useInventory(itemName) && !GameInfoDataManager.GetInstance().useDontDestoryInventory(itemName))
            {
                print("存储数据里没有找到该道具！！！");
            }                
        }

        // The save update above still runs when the bar has no slot of that name.
        if(null == itemRoot.Find(itemName))
        {
            return;
        }                                                    

        itemCount--;
        // The object is only destroyed at the end of the frame, so childCount would still include
        // it. The checks below use itemCount instead.
        DestroyObject(itemRoot.Find(itemName).gameObject);

        if (itemCount < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
            // Below 5 slots the content is moved back to y 0, so it can't stay scrolled with
            // scrolling turned off.
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0, 0);
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * itemCount+10);
    }

    public void updataItemList()
    {
        intItemList();
    }


    public void initItemRoot(int item_count)
    {

        // Children are detached before Destroy so childCount drops to zero at once and the new
        // clones take indexes 0 to n-1, which intItemList relies on.
        for (int i = itemRoot.childCount - 1; i >= 0; i--)
        {
            Transform child = itemRoot.GetChild(i);
            child.SetParent(null, false);
            Destroy(child.gameObject);
        }
        if (item_count <5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        // The clones stay named "item" until intItemList names them; itemCount follows the count.
        itemCount = item_count;
        for (int i = 0; i < item_count; i++)
        {
            Transform t = Instantiate(itemClone);
            t.SetParent(itemRoot, false);
            t.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * item_count+10);
    }
    /**
   * 清楚道具栏道具选择
   * */
    public void clearSeleObj(GameObject go)
    {
        // Turns off the selection highlight on every slot.
        int childCount = itemRoot.childCount;
        for (int i = 0; i < childCount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }


    private void intItemList()
    {
        List<string> itemList = gameSceneManager.instance.itemList;
        // Rebuilds the bar from the scene's item list and then fills slot i from entry i.
        initItemRoot(itemList.Count);      

        for (int i = 0; i < itemList.Count; i++)
        { 
            Sprite sprite = Resources.Load("item/" + itemList[i], typeof(Sprite)) as Sprite;

            if (null == sprite)
            {
                print(itemList[i]);
                print("没有找到资源");
                // A missing sprite stops the fill here, so the rest of the slots keep the template
                // name "item", which selectItem treats as empty.
                return;
            }

            itemRoot.GetChild(i).name = itemList[i];
            var daoju = itemRoot.GetChild(i).Find("daoju").gameObject;
            daoju.GetComponent<Image>().sprite = sprite;
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            daoju.SetActive(true);
            hasLook(itemRoot.GetChild(i).gameObject, itemList[i]);
        }
    }

    /**
     * 选择道具
     * */
    public void selectItem(Transform tr)
    {
        // Clears the highlight on every slot, then highlights the tapped one.
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");

        int childCount = itemRoot.childCount;
        for (int i = 0; i < childCount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }

        if (null != tr)
        {
            tr.Find("Image_jihuo").gameObject.SetActive(true);

            // A slot still named "item" holds nothing, so its highlight is removed and the scene
            // gets a null selection.
            if (tr.name == "item")
            {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
                return;
            }
        }
        // A filled slot is passed to the scene, and its name is then checked for an inspection
        // panel.
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        hasEvent(tr.name);
    }




    /**
     * 拿到道具
     * */
    public void GetItem(Transform item, string itemName, bool dontDestoryItemByLoad=false)
    {
        // The flag chooses between the inventory that persists across loads and the normal saved
        // inventory. The choice is saved before any animation runs.
        if (dontDestoryItemByLoad)
        {
            GameInfoDataManager.GetInstance().saveDontDestoryInventory(itemName);
        }
        else {
            GameInfoDataManager.GetInstance().saveInventory(itemName);                                   
        }
        // A null item skips the animation and goes straight to the scene.
        if (null == item)               //在本场景
        {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        var obj = Instantiate(item.gameObject, item.position, item.rotation, item.parent);
        item = obj.transform;
        // The clone is moved under the HUD while keeping its world position, then moves to the HUD
        // centre and grows to scale 2 over 0.5 seconds.
        item.SetParent(this.transform, true);
        item.gameObject.SetActive(true);
        item.DOLocalMove(new Vector3(0, 0,0), 0.5f);
        item.DOScale(2, 0.5f).OnKill(() => onOver1(item, itemName));
    }
    void onOver1(Transform item,string itemName)
    {
        // The shrink to 0 and the move toward the bag run together, and onOver2 follows when the
        // shrink ends.
        item.DOScale(0, 0.5f).OnKill(()=> onOver2(item, itemName));
        if (itemRootShow.gameObject.activeSelf)
        {
            // With the bar open the clone heads for a slot height: y = 100 - (itemCount - 1) *
            // 100, so 1 item gives 100 and 3 give -100. From 4 items on it uses -163.
            if (itemCount<4)
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100-(itemCount-1)*100, 0),0.5f);
            }
            else
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, -163, 0), 0.5f);
            }
        }
        else
        {
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
        }
    }

    void onOver2(Transform item, string itemName)
    {
        // The item reaches the scene only after the animation ends, and then the flying clone is
        // destroyed.
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }

    /*首先检查是否存查看事件该道具，
    * */
    void hasLook(GameObject go,string itemName)
    {
        // Only level 3 has look buttons on its slots.
        int curLevel = GameManager.cur_level;
        switch (curLevel)
        {
            case 3:
                doShowLook(go, itemName);
                break;
        }
    }

    void doShowLook(GameObject go, string itemName)
    {
        // For these three items the slot's "look" child is shown and wired to showLook.
        if (itemName == "g3_hongfz" ||
            itemName == "g3_lvfz" ||
            itemName == "g3_lanfz")
        {
            Transform tlook = go.transform.Find("look");
            tlook.gameObject.SetActive(true);
            NewEventInterface.AddOnEvent(tlook, showLook, "onClick");
        }                
    }

    void showLook(Transform tr)
    {
        // The look button is a child of the slot, so its parent's name is the item name.
        string name = tr.parent.name;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (name == "g3_hongfz")
        {
            // Other open panels are closed first. This item's panel opens only if it isn't already
            // showing, so a second tap leaves it as it is.
            closePanel(showOBJ5);
            if (null == showOBJ5 || !showOBJ5.gameObject.activeSelf)
            {
                showOBJ5 = gameSceneManager.instance.showPanel("Event_g3_hongfz");
            }
        }
        else if (name == "g3_lvfz")
        {
            closePanel(showOBJ6);
            if (null == showOBJ6 || !showOBJ6.gameObject.activeSelf)
            {
                showOBJ6 = gameSceneManager.instance.showPanel("Event_g3_lvfz");
            }
        }
        else if (name == "g3_lanfz")
        {
            closePanel(showOBJ7);
            if (null == showOBJ7 || !showOBJ7.gameObject.activeSelf)
            {
                showOBJ7 = gameSceneManager.instance.showPanel("Event_g3_lanfz");
            }
        }
    }


    #region  所有事件
    /**
     * 所有事件
     * */
    public GameObject showOBJ1;
    /// <summary>
    /// Each showOBJ field holds the panel last opened for one item, and the meaning is reused
    /// across levels: showOBJ1 holds Event_g1_wenjuhe on level 1 and Event_g4_book on level 4.
    /// </summary>
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;
    public GameObject zhiOBJ;
    public GameObject zhi1OBJ;
    void hasEvent(string name)
    {
        // Names containing zhi are handled the same way on every level, before the per-level
        // dispatch.
        if (name.Contains("zhi"))
        {
            closePanel(zhiOBJ);
            if (null== zhiOBJ || !zhiOBJ.gameObject.activeSelf)
            {
                zhiOBJ=(GameObject)PanelManager.GetInstance().Load(string.Empty, "Event_zhi");
            }
            // show is sent on every selection, even when the panel was already open and was not
            // loaded again.
            zhiOBJ.SendMessage("show");
            return;
        }
        int curLevel = GameManager.cur_level;
        // Levels outside 1 to 6 open no panel.
        switch (curLevel)
        {
            case 1:
                doScene1Event(name);
                break;
            case 2:
                doScene2Event(name);
                break;
            case 3:
                doScene3Event(name);
                break;
            case 4:
                doScene4Event(name);
                break;
            case 5:
                doScene5Event(name);
                break;
            case 6:
                doScene6Event(name);
                break;
        }
    }
    /**
     * 关闭其他面板
     * */
    void closePanel(GameObject selfobj)
    {
        // lastPanel(false) is called once for each tracked panel that is active and isn't selfobj.
        // With two other panels open, it is called twice. A destroyed panel counts as false in
        // these checks and is skipped.
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf && selfobj != zhiOBJ)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (zhi1OBJ && zhi1OBJ.gameObject.activeSelf && selfobj != zhi1OBJ)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ1 && showOBJ1.gameObject.activeSelf && selfobj != showOBJ1)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ2 && showOBJ2.gameObject.activeSelf && selfobj != showOBJ2)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ3 && showOBJ3.gameObject.activeSelf && selfobj != showOBJ3)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ4 && showOBJ4.gameObject.activeSelf && selfobj != showOBJ4)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ5 && showOBJ5.gameObject.activeSelf && selfobj != showOBJ5)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ6 && showOBJ6.gameObject.activeSelf && selfobj != showOBJ6)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ7 && showOBJ7.gameObject.activeSelf && selfobj != showOBJ7)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ8 && showOBJ8.gameObject.activeSelf && selfobj != showOBJ8)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ9 && showOBJ9.gameObject.activeSelf && selfobj != showOBJ9)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ10 && showOBJ10.gameObject.activeSelf && selfobj != showOBJ10)
        {
            gameSceneManager.instance.lastPanel(false);
        }
    }



    void doScene1Event(string name)
    {
        // As in the other level handlers, the other panels close first, and the field keeps the
        // panel returned by showPanel so the next tap can tell it is already open.
        if (name == "g1_wenjuhe")                       //文具盒
        {
            closePanel(showOBJ1);

            if (null == showOBJ1 || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g1_wenjuhe");
            }
        }

    }
    void doScene4Event(string name)
    {                
        if (name == "g4_book")
        {
            closePanel(showOBJ1);

            if (null == showOBJ1 || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g4_book");
            }
        }
        else if (name == "g4_wano")
        {
            closePanel(showOBJ2);

            if (null == showOBJ2 || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g4_wano");
            }
        }
    }

    void doScene2Event(string name)
    {
        if (name == "g2_tiekuai")           //铁块
        {
            closePanel(showOBJ1);
            if (null == showOBJ1 || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g2_tiekuai");
            }
        }
        else if (name == "g2_mutou")           //木头
        {
            closePanel(showOBJ2);
            if (null == showOBJ2 || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g2_mutou");
            }
        }
    }
    void doScene3Event(string name)
    {
        if (name == "g3_fazhan")           //法杖
        {
            closePanel(showOBJ1);
            if (null == showOBJ1 || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g3_fazhan");
            }
        }
        else if (name == "g3_muban")           //木头
        {
            closePanel(showOBJ2);
            if (null == showOBJ2 || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g3_muban");
            }
        }
    }
    void doScene5Event(string name)
    {
        // Contains is used here, so any item name with g5_box1 inside it matches.
        if (name.Contains("g5_box1"))           
        {
            closePanel(showOBJ1);
            if (null == showOBJ1 || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g5_box1");
            }
        }
    }
    void doScene6Event(string name)
    {
        // Each of level 6's three items has its own showOBJ field, so closePanel can tell their
        // panels apart.
        if (name == "g6_box1")           
        {
            closePanel(showOBJ1);
            if (null == showOBJ1 || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g6_box1");
            }
        }
        else if (name == "g6_tongxingzheng")
        {
            closePanel(showOBJ2);
            if (null == showOBJ2 || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g6_tongxingzheng");
            }
        }
        else if (name == "g6_gunzi")           
        {
            closePanel(showOBJ3);
            if (null == showOBJ3 || !showOBJ3.gameObject.activeSelf)
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g6_gunzi");
            }
        }
    }
    #endregion  
}
