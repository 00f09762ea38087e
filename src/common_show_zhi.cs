/*
 * Pops up a panel showing the picture of the currently selected object when that object's name
 * contains "zhi". The picture is loaded as a Sprite from Resources under "item/" plus that name.
 * The panel scales in when enabled; the return button scales it out and then calls
 * gameSceneManager.lastPanel(false).
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class common_show_zhi : MonoBehaviour
{
    Transform btn_return;
    Transform image;

    Transform root;
    bool isInit;
    private static TweenCallback al;
    // Use this for initialization
    void Start()
    {
        btn_return = transform.Find("return");
        image = transform.Find("root/image");
        show();
        EventInterface.AddOnEvent(btn_return.gameObject, gameObject, "Click");
    }

    void OnEnable()
    {
        // isInit is not assigned in this class, so this reset runs on every enable and root always
        // pops in from zero scale.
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
    public void show()
    {
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        // For a selected object named "zhi_1", the sprite is loaded from "item/zhi_1".
        if (go != null && go.name.Contains("zhi"))
        {
            Sprite sp = Resources.Load("item/" + go.name, typeof(Sprite)) as Sprite;
            // A missing sprite is only logged, and the image keeps whatever sprite it already had.
            if (sp == null)
            {
                print("没有找到资源" + go.name);
                return;
            }
            image = transform.Find("root/image");
            image.GetComponent<Image>().sprite = sp;
            image.GetComponent<Image>().SetNativeSize();

        }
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
                gameSceneManager.instance.lastPanel(false);
            });
        }
    }

}
