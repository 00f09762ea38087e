/*
 * Loads tip texts from the Data/config XML resource into a static three-level table and returns
 * them by game, page and device language. Start fills the table only while it is empty. getInfo
 * picks a country string from Application.systemLanguage, looks up game, page and country in turn,
 * and logs and returns an empty string at the first missing key.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using UnityEngine.UI;

public class readTipData : MonoBehaviour
{
    public static readTipData instance;
    public Text readData;
    /// <summary>
    /// Keys run game ID, then page, then the row's first cell, which getInfo reads as one of three
    /// country strings; all keys are strings, so game 5 page 2 is looked up as "5" and "2".
    /// </summary>
    public static Dictionary<string, Dictionary<string, Dictionary<string, string>>> langhuageDire = new Dictionary<string,Dictionary<string,Dictionary<string,string>>>();


    // Use this for initialization
    void Start()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }

    public static string getInfo(int gameID, int Page)
    {
        string currentCountry = string.Empty;
        // Chinese variants pick the first country string, Japanese the second and every other
        // language the third.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional:
                currentCountry = "中国";
                break;
            case SystemLanguage.Japanese:
                currentCountry = "日本";
                break;
            default:
                currentCountry = "美国";
                break;
        }
        if (!langhuageDire.ContainsKey( gameID + string.Empty))
        {
            print("当前EXCEl里没有该游戏提示，请添加GameID--"+gameID);
            return string.Empty;
        }
        if (!langhuageDire[gameID + string.Empty].ContainsKey(Page + string.Empty))
        {
            print("当前EXCEl里没有该页提示，请添加Page--" + Page);
            return string.Empty;
        }
        if (!langhuageDire[gameID + string.Empty][Page + string.Empty].ContainsKey(currentCountry))
        {
            print("当前EXCEl里没有该国家提示，请添加Contury--" + currentCountry);
            return string.Empty;
        }
        return langhuageDire[gameID + string.Empty][Page + string.Empty][currentCountry];
    }

    void newRead()
    {
        XmlDocument doc = new XmlDocument();
        //加载XML.  
        TextAsset textAsset = (TextAsset)Resources.Load("Data/config");
        doc.LoadXml(textAsset.text);
        XmlNodeList xnlN = null;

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
                    // The first Row is always skipped.
                    if (count == 1) {
                        continue;
                    }
                    if (xn.ChildNodes[0] != null && (xn.ChildNodes[0].ChildNodes[0] != null))
                    {
                        // Fresh maps are built for every row but inserted only when the game or
                        // page is new, so no two rows share a map.
                        var GameMap = new Dictionary<string, string>();
                        var PageMap = new Dictionary<string, Dictionary<string, string>>();
                        string tipID = xn.ChildNodes[0].ChildNodes[0].InnerText;
                        string gameID = xn.ChildNodes[1].ChildNodes[0].InnerText;
                        // Rows without a page value are skipped.
                        if (xn.ChildNodes[2].ChildNodes[0] == null) {
                            continue;
                        }
                       
                        string page = xn.ChildNodes[2].ChildNodes[0].InnerText;
                       
                        string text = xn.ChildNodes[3].ChildNodes[0].InnerText;
                        GameMap.Add(tipID, text);
                        PageMap.Add(page, GameMap);
                        // An empty first cell ends the whole load, leaving later rows unread.
                        if (tipID == string.Empty) {
                            return;
                        }

                        if (!langhuageDire.ContainsKey(gameID))
                        {
                            langhuageDire.Add(gameID, PageMap);
                        }
                        else
                        {
                            // A known game gets a new page map, or for a known page the entry is
                            // added or overwritten, so a repeated game, page and country keeps the
                            // last row's text.
                            if (!langhuageDire[gameID].ContainsKey(page))
                            {
                                langhuageDire[gameID].Add(page, GameMap);
                            }
                            else
                            {
                                if (!langhuageDire[gameID][page].ContainsKey(tipID))
                                {
                                    langhuageDire[gameID][page].Add(tipID, text);
                                }
                                else
                                {
                                    langhuageDire[gameID][page][tipID] = text;
                                }
                            }
                        } 
                    }
                }
            }
        }
    }
}
