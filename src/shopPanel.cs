/*
 * Popup with three item buttons and a close button, all routed to onClick, which plays the button
 * sound and closes the panel. Awake scales the root in, clears the three price labels, and fills
 * three detail labels from otherInfo entries 2 to 4.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class shopPanel : MonoBehaviour
{

    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform close_btn1;

    Transform root;

    Text priceText1;
    Text priceText2;
    Text priceText3;

    Text detil1;
    Text detil2;
    Text detil3;

    string appl;
    /// <summary>
    /// Set on the first click so that further clicks during the closing tween are ignored.
    /// </summary>
    bool isClick;
    void Awake()
    {
        btn1 = transform.Find("root/gold_btn");
        btn2 = transform.Find("root/meigui1");
        btn3 = transform.Find("root/meigui999");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        priceText1 = btn1.Find("Text").GetComponent<Text>();
        priceText2 = btn2.Find("Text").GetComponent<Text>();
        priceText3 = btn3.Find("Text").GetComponent<Text>();

        detil1 = transform.Find("root/detil1").GetComponent<Text>();
        detil2 = transform.Find("root/detil2").GetComponent<Text>();
        detil3 = transform.Find("root/detil3").GetComponent<Text>();


        // Each button passes its GameObject to onClick, which does not check which one was
        // pressed, so any of the four closes the panel.
        EventInterface.AddOnEvent(btn1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn2.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn3.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");

        priceText1.text = string.Empty;
        priceText2.text = string.Empty;
        priceText3.text = string.Empty;

        detil1.text = otherInfo.getInfo(2);
        detil2.text = otherInfo.getInfo(3);
        detil3.text = otherInfo.getInfo(4);
    }

    public void onClick(GameObject go)
    {
        if (isClick)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        isClick = true;
        // Destroy waits for the shrink tween to be killed, which happens on completion by default.
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }


    void Update()
    {

    }
}
