using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level scene controller: the bag's item list, the selected bag slot, and the level's panels
/// (prefabs at "Prefabs/g" + level + "/" + name). On start the saved inventory refills the bag.
/// Items go to the scene's HUD: uiManager, else the older HomeuiManager.
/// </summary>
public class gameSceneManager : MonoBehaviour
{
    public static gameSceneManager instance;

    public List<string> itemList = new List<string>();

    GameObject selectOBJ;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        string items = GameInfoDataManager.GetInstance().GetAllDontDestoryInventory() + "," + GameInfoDataManager.GetInstance().GetAllInventory();
        foreach (string itemName in items.Split(','))
        {
            if (itemName != string.Empty)
            {
                getItem(itemName);
            }
        }
    }

    public void getItem(string itemName)
    {
        if (uiManager.instance != null) uiManager.instance.addItem(itemName);
        else HomeuiManager.instance.addItem(itemName);
    }

    public void getItem(Transform item, string itemName, bool dontDestoryItemByLoad = false)
    {
        if (uiManager.instance != null) uiManager.instance.GetItem(item, itemName, dontDestoryItemByLoad);
        else HomeuiManager.instance.GetItem(item, itemName, dontDestoryItemByLoad);
    }

    /// <summary>
    /// isSelect: the item used is the selected one, so the selection is cleared.
    /// </summary>
    public void useItem(string itemName, bool isSelect = false)
    {
        itemList.Remove(itemName);
        if (uiManager.instance != null) uiManager.instance.deleItem(itemName);
        else HomeuiManager.instance.deleItem(itemName);
        if (isSelect)
        {
            selectOBJ = null;
        }
    }

    public void onSelectItem(GameObject go)
    {
        selectOBJ = go;
    }

    public GameObject GetSelectOBJ()
    {
        return selectOBJ;
    }

    public GameObject showPanel(string name)
    {
        return PanelManager.GetInstance().Load("g" + GameManager.cur_level + "/", name) as GameObject;
    }

    public void lastPanel(bool isDestroy)
    {
        PanelManager.GetInstance().lastPanel(isDestroy);
    }
}
