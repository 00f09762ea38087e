/*
 * Runs a combination lock of up to eight picture buttons, which are child objects named "1" to
 * "8". Each press steps that button's counter, wrapping from MAXImage back to 1, and shows the
 * button's child named by the new number. The counters start from start1 to start8, which are
 * copied in Start and again on each re-enable while the lock is still closed. After every press
 * changePassWord compares the first btnCount counters with a1 to aN, and on a full match success
 * calls onOpen. Once isOpen is set, the pictures stop changing.
 */
using UnityEngine;

public class Change_picture_op : baseGuizi
{
    Transform item_btn1;
    Transform item_btn2;
    Transform item_btn3;
    Transform item_btn4;
    Transform item_btn5;
    Transform item_btn6;
    Transform item_btn7;
    Transform item_btn8;

    /// <summary>
    /// Buttons beyond this count still cycle but are never compared. A value outside 1 to 8 matches
    /// no branch in changePassWord, so success is never reached.
    /// </summary>
    public int btnCount;
    /// <summary>
    /// A counter that steps to MAXImage + 1 wraps to 1, so the picture children are numbered from
    /// 1, not 0.
    /// </summary>
    public int MAXImage;
    public int start1;
    public int start2;
    public int start3;
    public int start4;
    public int start5;
    public int start6;
    public int start7;
    public int start8;

    public int a1;
    public int a2;
    public int a3;
    public int a4;
    public int a5;
    public int a6;
    public int a7;
    public int a8;
    private bool isOpen;

