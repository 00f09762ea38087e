/*
 * Controls a pop-up panel that scales its root in when enabled and shows a return button once that
 * tween ends. Pressing return scales the root out and then calls
 * gameSceneManager.lastPanel(false). On start the panel can also send the message named by
 * openOverMethod to the panel found under CallObjName. When saved data exists, it shows or hides
 * each child that carries a save key according to its stored open state.
 */
using UnityEngine;
using DG.Tweening;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Event_guiziContl : MonoBehaviour
{


    public string CallObjName;
    public string openOverMethod;



    GameObject CallObj;
    Transform returnBtn;
    Transform root;
    float startTime;
    bool isInit;
    void Start()
    {
        // Hidden until the scale tween started in OnEnable ends, so it cannot be pressed
        // mid-animation.
        returnBtn = transform.Find("return");
        returnBtn.gameObject.SetActive(false);

        root = transform.Find("root");
        NewEventInterface.AddOnEvent(returnBtn, Click1);
        // An empty openOverMethod skips the lookup; otherwise a missing panel only logs a message.
        if (openOverMethod != "")
        {
            CallObj = PanelManager.GetInstance().GetPanel(CallObjName)?.gameObject;
            if (CallObj == null)
            {
                print("没有找到需要调用的物体");
            }
            else
            {
                CallObj.SendMessage(openOverMethod);
            }
        }
        isInit = true;
        //初始化物体状态
        if (GameInfoDataManager.GetInstance().isSave)
        {
            initChildRoot();
        }

    }
    void OnEnable()
    {


        // On the first enable, before Start has run, the backdrop alpha is set to 0.7 at once and
        // root starts at zero scale. Later enables skip this, because closing through the return
        // button already leaves root at zero scale.
        if (!isInit)
        {
            transform.GetComponent<Image>().DOFade(0.7f, 0);
            if (root == null)
            {
                root = transform.Find("root");

                returnBtn = transform.Find("return");
            }
            root.localScale = Vector3.zero;

        }




        // OnKill fires when DOTween kills the tween, which it does on completion, so this is when
        // the return button reappears.
        root.DOScale(new Vector3(1, 1, 1), GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() =>
        {

            returnBtn.gameObject.SetActive(true);
        });
    }

    void initChildRoot()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            baseGuizi guizi = root.GetChild(i).GetComponent<baseGuizi>();
            if (guizi != null)
            {
                // Children without a baseGuizi, or with an empty saveOpenInfoKey, keep their
                // current active state.
                if (guizi.saveOpenInfoKey != string.Empty)
                {
                    bool state = GameInfoDataManager.GetInstance().GetOPState(guizi.saveOpenInfoKey, guizi.DefaultValue);
                    if (state)
                    {
                        root.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        root.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }

        }
    }
    void btnClick(Transform tr)
    {
        if (gameObject == null || !gameObject.activeSelf)
        {
            return;
        }
        if (tr == returnBtn)
        {
            returnBtn.gameObject.SetActive(false);

            root.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).OnKill(over);
        }
    }
    /// <summary>
    /// 注意：必须这样定义，否则不能触发（不知道什么原因）
    /// </summary>
    public void Click(Transform tr)
    {
        this.btnClick(tr);
    }
    public void Click1(Transform tr)
    {
        this.btnClick(tr);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
    }
    void over()
    {
        gameSceneManager.instance.lastPanel(false);
    }
}
