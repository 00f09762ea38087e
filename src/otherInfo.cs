/*
 * Loads a table of localized tips from the XML spreadsheet resource Data/OtherInfo into the static
 * langhuageDire, keyed first by game ID and then by a country key, and returns one entry per game
 * through getInfo. The first otherInfo to wake fills the table, and later instances skip the read
 * because the static dictionary outlives them. getInfo picks the country key from the device's
 * system language and returns an empty string when the game or the country has no entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class otherInfo : MonoBehaviour {          

    public static otherInfo instance;

    void Awake()
    {
        instance = this;
        // The dictionary is static, so checking its count stops a later instance from parsing the
        // file again and adding the same rows twice.
        if (langhuageDire.Count == 0)
        {
            newRead();
        } 
    }
    public static string getInfo(int gameID)
    {
        string country = string.Empty;
        SystemLanguage language = Application.systemLanguage;

        // Every Chinese variant maps to the 中国 key, Japanese maps to 日本, and every other language
        // falls back to USA. These keys have to match the texts in the sheet's first column.
        if (language == SystemLanguage.Chinese ||
            language == SystemLanguage.ChineseSimplified ||
            language == SystemLanguage.ChineseTraditional)
        {
            country = "中国";
        }
        else if (language == SystemLanguage.Japanese)
        {
            country = "日本";
        }
        else
        {
            country = "USA";
        }
             

        // The ID is turned into a string because newRead stores cell text as keys. A missing entry
        // only logs a hint and returns an empty string, so callers get no exception.
        if (!langhuageDire.ContainsKey(string.Empty + gameID))
        {
            print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);                   
            return string.Empty;
        }
        if (!langhuageDire[string.Empty + gameID].ContainsKey(country))
        {
            print("当前EXCEl里没有该国家提示，请添加Contury--" + country);
            return string.Empty;
        }
        return langhuageDire[string.Empty + gameID][country];
    }

    /// <summary>
    /// The outer key is the game ID text from a row's second-to-last cell, the inner key is the
    /// country text from its first cell, and the value is the text of its last cell.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Rows are found under the document's last child: its child whose first attribute is Sheet1,
    /// then that node's first child.
    /// </summary>
    void newRead()
    {
        var xml = new XmlDocument();
        TextAsset xmlFile = Resources.Load("Data/OtherInfo") as TextAsset;
        xml.LoadXml(xmlFile.text);
        XmlNodeList worksheet = null;
        XmlNode xnLast = xml.LastChild;
        // If several children match, the last one wins. If none match, worksheet stays null and
        // nothing is loaded.
        foreach (XmlNode node in xnLast.ChildNodes)
        {
            if (node.Attributes.Count>0 && node.Attributes[0].Value== "Sheet1")
            {
                worksheet = node.FirstChild.ChildNodes;
            }
        }        
        if (null!= worksheet)
        {
            int count = 0;
            foreach (XmlNode node in worksheet)
            {               
                if (node.Name == "Row")
                {
                    count++;

                    // The first Row is a header and is skipped. Only Row nodes are counted, so
                    // other node types before it don't change which row is skipped.
                    if (count == 1)
                    {
                        continue;
                    }

                    if(null!=node.ChildNodes[0]&& null != node.ChildNodes[0].ChildNodes[0])
                    {
                        Dictionary<string, string> dir_curGame = new Dictionary<string, string>();                   

                        string speName = node.ChildNodes[0].ChildNodes[0].InnerText;
                        // Cells are read by position from the end of the row. For example, a row
                        // with cells 日本, 5 and text stores langhuageDire["5"]["日本"] = "text".
                        string gameID= node.ChildNodes[node.ChildNodes.Count-2].ChildNodes[0].InnerText;
                        string speInfo= node.ChildNodes[node.ChildNodes.Count-1].ChildNodes[0].InnerText;
                        dir_curGame.Add(speName, speInfo);

                        // An empty country cell ends the whole read, so any rows after the first
                        // blank one are ignored.
                        if (speName == string.Empty)
                        {
                            break;
                        }

                        if (!langhuageDire.ContainsKey(gameID))
                        {
                            langhuageDire.Add(gameID, dir_curGame);
                        }
                        else
                        {
                            // A repeated pair of game ID and country overwrites the earlier text.
                            if (!langhuageDire[gameID].ContainsKey(speName))
                            {
                                langhuageDire[gameID].Add(speName, speInfo);
                            }
                            else
                            {
                                langhuageDire[gameID][speName] = speInfo;
                            }
                        }
                    }
                }
            }
        }
    }



}
