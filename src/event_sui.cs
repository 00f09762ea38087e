/*
 * Pop-up panel in which selected objects whose names contain ContainsName fill slots under
 * root/root. When every slot child is active, check consumes ContainsName1 up to ContainsName plus
 * useItemCount, grants GetItemName, shows root/key and calls onOpen. The return button later
 * passes isOver to gameSceneManager.lastPanel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class event_sui : baseGuizi
{
    Transform btn_return;
    Transform openRoot;
    Transform root;
    bool isOver;
    public string ContainsName;
    public string GetItemName;
    public int useItemCount;
    bool isInit;
    // Use this for initialization

    void Start()
    {
        btn_return = transform.Find("return");

        show();
        EventInterface.AddOnEvent(btn_return.gameObject, gameObject, "Click");
    }
    public void show()
    {
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go != null && go.name.Contains(ContainsName))
        {

            // Assumes that a slot child with the selected object's exact name exists under
            // root/root.
            transform.Find("root/root/" + go.name).gameObject.SetActive(true);
        }
        check();
    }
    void OnEnable()
    {
        if (!isInit)
        {
            transform.GetComponent<Image>().DOFade(0.7f, 0);
            if (root == null)
            {
                root = transform.Find("root");
                btn_return = transform.Find("return");
                btn_return.gameObject.SetActive(false);
            }
            root.localScale = Vector3.zero;
        }
        root.DOScale(new Vector3(1, 1, 1), GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() =>
        {
            btn_return.gameObject.SetActive(true);
        });
    }
    void check()
    {
        Transform danRoot = transform.Find("root/root");
        // Any inactive slot stops the check. With no slot children at all, the check completes
        // immediately.
        for (int i = 0; i < danRoot.childCount; i++)
        {
            if (!danRoot.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        // Item names are built by appending the number: ContainsName "piece" with useItemCount 2
        // consumes "piece1" and "piece2". A count of 0 consumes nothing.
        for (int i = 1; i <= useItemCount; i++)
        {
            gameSceneManager.instance.useItem(ContainsName + i);
        }

        gameSceneManager.instance.getItem(null, GetItemName);

        transform.Find("root/key").gameObject.SetActive(true);
        isOver = true;
        onOpen();
    }

    public void Click(GameObject go)
    {
        Transform tr = go.transform;
        if (tr == btn_return)
        {
            btn_return.gameObject.SetActive(false);
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

            root.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).OnKill(() =>
            {
                // Passes whether check completed the puzzle before the panel closed.
                gameSceneManager.instance.lastPanel(isOver);
            });
        }
    }

}
