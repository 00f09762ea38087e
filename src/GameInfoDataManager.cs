/*
 * Stores game progress in PlayerPrefs through a lazily created singleton that survives scene
 * loads. Two item lists are kept as comma-separated strings: one keyed by the current level in
 * GameManager.cur_level, and one under a fixed key shared by all levels. Both lists use the same
 * add and remove helpers. Flags for taken items, placed items and open states are stored as 0 or 1
 * ints under prefixed keys.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Saved progress in PlayerPrefs: the level's inventory, the inventory kept across loads (comma
/// lists), and per-name flags for got items, put items and open states.
/// </summary>
public class GameInfoDataManager : MonoBehaviour
{
    static GameInfoDataManager instance;

    public bool isSave = true;

    public static GameInfoDataManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "GameInfoDataManager";
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent(typeof(GameInfoDataManager)) as GameInfoDataManager;
        }
        return instance;
    }

    string inventoryKey()
    {
        // The key follows cur_level, so level 3 reads and writes "Inventory_3". A call made before
        // the level is set uses whatever level was set last.
        return "Inventory_" + GameManager.cur_level;
    }

    void addToList(string key, string itemName)
    {
        string items = PlayerPrefs.GetString(key, "");
        // This avoids a leading comma on the first item. For example, "" becomes "key", and adding
        // "rope" then gives "key,rope".
        PlayerPrefs.SetString(key, items == "" ? itemName : items + "," + itemName);
    }

    bool removeFromList(string key, string itemName)
    {
        // Remove deletes only the first match, so with "a,b,a", removing "a" leaves "b,a". When
        // the name is absent, the method returns false and the stored string is left unchanged.
        List<string> items = new List<string>(PlayerPrefs.GetString(key, "").Split(','));
        if (!items.Remove(itemName))
        {
            return false;
        }
        PlayerPrefs.SetString(key, string.Join(",", items.ToArray()));
        return true;
    }

    public void saveInventory(string itemName)
    {
        addToList(inventoryKey(), itemName);
    }

    public bool useInventory(string itemName)
    {
        return removeFromList(inventoryKey(), itemName);
    }

    public string GetAllInventory()
    {
        return PlayerPrefs.GetString(inventoryKey(), "");
    }

    public void saveDontDestoryInventory(string itemName)
    {
        addToList("DontDestoryInventory", itemName);
    }

    public bool useDontDestoryInventory(string itemName)
    {
        return removeFromList("DontDestoryInventory", itemName);
    }

    public string GetAllDontDestoryInventory()
    {
        return PlayerPrefs.GetString("DontDestoryInventory", "");
    }

    public bool GetGetItemState(string itemName)
    {
        return PlayerPrefs.GetInt("GetItem_" + itemName, 0) == 1;
    }

    public void ChangeGetItemState(string itemName, bool state)
    {
        PlayerPrefs.SetInt("GetItem_" + itemName, state ? 1 : 0);
    }

    public bool GetPutItemState(string itemName)
    {
        return PlayerPrefs.GetInt("PutItem_" + itemName, 0) == 1;
    }

    public void ChangePutItemState(string itemName, bool state)
    {
        PlayerPrefs.SetInt("PutItem_" + itemName, state ? 1 : 0);
    }

    public bool GetOPState(string key, bool defaultValue)
    {
        // A key that was never saved yields defaultValue, so each caller picks its own initial
        // open state.
        return PlayerPrefs.GetInt("OPState_" + key, defaultValue ? 1 : 0) == 1;
    }

    public void ChangeOPState(string key, bool state)
    {
        PlayerPrefs.SetInt("OPState_" + key, state ? 1 : 0);
    }
}
