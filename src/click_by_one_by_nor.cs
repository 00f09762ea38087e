/*
 * Runs the same ordered-press check as click_by_one_by, but without turning any button. Answerstr
 * lists the digits to press, and check advances index on each correct press. A wrong press or the
 * final press sends Click1 into init, which resets index and the counters. The last correct digit
 * calls onOpen when GetCanOp allows it.
 */
using UnityEngine;

public class click_by_one_by_nor : baseGuizi
{
    int numb1;
    int numb2;
    int numb3;
    int numb4;
    int numb5;
    int numb6;
    int numb7;
    int numb8;
    int numb9;
    int numb10;
    public string Answerstr;
    string nextNumb;
    int index;
    /// <summary>
    /// 正确答案
    /// </summary>
    string[] st;
    /// <summary>
    /// When true, isOver is never set, so after the lock opens the sequence can be entered again,
    /// and onOpen is called on each further full match.
    /// </summary>
    public bool 结束了还可以继续点;
    bool isOver;
    void Start()
    {
        // Answerstr must hold text before the first press; otherwise st stays null and check has
        // nothing to index. Entries are read with int.Parse, so each must be an integer, as in
        // "3,0,7".
        if (Answerstr != "")
        {
            st = Answerstr.Split(',');
            index = 0;
        }
        foreach (Transform btn in transform.Find("btn"))
        {
            EventInterface.AddOnEvent(btn.gameObject, gameObject, "Click1");
        }

    }
    void init()
    {
        index = 0;
        numb1 = 0;
        numb2 = 0;
        numb3 = 0;
        numb4 = 0;
        numb5 = 0;
        numb6 = 0;
        numb7 = 0;
        numb8 = 0;
        numb9 = 0;
        numb10 = 0;
    }
    /// <summary>
    /// Unity calls this before Start on first activation, so init runs then as well. That is fine
    /// because init only resets fields and needs nothing that Start sets up.
    /// </summary>
    void OnEnable()
    {
        if (isOver)
        {
            return;
        }
        init();
    }
    public void Click1(GameObject go)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name == "1")
        {
            if (check(go.name))
            {
                numb1++;

                return;
            }
        }
        else if (go.name == "2")
        {
            if (check(go.name))
            {
                numb2++;

                return;
            }
        }
        else if (go.name == "3")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else if (go.name == "4")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else if (go.name == "5")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else if (go.name == "6")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else if (go.name == "7")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else if (go.name == "8")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else if (go.name == "9")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else if (go.name == "0")
        {
            if (check(go.name))
            {
                return;
            }
        }
        else
        {
            return;
        }
        // A wrong digit restarts the sequence from the first entry. For Answerstr "1,2", pressing
        // 1, 3, 2 ends with index back at 0: pressing 3 resets it, and 2 does not match the first
        // entry.
        init();
    }
    /// <summary>
    /// 检测答案
    /// </summary>
    bool check(string numb)
    {

        if (int.Parse(st[index]) == int.Parse(numb))
        {
            if (index == st.Length - 1)
            {
                print(11);
                if (GetCanOp())
                {
                    onOpen();
                    if (!结束了还可以继续点)
                    {
                        isOver = true;
                    }
                }
                return false;
            }
            else
            {

                index++;
                return true;
            }

        }
        return false;
    }
}