    private bool isInit;
    int lock1, lock2, lock3, lock4, lock5, lock6, lock7, lock8;
    /// <summary>
    /// Unity calls OnEnable before Start on first activation, while isInit is still false, so the
    /// first setup happens only here.
    /// </summary>
    void Start()
    {
        lock1 = start1;
        lock2 = start2;
        lock3 = start3;
        lock4 = start4;
        lock5 = start5;
        lock6 = start6;
        lock7 = start7;
        lock8 = start8;

        item_btn1 = transform.Find("1");
        item_btn2 = transform.Find("2");
        item_btn3 = transform.Find("3");
        item_btn4 = transform.Find("4");
        item_btn5 = transform.Find("5");
        item_btn6 = transform.Find("6");
        item_btn7 = transform.Find("7");
        item_btn8 = transform.Find("8");

        init();

        isInit = true;
    }
    void OnEnable()
    {


        // Only re-enables after Start get here. An unsolved lock returns to its start pictures,
        // while a solved one keeps its counters.
        if (isInit)
        {
            if (!isOpen)
            {
                lock1 = start1;
                lock2 = start2;
                lock3 = start3;
                lock4 = start4;
                lock5 = start5;
                lock6 = start6;
                lock7 = start7;
                lock8 = start8;
                init();
            }
            return;
        }

    }
    /// <summary>
    /// The init flag makes changePassWord tolerate a missing picture child and skip both the sound
    /// and the answer check.
    /// </summary>
    void init()
    {
        if (item_btn1)
        {
            NewEventInterface.AddOnEvent(item_btn1, Click1);
            changePassWord(item_btn1.gameObject, lock1, true);
        }
        if (item_btn2)
        {
            NewEventInterface.AddOnEvent(item_btn2, Click1);
            changePassWord(item_btn2.gameObject, lock2, true);
        }
        if (item_btn3)
        {
            NewEventInterface.AddOnEvent(item_btn3, Click1);
            changePassWord(item_btn3.gameObject, lock3, true);
        }
        if (item_btn4)
        {
            NewEventInterface.AddOnEvent(item_btn4, Click1);
            changePassWord(item_btn4.gameObject, lock4, true);
        }
        if (item_btn5)
        {
            NewEventInterface.AddOnEvent(item_btn5, Click1);
            changePassWord(item_btn5.gameObject, lock5, true);
        }
        if (item_btn6)
        {
            NewEventInterface.AddOnEvent(item_btn6, Click1);
            changePassWord(item_btn6.gameObject, lock6, true);
        }
        if (item_btn7)
        {
            NewEventInterface.AddOnEvent(item_btn7, Click1);
            changePassWord(item_btn7.gameObject, lock7, true);
        }
        if (item_btn8)
        {
            NewEventInterface.AddOnEvent(item_btn8, Click1);
            changePassWord(item_btn8.gameObject, lock8, true);
        }
    }
    /// <summary>
    /// Example with MAXImage = 3 and lock1 = 3: the press makes lock1 4, which equals MAXImage + 1,
    /// so it wraps to 1 and picture "1" is shown. The wrap triggers on that exact value only, so
    /// start values are expected to lie between 0 and MAXImage.
    /// </summary>
    public void Click1(Transform tr)
    {
        GameObject go = tr.gameObject;
        if (tr == item_btn1)
        {
            lock1++;
            if (lock1 == MAXImage + 1)
            {
                lock1 = 1;
            }
            changePassWord(go, lock1);
        }
        else if (tr == item_btn2)
        {
            lock2++;

            if (lock2 == MAXImage + 1)
            {
                lock2 = 1;
            }
            changePassWord(go, lock2);

        }
        else if (tr == item_btn3)
        {
            lock3++;

            if (lock3 == MAXImage + 1)
            {
                lock3 = 1;
            }
            changePassWord(go, lock3);

        }
        else if (tr == item_btn4)
        {
            lock4++;

            if (lock4 == MAXImage + 1)
            {
                lock4 = 1;
            }
            changePassWord(go, lock4);

        }
        else if (tr == item_btn5)
        {
            lock5++;
            if (lock5 == MAXImage + 1)
            {
                lock5 = 1;
            }
            changePassWord(go, lock5);
        }
        else if (tr == item_btn6)
        {
            lock6++;
            if (lock6 == MAXImage + 1)
            {
                lock6 = 1;
            }
            changePassWord(go, lock6);
        }
        else if (tr == item_btn7)
        {
            lock7++;
            if (lock7 == MAXImage + 1)
            {
                lock7 = 1;
            }
            changePassWord(go, lock7);
        }
        else if (tr == item_btn8)
        {
            lock8++;
            if (lock8 == MAXImage + 1)
            {
                lock8 = 1;
            }

            changePassWord(go, lock8);

        }

    }
    void changePassWord(GameObject go, int numb, bool init = false)
    {

        // After success, presses still change the counters, but this return leaves the pictures
        // and the check untouched.
        if (isOpen)
        {
            return;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
        if (init)
        {
            if (go.transform.Find(numb + ""))
            {
                go.transform.Find(numb + "").gameObject.SetActive(true);
            }
            return;
        }

        // Unlike the init path, this lookup is used without a check, so a child named by numb must
        // exist.
        go.transform.Find(numb + "").gameObject.SetActive(true);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // With btnCount = 2, lock1 == a1 and lock2 == a2 is enough, whatever buttons 3 to 8 show.
        if (btnCount == 1)
        {
            if (lock1 == a1)
            {
                success();
            }

        }
        else if (btnCount == 2)
        {
            if (lock1 == a1 && lock2 == a2)
            {

                success();
            }

        }
        else if (btnCount == 3)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3)
            {
                success();
            }

        }
        else if (btnCount == 4)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4)
            {
                success();
            }

        }
        else if (btnCount == 5)
        {

            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5)
            {
                success();
            }

        }
        else if (btnCount == 6)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6)
            {
                success();
            }

        }
        else if (btnCount == 7)
        {
            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7)
            {
                success();

            }

        }
        else if (btnCount == 8)
        {

            if (lock1 == a1 && lock2 == a2 && lock3 == a3 && lock4 == a4 && lock5 == a5 && lock6 == a6 && lock7 == a7 && lock8 == a8)
            {
                success();
            }


        }

    }
    /// <summary>
    /// If GetCanOp refuses, isOpen stays false, and the next press that leaves every compared
    /// counter matching tries again.
    /// </summary>
    void success()
    {

        if (GetCanOp())
        {
            onOpen();
            isOpen = true;
        }

    }

}
