/*
 * Tap-counter lock with one or two buttons. Each tap on a button lights one more of its child
 * markers and wraps back to none after ten. When the counts match a1, and also a2 with two
 * buttons, the lock opens once through onOpen if GetCanOp allows it. Disabling the object resets
 * both counts and their markers.
 */
using UnityEngine;

public class inputNumbPassWord_g6 : baseGuizi {

    private Transform btn1;
    private Transform btn2;
    private int cur1 = 0;
    private int cur2 = 0;
    public int btnCount;
    public int a1 = 0;
    public int a2 = 0;

    private bool isOver;

    void Start() {

        btn1 = transform.Find("1");
        btn2 = transform.Find("2");


        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click);
            init(btn1);
        }
        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click);
            init(btn2);
        }

    }

    void OnDisable() {
        if (btn1) {
            cur1 = 0;
            init(btn1);
        }
        if (btn2) {
            cur2 = 0;
            init(btn2);
        }
    }

    //初始化为0
    void init(Transform tr) {
        for (int i = 0; i < tr.childCount; i++) {
            tr.GetChild(i).gameObject.SetActive(false);
        }
    }

    void showNumb(Transform tr, int numb) {
        // Lights children 0 to numb-1, for example numb 3 lights children 0, 1 and 2; because
        // counts reach 10, a button needs at least ten children.
        for (int i = 0; i < numb; i++) {
            tr.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void Click(Transform tr) {
        if (isOver) {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1) {
            // Counts run from 0 to 10: a tap at 9 lights the tenth marker, and the next tap clears
            // every marker back to 0.
            if (cur1 == 10) {
                init(tr);
                cur1 = 0;
            }
            else {
                cur1 = 1 + cur1;
                showNumb(tr, cur1);
            }
        }
        else if (tr == btn2) {
            if (cur2 == 10) {
                init(tr);
                cur2 = 0;
            }
            else {
                cur2 = 1 + cur2;
                showNumb(tr, cur2);
            }
        }
        check();
    }

    void check() {
        // Any btnCount other than 1 or 2 never succeeds.
        if (btnCount == 1)
        {
            if (cur1 == a1)
            {
                success();
            }
        }
        else if (btnCount == 2)
        {
            if (cur1 == a1 && cur2 == a2)
            {
                success();
            }
        }
    }

    void success() {
        if (GetCanOp())
        {
            onOpen();
            // isOver is set only when opening succeeds, so after a refusal a later matching count
            // can try again.
            isOver = true;
        }
        else
        {
            print(1212);
        }
    }

}
