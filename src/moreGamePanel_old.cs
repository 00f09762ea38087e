/*
 * Same list popup, built from MoreGameManager_Old, where items are addressed by position rather
 * than by key. Items are created for indices 0 up to the icon count. Each Image is renamed to its
 * index so the click handlers can parse it back and read the link at that position in urlList.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class moreGamePanel_old : MonoBehaviour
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

        // Reads iconInfo[i] for each i below Count, matching downLoadImage, which keys icons by
        // line index starting at 0.
        for (int i = 0; i < MoreGameManager_Old.GetInstance().iconInfo.Count; i++)
        {
            Transform obj = Instantiate(itemClone);
            obj.Find("Image/goto/Text").GetComponent<Text>().text = otherInfo.getInfo(13);
            obj.Find("Image").GetComponent<Image>().sprite = MoreGameManager_Old.GetInstance().iconInfo[i];
            NewEventInterface.AddOnEvent(obj.Find("Image"), Click, "ButtononClick");
            NewEventInterface.AddOnEvent(obj.Find("Image/goto"), Click1, "ButtononClick");

            // The index is stored as the name, e.g. the third item is named 2, which Click parses
            // back to read urlList[2].
            obj.Find("Image").name = i + string.Empty;
            obj.gameObject.SetActive(true);
            obj.SetParent(Content, false);
        }
        // Width uses urlList.Count, so with 5 lines and items 200 wide the content is 1000 wide.
        Content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(itemClone.GetComponent<RectTransform>().sizeDelta.x * MoreGameManager_Old.GetInstance().urlList.Count, Content.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }


    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        if (tr == close_btn1)
        {
            // Close shrinks the root and destroys the panel when the tween is killed.
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
    }
    void Click(Transform tr)
    {
        // ArrayList elements are object, hence the cast; a name that is not an integer makes
        // int.Parse throw.
        string url = (string)MoreGameManager_Old.GetInstance().urlList[int.Parse(tr.name)];
        Application.OpenURL(url);
    }

    void Click1(Transform tr)
    {
        // Same lookup through the goto button's parent, which is the renamed Image.
        string url = (string)MoreGameManager_Old.GetInstance().urlList[int.Parse(tr.parent.name)];
        Application.OpenURL(url);
    }
    void Update()
    {

    }
}
