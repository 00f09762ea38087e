/*
 * Checks that buttons are pressed in the order given by Answerstr, a comma-separated list of
 * digits matched against the button names. check advances index on each correct press. A wrong
 * press, or the final correct one, makes Click1 fall through to init, which restarts the sequence
 * and resets the rotations of buttons "1" and "2". When the last digit matches and GetCanOp allows
 * it, onOpen is called and isOver blocks any further presses.
 */
using UnityEngine;

public class click_by_one_by : baseGuizi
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
    /// <summary>
    /// Must be non-empty before the first press, because check indexes st, which is only filled
    /// when Answerstr has text. int.Parse accepts spaces around each entry, as in "1, 2".
    /// </summary>
    public string Answerstr;
    string nextNumb;
    int index;
    /// <summary>
    /// 正确答案
    /// </summary>
    string[] st;
    bool isOver;
    void Start()
    {
        if (Answerstr != "")
        {
            st = Answerstr.Split(',');
            index = 0;
        }
        // Each child of "btn" is wired to Click1 by method name. Only children named "0" to "9"
        // have any effect; other names return without resetting.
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
        transform.Find("btn/1").localRotation = Quaternion.Euler(0, 0, numb1 * -90);
        transform.Find("btn/2").localRotation = Quaternion.Euler(0, 0, numb2 * -90);
    }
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
                // Each correct press turns button "1" by a further -90 degrees. After two such
                // presses, numb1 is 2 and the angle is -180 degrees.
                go.transform.localRotation = Quaternion.Euler(0, 0, numb1 * -90);
                return;
            }


        }
        else if (go.name == "2")
        {
            if (check(go.name))
            {
                numb2++;
                go.transform.localRotation = Quaternion.Euler(0, 0, numb2 * -90);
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
        // Reached on a wrong digit and also on the final correct one, because check returns false
        // there. With Answerstr "2,5", pressing 2 and then 5 opens the lock and then resets index
        // and the rotations.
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
                    isOver = true;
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
