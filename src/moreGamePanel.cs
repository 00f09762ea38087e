/*
 * Popup that lists the icons downloaded by MoreGameManager and opens the matching link when an
 * icon or its button is pressed. Awake scales the root in, fills the title and builds one cloned
 * item per iconInfo key. Each item's Image object is renamed to that key so Click and Click1 can
 * find the link in urlList.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class moreGamePanel : MonoBehaviour
{

    Transform close_btn1;

    Transform root;
    Transform itemClone;
    Transform Content;
    Text TitleText;
    string appl;

    void Awake()
    {
        itemClone = transform.Find("root/item");
        root = transform.Find("root");
        Content = root.Find("Scroll View/Viewport/Content");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);

        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();


        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        TitleText.text = otherInfo.getInfo(12);
        initGameList();
    }

    void initGameList()
    {
        foreach (int item in MoreGameManager.GetInstance().iconInfo.Keys)
        {
            Transform obj = Instantiate(itemClone);
            obj.Find("Image/goto/Text").GetComponent<Text>().text = otherInfo.getInfo(13);
            obj.Find("Image").GetComponent<Image>().sprite = MoreGameManager.GetInstance().iconInfo[item];
            NewEventInterface.AddOnEvent(obj.Find("Image"), Click, "ButtononClick");
            NewEventInterface.AddOnEvent(obj.Find("Image/goto"), Click1, "ButtononClick");
            // The key becomes the name that the click handlers use for the urlList lookup.
            obj.Find("Image").name = item + string.Empty;
            obj.gameObject.SetActive(true);
            obj.SetParent(Content, false);
        }
        // Content width is one item width per config entry: with items 300 wide and 4 entries it
        // becomes 1200, and the height is unchanged.
        Content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(itemClone.GetComponent<RectTransform>().sizeDelta.x * MoreGameManager.GetInstance().urlList.Count, Content.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }

    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        if (tr == close_btn1)
        {
            // Shrinks to zero and destroys the panel only when the tween is killed, which DOTween
            // does on completion by default.
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
    }
    void Click(Transform tr)
    {
        // The Image's name holds the key; a key that is not in urlList throws
        // KeyNotFoundException.
        string url = MoreGameManager.GetInstance().urlList[tr.name];
        print(url);
        Application.OpenURL(url);
    }

    void Click1(Transform tr)
    {
        // The goto button sits under the Image, so the key is its parent's name.
        string url = MoreGameManager.GetInstance().urlList[tr.parent.name];
        print(url);
        Application.OpenURL(url);
    }


    void Update()
    {

    }
}
