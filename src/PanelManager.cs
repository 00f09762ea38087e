/*
 * Keeps a singleton list of panels instantiated from Resources, ordered from the oldest to the
 * most recently shown. Load reuses a panel with the same name, or instantiates the prefab at
 * "Prefabs/" plus path and name under Canvas_scene/PanelRoot. lastPanel hides or destroys the
 * newest panel that is still active. Destroyed entries are pruned before the searches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens panels from prefabs under "Prefabs/", keeps them in the order opened, and closes the
/// newest shown one: hidden (shown again by Load with its state) or destroyed.
/// </summary>
public class PanelManager : MonoBehaviour
{
    static PanelManager instance;

    List<GameObject> panelList = new List<GameObject>();

    public static PanelManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "PanelManager";
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent(typeof(PanelManager)) as PanelManager;
        }
        return instance;
    }

    public object Load(string path, string name)
    {
        // Destroyed panels compare equal to null, and removing them first keeps the name checks
        // from touching dead objects.
        panelList.RemoveAll(p => p == null);
        GameObject go = panelList.Find(p => p.name == name);
        if (go != null)
        {
            panelList.Remove(go);
            // Moving the reused panel to the end makes lastPanel treat it as the newest.
            panelList.Add(go);
            go.SetActive(true);
            return go;
        }
        return LoadOther("Prefabs/" + path + name, GameObject.Find("Canvas_scene/PanelRoot").transform);
    }

    public object LoadOther(string path, Transform parent)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            print("没有找到面板: " + path);
            return null;
        }
        GameObject go = Instantiate(prefab, parent, false);
        // Renaming drops the "(Clone)" suffix, so Load and GetPanel can match on prefab names.
        go.name = prefab.name;
        panelList.Add(go);
        return go;
    }

    public Transform GetPanel(string name)
    {
        // The search runs backwards, so among panels sharing a name, the newest is returned.
        for (int i = panelList.Count - 1; i >= 0; i--)
        {
            if (panelList[i] != null && panelList[i].name == name)
            {
                return panelList[i].transform;
            }
        }
        return null;
    }

    public void lastPanel(bool isDestroy)
    {
        panelList.RemoveAll(p => p == null);
        for (int i = panelList.Count - 1; i >= 0; i--)
        {
            GameObject go = panelList[i];
            // Hidden panels are skipped. For example, in the list [A active, B hidden],
            // lastPanel(false) hides A.
            if (go.activeSelf)
            {
                if (isDestroy)
                {
                    panelList.RemoveAt(i);
                    Destroy(go);
                }
                else
                {
                    go.SetActive(false);
                }
                return;
            }
        }
    }
}
