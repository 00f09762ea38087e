/*
 * Store popup with three purchase buttons, a restore button and a close button, all handled by
 * onClick. Awake scales the root in and shows prices from PurchaseManager only when
 * GameManager.storeInitOk is set. It fills the detail texts from langChange. onClick calls the
 * matching GameManager or PurchaseManager method and then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class storePanel : MonoBehaviour
{

    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform close_btn1;

    Transform root;

    Transform reStore_btn;

    Text priceText1;
    Text priceText2;
    Text priceText3;

    Text detil1;
    Text detil2;
    Text detil3;

    string appl;
    /// <summary>
    /// Guards against a second click while the panel is closing, so at most one purchase or restore
    /// call is made per panel.
    /// </summary>
    bool isClick;
    void Awake()
    {
        btn1 = transform.Find("root/curLevel_btn");
        btn2 = transform.Find("root/allLevel_btn");
        btn3 = transform.Find("root/Ad_btn");

        reStore_btn = transform.Find("root/reStore_btn");

        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        priceText1 = transform.Find("root/curLevel_btn/Text").GetComponent<Text>();
        priceText2 = transform.Find("root/allLevel_btn/Text").GetComponent<Text>();
        priceText3 = btn3.Find("Text").GetComponent<Text>();

        detil1 = transform.Find("root/detil1").GetComponent<Text>();
        detil2 = transform.Find("root/detil2").GetComponent<Text>();
        detil3 = transform.Find("root/detil3").GetComponent<Text>();


        EventInterface.AddOnEvent(btn1.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn2.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn3.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(reStore_btn.gameObject, gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, gameObject, "onClick", "onClick");

        string price1 = string.Empty;
        string price2 = string.Empty;
        string price3 = string.Empty;
        // Before the store is initialised the labels stay empty and PurchaseManager is not
        // queried.
        if (GameManager.storeInitOk)
        {
            PurchaseManager purchaseManager = PurchaseManager.GetInstance();
            price1 = purchaseManager.GetPrice("magic_alltips");
            price2 = purchaseManager.GetPrice("magic_tips2");
            price3 = purchaseManager.GetPrice("magic_ads");

        }
        // Labels are crossed over: curLevel_btn shows the magic_tips2 price and allLevel_btn shows
        // the magic_alltips price.
        priceText1.text = price2;
        priceText2.text = price1;
        priceText3.text = price3;

        detil1.text = langChange.GetstoreDetil1();
        detil2.text = langChange.GetstoreDetil2();
        detil3.text = langChange.GetstoreDetil3();
    }

    public void onClick(GameObject go)
    {
        if (isClick)
        {
            return;
        }
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        isClick = true;
        if (tr == btn1)
        {
            GameManager.GetInstance().buyHelp();

        }
        else if (tr == btn2)
        {
            GameManager.GetInstance().buyAllHelp();
        }
        else if (tr == btn3)
        {
            GameManager.BuyAD();
        }
        else if (tr == reStore_btn)
        {
            // The waiting display is shown before the restore starts.
            GameManager.GetInstance().showWaiting(30);
            PurchaseManager.GetInstance().Restore();
        }

        // Every button, including close and restore, ends by shrinking and destroying the panel.
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }


    void Update()
    {

    }
}
