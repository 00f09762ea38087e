/*
 * Loads item texts from the Data/itemPro XML resource into a static table keyed by item ID and
 * returns them in the device language. Start fills the table only while it is empty, so later
 * instances reuse it. getInfo only reads the table and returns an empty string for unknown IDs or
 * before it is filled.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using UnityEngine.UI;

public class readItemData : MonoBehaviour
{
    public static readItemData instance;
    public Text readData;
    /// <summary>
    /// Each value holds three strings in the order read from cells 2, 3 and 4: index 0 for Chinese
    /// variants, 2 for Japanese, 1 for every other language.
    /// </summary>
    public static Dictionary<string, string[]> langhuageDire = new Dictionary<string, string[]>();


    // Use this for initialization
    void Start()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }

    public static string getInfo(string itemID)
    {
        if (!langhuageDire.ContainsKey(itemID))
        {
            return string.Empty;
        }
        int Index = 0;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional:
                Index = 0;
                break;
            case SystemLanguage.Japanese:
                Index = 2;
                break;
            default:
                Index = 1;
                break;
        }
        return langhuageDire[itemID][Index];
    }

    void newRead()
    {
        XmlDocument doc = new XmlDocument();
        //加载XML.  
        TextAsset textAsset = (TextAsset)Resources.Load("Data/itemPro");
        doc.LoadXml(textAsset.text);
        XmlNodeList xnlN = null;

        // Rows come from the children of the first child of the last node whose first attribute
        // reads Sheet1; with several matches the last one wins.
        foreach (XmlNode node in doc.LastChild.ChildNodes)
        {
            if (node.Attributes.Count > 0 && node.Attributes[0].Value == "Sheet1")
            {
                xnlN = node.FirstChild.ChildNodes;
            }
        }
        if (xnlN != null)
        {
            int count = 0;
            foreach (XmlNode xn in xnlN)
            {
                if (xn.Name == "Row")
                {

                    count++;
                    if (count < 1)
                    {
                        continue;
                    }
                    // Rows whose first cell has no content are skipped; cell 1 is never read.
                    if (xn.ChildNodes[0] != null && (xn.ChildNodes[0].ChildNodes[0] != null))
                    {
                        string itemID = xn.ChildNodes[0].ChildNodes[0].InnerText;
                        string CHN = xn.ChildNodes[2].ChildNodes[0].InnerText;
                        string USA = xn.ChildNodes[3].ChildNodes[0].InnerText;
                        string JPN = xn.ChildNodes[4].ChildNodes[0].InnerText;
                        // An empty ID stops the load entirely, leaving all later rows out of the
                        // table; a repeated ID keeps its first texts.
                        if (itemID == string.Empty)
                        {
                            return;
                        }
                        if (!langhuageDire.ContainsKey(itemID))
                        {
                            string[] langue = new string[3] { CHN, USA, JPN };
                            langhuageDire.Add(itemID, langue);
                        }
                    }
                }
            }
        }
    }
}
