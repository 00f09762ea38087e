/*
 * Drives a row of up to four sliding lock pins. Each tap on a pin steps its value back and forth
 * across 0..levelCount-1, tweens the pin to a stored height for that value, and then compares the
 * first btnCount values with the answers. Start finds the pins under "op", registers Click1 for
 * each one, and places each pin at its starting value through changePassWord. Once the answer
 * matches, onOpen runs, and isOpen stops any further pin movement.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class pic_UP_Down_move : baseGuizi {

    Transform btn_return;
    Transform showItemGet;
    Transform item1;
    Transform openRoot;
    Transform item_btn1;
    Transform item_btn2;
    Transform item_btn3;
    Transform item_btn4;
    /// <summary>
    /// Number of pins that take part in the answer check; only the values 1 to 4 can ever open.
    /// </summary>
    public int btnCount;
    /// <summary>
    /// Count of values each pin cycles through; Click1 keeps a pin's value within 0..levelCount-1.
    /// </summary>
    public int levelCount;
    /// <summary>
    /// Current value of each pin, set in the Inspector as its starting position.
    /// </summary>
    public int lock1;
    public int lock2;
    public int lock3;
    public int lock4;
    /// <summary>
    /// Local Y heights for the values 0, 1, 2 and 3; any other value moves the pin to Y = 0.
    /// </summary>
    public float targetPos1;
    public float targetPos2;
    public float targetPos3;
    public float targetPos4;
    public int ans1;
    public int ans2;
    public int ans3;
    public int ans4;

    bool isOpen;

    /// <summary>
    /// Direction of each pin: false while its value is counting up, true while it is counting down.
    /// </summary>
    bool up1;
    bool up2;
    bool up3;
    bool up4;

    void Start ()
    {
        item_btn1 = transform.Find("op/1");
        item_btn2 = transform.Find("op/2");
        item_btn3 = transform.Find("op/3");
        item_btn4 = transform.Find("op/4");
        openRoot = transform.Find("openRoot");
        if (item_btn1 != null)
        {
            EventInterface.AddOnEvent(item_btn1.gameObject, gameObject, "Click1", "onClick");
            // Runs the full changePassWord step at setup, so the sound plays, and a starting
            // layout that already matches the answer opens at once.
            changePassWord(item_btn1.gameObject, lock1);
        }
        if (item_btn2 != null)
        {
            EventInterface.AddOnEvent(item_btn2.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn2.gameObject, lock2);
        }
        if (item_btn3 != null)
        {
            EventInterface.AddOnEvent(item_btn3.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn3.gameObject, lock3);
        }
        if (item_btn4 != null)
        {
            EventInterface.AddOnEvent(item_btn4.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn4.gameObject, lock4);
        }

    }
    /// <summary>
    /// Steps the tapped pin in ping-pong order. With levelCount 4, a pin starting at 0 goes 1, 2,
    /// 3, 2, 1, 0, 1, and so on, because passing an end jumps back one step inside the range and
    /// flips the direction.
    /// </summary>
    public void Click1(GameObject go)
    {
        Transform target = go.transform;
        if (target == item_btn1)
        {
            if (up1)
            {
                lock1--;
                if (lock1 == -1)
                {
                    lock1 = 1;
                    up1 = false;
                }
            }
            else
            {
                lock1++;
                if (lock1 == levelCount)
                {
                    // Reaching levelCount means the top value levelCount-1 was just shown, so the
                    // next value is the one below it.
                    lock1 = levelCount - 2;
                    up1 = true;
                }
            }
            changePassWord(go, lock1);
          
        }
        else if (target == item_btn2)
        {
            if (up2)
            {
                lock2--;
                if (lock2 == -1)
                {
                    lock2 = 1;
                    up2 = false;
                }
            }
            else
            {
                lock2++;
                if (lock2 == levelCount)
                {
                    lock2 = levelCount - 2;
                    up2 = true;
                }
            }
            changePassWord(go, lock2);
            
        }
        else if (target == item_btn3)
        {
            if (up3)
            {
                lock3--;
                if (lock3 == -1)
                {
                    lock3 = 1;
                    up3 = false;
                }
            }
            else
            {
                lock3++;
                if (lock3 == levelCount)
                {
                    lock3 = levelCount - 2;
                    up3 = true;
                }
            }
            changePassWord(go, lock3);
        }
        else if (target == item_btn4)
        {
            if (up4)
            {
                lock4--;
                if (lock4 == -1)
                {
                    lock4 = 1;
                    up4 = false;
                }
            }
            else
            {
                lock4++;
                if (lock4 == levelCount)
                {
                    lock4 = levelCount - 2;
                    up4 = true;
                }
            }
            changePassWord(go, lock4);
        }
    }

    /// <summary>
    /// Moves the pin, plays the tap sound and then checks the answer; once isOpen is set, it
    /// returns first, so the pins stop moving.
    /// </summary>
    void changePassWord(GameObject go, int numb)
    {
        if (isOpen)
        {
            return;
        }
        float targetY = 0;
        switch (numb)
        {
            case 0: targetY = targetPos1;
                break;
            case 1: targetY = targetPos2; 
                break;
            case 2: targetY = targetPos3; 
                break;
            case 3: targetY = targetPos4;
                break;
        }
        // A 0.3 s tween; with numb 2 the pin slides to targetPos3.
        go.transform.DOLocalMoveY(targetY, 0.3f);
        
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Only the first btnCount pins are compared; the unused lock and ans fields are ignored.
        if (btnCount == 1)
        {
            if (lock1 == ans1)
            {
                onOpen();
                isOpen = true;
            }
        }
        else if (btnCount == 2)
        {
            if (lock1 == ans1&&lock2== ans2)
            {
                onOpen();
                isOpen = true;
            }
        }
        else if (btnCount == 3)
        {
            if (lock1 == ans1 && lock2 == ans2&&lock3== ans3)
            {
                onOpen();
                isOpen = true;
            }
        }
        else if (btnCount == 4)
        {
            if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4)
            {
                onOpen();
                isOpen = true;
            }
        }
    }
}
