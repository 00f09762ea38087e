/*
 * Loads dialogue lines from a spreadsheet saved as XML (the TextAsset Data/talk in Resources) into
 * a static dictionary keyed by talk ID as text. The first request triggers parsing. Each row after
 * the header appends "speaker|text" to its ID's list, so a talk's lines keep their sheet order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 对话数据，表格列为 ID、说话人、内容；同一 ID 的多行按顺序组成一段对话
/// </summary>
public class talkInfos {

    static Dictionary<string, ArrayList> talkDire = new Dictionary<string, ArrayList>();

    /// <summary>
    /// Each line is "speaker|text".
    /// </summary>
    public static ArrayList getTalkList(int talkID)
    {
        // An empty cache means the sheet has not been read yet. If the sheet yields no rows, the
        // file is read again on every call.
        if (talkDire.Count == 0)
        {
            newRead();
        }
        // The int ID is turned into the text key, so 12 looks up "12".
        if (!talkDire.ContainsKey(talkID + string.Empty))
        {
            Debug.Log("当前EXCEl里没有该对话，请添加talkID--" + talkID);
            return new ArrayList();
        }
        // The stored list itself is returned, not a copy, so changes made by a caller alter the
        // cache.
        return talkDire[talkID + string.Empty];
    }

    static void newRead()
    {
        XmlDocument doc = new XmlDocument();
        TextAsset textAsset = (TextAsset)Resources.Load("Data/talk");
        doc.LoadXml(textAsset.text);
        XmlNodeList xnlN = null;
        foreach (XmlNode node in doc.LastChild.ChildNodes)
        {
            // Only a child whose first attribute is "Sheet1" is used, and a later match replaces
            // an earlier one.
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
                    if (count == 1)
                    {
                        continue;//第一行为标题行
                    }
                    // Each data row must have at least three cells, and each cell needs a child
                    // node. The first child's inner text gives the ID, the speaker and the text.
                    string talkID = xn.ChildNodes[0].ChildNodes[0].InnerText;
                    string speaker = xn.ChildNodes[1].ChildNodes[0].InnerText;
                    string text = xn.ChildNodes[2].ChildNodes[0].InnerText;
                    if (!talkDire.ContainsKey(talkID))
                    {
                        talkDire.Add(talkID, new ArrayList());
                    }
                    talkDire[talkID].Add(speaker + "|" + text);
                }
            }
        }
    }
}
