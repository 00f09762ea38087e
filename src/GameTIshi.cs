/*
 * Loads a tip table from the Resources text asset Data/GameTip, parsed as spreadsheet XML, into a
 * static two-level dictionary, and answers lookups against it by numeric ID and by a region label
 * taken from the device language. Start fills the table only while it is empty, so later instances
 * reuse the rows already loaded. getInfo is static and reads the same dictionary: it returns an
 * empty string when the table has not been filled yet or when the ID or region is missing.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
/// <summary>
/// 提示文字
/// </summary>
public class GameTIshi : MonoBehaviour {
    public static GameTIshi instance;
    /// <summary>
    /// The outer key is a row's first cell as text (the ID), the inner key is the row's region
    /// cell, and the value is the tip text.
    /// </summary>
    public  static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();

    void Start()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }

    public static string getInfo(int gameID)
    {
        // Both Chinese variants map to one label, Japanese maps to a second and every other
        // language falls back to a third; these labels must match the sheet's region column
        // exactly.
        string country = string.Empty;
        //设置语言包信息
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional:
                country = "中国";
                break;
            case SystemLanguage.Japanese:
                country = "日本";
                break;
            default:
                country = "美国";
                break;
        }
        // The ID is turned into its decimal string to match the text keys read from the sheet, so
        // 12 is looked up as "12".
        if (!langhuageDire.ContainsKey(gameID+string.Empty))
        {
            print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
            return string.Empty;
        }
        if (!langhuageDire[gameID + string.Empty].ContainsKey(country))
        {
            print("当前EXCEl里没有该国家提示，请添加Contury--" + country);
            return string.Empty;
        }

        return langhuageDire[gameID+string.Empty][country];
    }

    void newRead() {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external references inside the XML are not fetched while parsing.
        xmlDoc.XmlResolver = null;
        TextAsset textAsset = Resources.Load("Data/GameTip") as TextAsset;
        // Resources.Load returns null when Data/GameTip is absent, and reading .text then throws.
        xmlDoc.LoadXml(textAsset.text);
        XmlNodeList nodeList = null;
        // Looks through the children of the document's last top-level node for one whose first
        // attribute equals Sheet1; if several match, the last one wins, and the children of its
        // first child are taken as the rows.
        foreach (XmlNode ws in xmlDoc.LastChild.ChildNodes)
        {
            if (ws.Attributes.Count > 0 && ws.Attributes[0].Value == "Sheet1")
            {
                nodeList = ws.FirstChild.ChildNodes;//Table.ChildNodes;
            }
        }
        if (nodeList != null)
        {
            // i counts only Row elements, so the first Row is skipped as the header even when
            // other nodes come before it.
            int i = 0;
            foreach (XmlNode xmlNode in nodeList)
            {
                if (xmlNode.Name == "Row")
                {
                    i++;
                    if (i == 1)
                    {
                        continue;//第一行为标题行
                    }
                    // A row whose first cell has no child node is empty and is skipped completely.
                    if (xmlNode.ChildNodes[0] != null && xmlNode.ChildNodes[0].ChildNodes[0] != null)//空的格式为<Cell />
                    {
                        Dictionary<string, string> childConData = new Dictionary<string, string>();
                        string key = xmlNode.ChildNodes[0].ChildNodes[0].InnerText;
                        string stringCountry = string.Empty;
                        string stringValue = string.Empty;
                        // With exactly three cells, cells 1 and 2 hold the region and the text;
                        // with more than three, cells 2 and 3 are used and cell 1 is passed over.
                        // With fewer than three, both stay empty, so the text is stored under an
                        // empty region key.
                        if (xmlNode.ChildNodes.Count == 3)
                        {
                            stringCountry = xmlNode.ChildNodes[1].InnerText;
                            stringValue = xmlNode.ChildNodes[2].InnerText;
                        }
                        if (xmlNode.ChildNodes.Count > 3)
                        {
                            stringCountry = xmlNode.ChildNodes[2].InnerText;
                            stringValue = xmlNode.ChildNodes[3].InnerText;

                        }
                        childConData.Add(stringCountry, stringValue);
                        // An empty ID ends loading altogether, so every row after it is dropped
                        // too, not only this one.
                        if (key == string.Empty)
                        {
                            return;
                        }
                        // Rows are grouped by the first cell (the ID, as getInfo looks it up) and
                        // keyed by the region column; a repeated pair takes the later row's value.
                        if (!langhuageDire.ContainsKey(key))
                        {
                            langhuageDire.Add(key, childConData);
                        }
                        else
                        {
                            if (!langhuageDire[key].ContainsKey(stringCountry))
                            {
                                langhuageDire[key].Add(stringCountry, stringValue);
                            }
                            else
                            {
                                langhuageDire[key][stringCountry] = stringValue;
                            }
                        }
                    }
                }
            }

        }



    }
}
