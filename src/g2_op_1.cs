/*
 * Runs a two-ring toggle puzzle. Each ring (bg and bg1) has ten slots named 1 to 10, and each slot
 * shows state 1 or 2 depending on which of its first two children is active. Buttons 1 and 2
 * rotate a ring's states by one slot and turn its dial graphic, and button 3 cycles four states
 * between the rings. After every press, check decides whether to call onOpen.
 */
using UnityEngine;
using DG.Tweening;

public class g2_op_1 : baseGuizi
{
    Transform btn1;
    Transform btn2;
    Transform btn3;

    Transform item1;
    Transform item2;

    Transform zhuan1;
    Transform zhuan2;


    /// <summary>
    /// Step counters for the two dial graphics, kept between 0 and 9 so that each step is 36
    /// degrees.
    /// </summary>
    int r1;
    int r2;



    void Start()
    {
        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        EventInterface.AddOnEvent(btn1.gameObject, gameObject, "Click1");
        EventInterface.AddOnEvent(btn2.gameObject, gameObject, "Click1");
        EventInterface.AddOnEvent(btn3.gameObject, gameObject, "Click1");

        item1 = transform.Find("bg");
        item2 = transform.Find("bg1");


        zhuan1 = transform.Find("zhuan");
        zhuan2 = transform.Find("zhuan1");

    }

    /// <summary>
    /// One handler for all three buttons, dispatched on the clicked object's name; the solved check
    /// runs after every press.
    /// </summary>
    void Click1(GameObject go)
    {
        if (go.name == "1")
        {
            round(item1);
        }
        else if (go.name == "2")
        {
            round(item2);
        }
        else if (go.name == "3")
        {
            upDowm();
        }
        if (check())
        {
            onOpen();
        }
    }

    void round(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // All ten states are read before any is written, so the shift does not overwrite values it
        // still needs.
        int o1 = GetItemNumb(tr.Find("1"));
        int o2 = GetItemNumb(tr.Find("2"));
        int o3 = GetItemNumb(tr.Find("3"));
        int o4 = GetItemNumb(tr.Find("4"));
        int o5 = GetItemNumb(tr.Find("5"));
        int o6 = GetItemNumb(tr.Find("6"));
        int o7 = GetItemNumb(tr.Find("7"));
        int o8 = GetItemNumb(tr.Find("8"));
        int o9 = GetItemNumb(tr.Find("9"));
        int o10 = GetItemNumb(tr.Find("10"));

        // Each slot takes the next slot's state and slot 10 wraps around to slot 1's, e.g. states
        // 1,2,2,…,2 become 2,2,…,2,1.
        setItemNumb(tr.Find("1"), o2);
        setItemNumb(tr.Find("2"), o3);
        setItemNumb(tr.Find("3"), o4);
        setItemNumb(tr.Find("4"), o5);

        setItemNumb(tr.Find("5"), o6);
        setItemNumb(tr.Find("6"), o7);
        setItemNumb(tr.Find("7"), o8);
        setItemNumb(tr.Find("8"), o9);
        setItemNumb(tr.Find("9"), o10);
        setItemNumb(tr.Find("10"), o1);

        if (tr == item1)
        {
            r1 += 1;
            // Resets after ten steps: at r1 = 10 the angle would be -360, so r1 returns to 0 and
            // the dial goes back to 0 degrees.
            if (-r1 * 36 >= 360 || -r1 * 36 <= -360)
            {
                r1 = 0;
            }
            zhuan1.DOLocalRotate(new Vector3(0, 0, -r1 * 36), 0.05f, RotateMode.Fast);

        }
        else if (tr == item2)
        {
            r2 += 1;
            if (-r2 * 36 >= 360 || -r2 * 36 <= -360)
            {
                r2 = 0;
            }
            zhuan2.DOLocalRotate(new Vector3(0, 0, -r2 * 36), 0.05f, RotateMode.Fast);
        }

    }

    void upDowm()
    {
        // Four slots move in one cycle: bg slot 7 goes to bg1 slot 7, bg1 slot 7 to bg1 slot 8,
        // bg1 slot 8 to bg slot 8, and bg slot 8 to bg slot 7.
        int o1 = GetItemNumb(item1.Find("8"));
        int o2 = GetItemNumb(item1.Find("7"));

        int o3 = GetItemNumb(item2.Find("7"));
        int o4 = GetItemNumb(item2.Find("8"));

        setItemNumb(item1.Find("8"), o4);
        setItemNumb(item1.Find("7"), o1);

        setItemNumb(item2.Find("7"), o2);
        setItemNumb(item2.Find("8"), o3);

    }

    /// <summary>
    /// Child 0 active means 1; otherwise child 1 active means 2; neither active gives 0.
    /// </summary>
    int GetItemNumb(Transform tr)
    {
        if (tr.GetChild(0).gameObject.activeSelf)
        {
            return 1;
        }
        else if (tr.GetChild(1).gameObject.activeSelf)
        {
            return 2;
        }
        return 0;
    }
    /// <summary>
    /// Any value other than 1 or 2 leaves the slot unchanged, so a 0 read by GetItemNumb is not
    /// copied.
    /// </summary>
    void setItemNumb(Transform tr, int numb)
    {
        if (numb == 1)
        {
            tr.GetChild(0).gameObject.SetActive(true);
            tr.GetChild(1).gameObject.SetActive(false);
        }
        else if (numb == 2)
        {
            tr.GetChild(0).gameObject.SetActive(false);
            tr.GetChild(1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Solved only when every child of bg1, taken by index up to bg's child count, has an active
    /// child named 1.
    /// </summary>
    bool check()
    {
        for (int i = 0; i < item1.childCount; i++)
        {
            if (!item2.GetChild(i).Find("1").gameObject.activeSelf)
            {
                return false;
            }
        }
        print(123123);
        return true;
    }
}
