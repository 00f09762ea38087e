/*
 * Runs the in-level heads-up display: it wires every button to one Click dispatcher and slides the
 * settings rows and the inventory bar in and out with DOTween. Picking up an item saves it, flies
 * a clone to the bag and then hands the name to gameSceneManager. Bag entries are clones of a
 * template, each named after its item, so later deletion and selection can find them by name.
 * Selecting an entry highlights it, reports it to gameSceneManager, and may open a detail panel
 * chosen by the item name and GameManager.cur_level; those panels are tracked in the showOBJ
 * fields so only one stays open.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores itself in the static instance, so only the last HUD to wake is reachable through
/// HomeuiManager.instance.
/// </summary>
public class HomeuiManager : MonoBehaviour
{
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
    private Transform huiquBtn;
    /// <summary>
    /// Global access point for other scripts, assigned in Awake.
    /// </summary>
    public static HomeuiManager instance;
    /// <summary>
    /// Number of entries in the bag; it sets the content height (94 per entry plus 10) and the
    /// target of the pickup flight.
    /// </summary>
    public int itemCount;
    private bool isShowSetting;
    private float showTime;
    /// <summary>
    /// Detail panels opened for selected items, reused as slots across levels: showOBJ1 holds the
    /// first event panel of whichever level is loaded.
    /// </summary>
    public GameObject showOBJ1;
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;
    /// <summary>
    /// Panel shown for any selected item whose name contains "zhi", whatever the level.
    /// </summary>
    public GameObject zhiOBJ;
    /// <summary>
    /// Bag toggle buttons assigned in the inspector, not found by path; their click events are
    /// still registered in Awake, so both must be set before it runs.
    /// </summary>
    public Transform beibao;
    public Transform openBeibao;
		ArrayList DontDestoryInventoryItems = new ArrayList();
    private void Awake()
    {
        instance = this;
        isShowSetting = true;
        itemCount = 0;
        showTime = 0f;
        // Paths are relative to this object; Find returns null for a missing path, and the
        // AddOnEvent calls below then receive null.
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");
        btn_help = transform.Find("Button_help");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        // Content object of the bag's ScrollRect; its parent.parent is the object that carries the
        // ScrollRect component.
        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        huiquBtn = itemRootShow.Find("huiqu");
        // Template for bag entries; it is expected to have "daoju" (the icon) and "Image_jihuo"
        // (the highlight) children.
        itemClone = transform.Find("item");
        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");
        shouHui_btn = transform.Find("mask/root/shouqi");
        // Every button routes to Click, which tells them apart by comparing the clicked Transform
        // with these fields.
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

    }

    /// <summary>
    /// Slides the top row left to x -550 and the second row up to y 338; the settings button
    /// returns only when the row tween is killed, which DOTween does on completion by default.
    /// </summary>
    private void hideSetting()
    {
        isShowSetting = false;
        showTime = 0;
        root.DOLocalMoveX(-550, 0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(338, 0.5f);
    }

    /// <summary>
    /// Kill callback of the hide tween, so the settings button cannot be pressed while the rows are
    /// still sliding out.
    /// </summary>
    void showBtn()
    {
        setting_btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles the bag by its active state: an open bag slides to x 655 and is deactivated in
    /// heid1, while a closed one is activated first, so the tween is visible, and slides to x 524.
    /// </summary>
    void showInventory()
    {
        if (itemRootShow.gameObject.activeSelf == true)
        {
            itemRootShow.DOLocalMoveX(655, 0.5f).OnKill(heid1);
            // The close button is hidden at the start of the close slide so it cannot retrigger
            // the toggle mid-animation.
            huiquBtn.gameObject.SetActive(false);
        }
        else
        {
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            itemRootShow.DOLocalMoveX(524, 0.5f).OnKill(show1);
        }
    }

    /// <summary>
    /// Runs when the closing slide ends and swaps the toggle buttons back to the closed state.
    /// </summary>
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
        beibao.gameObject.SetActive(true);
        openBeibao.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the close button only once the opening slide has finished.
    /// </summary>
    void show1()
    {
        huiquBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Every registered button lands here; a click sound plays first, then exactly one branch runs
    /// for the matching Transform.
    /// </summary>
    public void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home)
        {
            // Without an ad_script instance the home button does nothing, not even the level
            // change.
            if(ad_script.instance == null)
            {
                return;
            }
            ad_script.GetInstance().hiedBanner();
            // The level is set before the loading scene is requested, presumably so the next scene
            // can read it.
            GameManager.cur_level = 122;
            Application.LoadLevelAsync("loading");
        }
        else if (tr == btn_dianzan)
        {
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
        }
        else if (tr == removeAD_btn)
        {
            GameManager.BuyAD();
        }
        else if (tr == beibao || tr == huiquBtn || tr == openBeibao)
        {
            showInventory();
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0;
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        }
        else if (tr == setting_btn)
        {
            setting_btn.gameObject.SetActive(false);
            root.DOLocalMoveX(-35,0.5f);
            root2.DOLocalMoveY(71, 0.5f);
            isShowSetting = true;
            showTime = 0;
        }
        else if (tr == vedio_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr == shouHui_btn)
        {
            hideSetting();
        }
    }

    /// <summary>
    /// Adds a bag entry: the name goes into gameSceneManager's list first, then a template clone
    /// gets the sprite at Resources "item/&lt;name&gt;", or the "default" sprite when that is
    /// missing.
    /// </summary>
    public void initAddItem(string itemName)
    {
        gameSceneManager.instance.itemList.Add(itemName);
        Transform tnew = Instantiate(itemClone);
        tnew.SetParent(itemRoot, false);
        tnew.gameObject.SetActive(true);
        Sprite sprite = Resources.Load("item/" + itemName, typeof(Sprite)) as Sprite;
        if (sprite == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sprite = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        itemCount++;
        // The entry is named after the item so deleItem can Find it and selectItem can dispatch on
        // the name.
        tnew.name = itemName;
        GameObject daoju = tnew.Find("daoju").gameObject;
        daoju.GetComponent<Image>().sprite = sprite;
        NewEventInterface.AddOnEvent(tnew, selectItem, "ButtononClick");
        daoju.SetActive(true);
        // Scrolling is enabled only when there are 5 or more entries; with 4 the list fits and
        // scrolling is turned off.
        if (itemRoot.childCount < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        // Example: after the third item itemCount is 3, so the content height is 94 * 3 + 10 =
        // 292.
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * itemCount + 10);
    }

    public void addItem(string itemName)
    {
        initAddItem(itemName);
    }

    /// <summary>
    /// The counter drops before the stores are checked, so it falls even when neither store knows
    /// the item.
    /// </summary>
    public	void deleItem(string itemName) {
		itemCount--;
		// The && short-circuits, so the keep-across-loads store is tried only when the regular
		// inventory store returns false; the message is logged only when both return false.
		if (!GameInfoDataManager.GetInstance().useInventory (itemName) && !GameInfoDataManager.GetInstance ().useDontDestoryInventory (itemName)) {
			print ("存储数据里没有找到该道具！！！");
		}
		//To delete the item image in homeUI
		DestroyObject(itemRoot.Find(itemName).gameObject);
		if (itemCount < 5)
		{
			itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;

			// With fewer than 5 entries scrolling is off, so the content is put back to y 0
			// instead of staying scrolled.
			itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0, 0);
		}
		else
		{
			itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
		}
		itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * itemCount + 10);
	}

    /// <summary>
    /// Public entry point to rebuild the whole bag from gameSceneManager's item list.
    /// </summary>
    public void updataItemList()
    {
        intItemList();
    }

    /// <summary>
    /// Sets up item_count blank template clones and sizes the content for them; intItemList fills
    /// them in afterwards.
    /// </summary>
    public void initItemRoot(int item_count)
    {
        itemCount = item_count;
        for (int i = itemRoot.childCount - 1; i >= 0; i--)
        {
            Transform child = itemRoot.GetChild(i);
            child.SetParent(null, false);
            Destroy(child.gameObject);
        }
        // Same threshold as initAddItem, but tested on the requested count rather than the current
        // children.
        if (item_count < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        for (int i = 0; i < item_count; i++)
        {
            Transform tnew = Instantiate(itemClone);
            tnew.SetParent(itemRoot, false);
            tnew.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * item_count + 10);
    }

    /// <summary>
    /// Hides the highlight on every bag entry.
    /// </summary>
    public void clearSeleObj(GameObject go)
    {
        int childCount = itemRoot.childCount;
        for (int i = 0; i < childCount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds from the scene's list: blank slots first, then each slot at index i gets the name,
    /// sprite and click handler of list entry i.
    /// </summary>
    private void intItemList()
    {
        List<string> itemList = gameSceneManager.instance.itemList;
        initItemRoot(itemList.Count);
        for (int i = 0; i < itemList.Count; i++)
        {
            Sprite sprite = Resources.Load("item/" + itemList[i], typeof(Sprite)) as Sprite;
            if (sprite == null)
            {
                print(itemList[i]);
                print("没有找到资源");
                // A missing sprite logs the name and stops the loop, so later slots keep the
                // template's default name and no handler.
                return;
            }
            itemRoot.GetChild(i).name = itemList[i];
            GameObject daoju = itemRoot.GetChild(i).Find("daoju").gameObject;
            daoju.GetComponent<Image>().sprite = sprite;
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            daoju.SetActive(true);
        }
    }

    /// <summary>
    /// Clears all highlights, highlights the tapped entry, reports it to gameSceneManager and then
    /// opens any detail panel tied to its name.
    /// </summary>
    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        int childCount = itemRoot.childCount;
        for (int i = 0; i < childCount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
        if (tr != null)
        {
            tr.Find("Image_jihuo").gameObject.SetActive(true);
            // An entry still named "item" clears the selection and its highlight instead of
            // keeping it.
            if (tr.name == "item")
            {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
                return;
            }
        }
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        hasEvent(tr.name);
    }

    /// <summary>
    /// The pickup is saved to persistent storage before any animation, so it is recorded even if
    /// the flight is interrupted.
    /// </summary>
    public void GetItem(Transform item, string itemName, bool dontDestoryItemByLoad = false)
    {
        if (dontDestoryItemByLoad)
        {
            GameInfoDataManager.GetInstance().saveDontDestoryInventory(itemName);
        }
        else
        {
            GameInfoDataManager.GetInstance().saveInventory(itemName);
        }
        // Without a world object the item goes straight into the bag, with no flight.
        if (item == null)
        {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        // The flight uses a clone; the original scene object is left untouched for the caller to
        // handle.
        GameObject obj = Instantiate(item.gameObject, item.position, item.rotation, item.parent);
        item = obj.transform;
        // Reparented with worldPositionStays true so the clone starts where the item was on
        // screen, then it tweens to the HUD origin while growing to scale 2.
        item.SetParent(transform, true);
        item.gameObject.SetActive(true);
        item.DOLocalMove(new Vector3(0f, 0f, 0f), 0.5f);
        // When the grow tween ends, the second stage starts with the same clone and name.
        item.DOScale(2f, 0.5f).OnKill(() => onOver1(item, itemName));
    }

    /// <summary>
    /// Second stage: the clone shrinks to 0 over 0.5 s while it flies to the bag, and onOver2 runs
    /// when the shrink ends.
    /// </summary>
    private void onOver1(Transform item, string itemName)
    {
        item.DOScale(0f, 0.5f).OnKill(() => onOver2(item, itemName));
        if (itemRootShow.gameObject.activeSelf == true)
        {
            // With the bar open the clone aims at the next slot: y = 100 - (itemCount - 1) * 100,
            // so 1 entry gives 100 and 3 give -100; from 4 entries on it aims at y -163.
            if (itemCount < 4)
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100 - (itemCount - 1) * 100, 0f), 0.5f);
            }
            else
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, -163, 0), 0.5f);
            }
        }
        else
        {
            // With the bar closed the clone flies to the bag toggle button.
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
        }
    }

    /// <summary>
    /// Last stage: the clone is hidden, gameSceneManager gets the item name, and the clone is
    /// destroyed.
    /// </summary>
    private void onOver2(Transform item, string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }

	/// <summary>
	/// A name containing "zhi" opens the shared panel and sends it "show"; the name is then still
	/// checked against the current level's table.
	/// </summary>
	private void hasEvent (string name)
	{
		if (name.Contains ("zhi")) {
			closePanel (zhiOBJ);
			// A panel that already exists and is active is reused, so selecting the item again
			// re-shows it instead of loading a second copy.
			if (zhiOBJ == null || !zhiOBJ.gameObject.activeSelf)
			{
                zhiOBJ = PanelManager.GetInstance().Load(string.Empty, "Event_zhi") as GameObject;
			}
			zhiOBJ.SendMessage ("show");
		}
		// Only levels 1, 2, 4, 5 and 6 have item panels; any other level just falls through.
		switch (GameManager.cur_level)
		{
		case 1:
			doScene1Event (name);
			break;
		case 2:
			doScene2Event (name);
			break;
		case 4:
			doScene4Event (name);
			break;
		case 5:
			doScene5Event (name);
			break;
		case 6:
			doScene6Event (name);
			break;
        }
	}
		
	/// <summary>
	/// Calls gameSceneManager.lastPanel(false) once for each tracked panel that exists, is active
	/// and is not selfobj; the bool test is Unity's existence check, so destroyed panels are
	/// skipped.
	/// </summary>
	private void closePanel(GameObject selfobj)
	{
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf && selfobj != zhiOBJ)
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

    /// <summary>
    /// Each level handler follows the same order: close the other tracked panels, then load the
    /// panel only if its slot is empty or hidden.
    /// </summary>
    private void doScene1Event(string name)
    {
        if (name == "L1_lazhu")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_lazhu");
            }
        }
        else if (name == "L1_baise")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_baise");
            }
        }
    }

    /// <summary>
    /// Level 4 uses three slots; its "L4_lazhu" loads the same panel as level 1's "L1_lazhu".
    /// </summary>
    private void doScene4Event(string name)
    {
        if (name == "L4_lazhu")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_lazhu");
            }
        }
        else if (name == "L4_kongKFH")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_kongKFH");
            }
        }
        else if (name == "L4_zhen")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_zhen");
            }
        }
    }

    /// <summary>
    /// "L2_fangka" opens the "Event_shoubiao" panel; the item and panel names differ here.
    /// </summary>
    private void doScene2Event(string name)
    {
        if (name == "L2_fangka")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_shoubiao");
            }
        }
        else if (name == "L2_xiangji")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_xiangji");
            }
        }
    }

    /// <summary>
    /// Unlike the other levels, level 5 matches by substring, so any name containing "L5_suiTie"
    /// opens the panel, and it is sent "show" even when it was already open.
    /// </summary>
    private void doScene5Event(string name)
    {
        if (name.Contains("L5_suiTie"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui");
            }
            showOBJ1.SendMessage("show");
        }
    }

    /// <summary>
    /// Level 6 maps two items to two slots with exact name matches, like levels 1, 2 and 4.
    /// </summary>
    private void doScene6Event(string name)
    {
        if (name == "L6_suipian")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_suizhi");
            }
        }
        else if (name == "L6_dianhuahaoma")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_dianhuahaoma");
            }
        }
    }

}
