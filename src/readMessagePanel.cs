/*
 * Plays a scripted conversation. showTalk fetches a list of "kind|text" lines from talkInfos,
 * fades the talk box in, then types one line at a time while sliding portraits in and out. Each
 * line ends by showing the next button; clicking it advances talkIndex until the list runs out,
 * then the portraits slide off, the box fades and close runs the stored callback and destroys the
 * panel. The pass button takes the same exit at once, while return goes back through PanelManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;

public class readMessagePanel : MonoBehaviour {
    private Transform return_btn;
    private Transform avatar;
    private Transform other;
    private Transform talk;
    private Transform nextBtn;
    private Transform passBtn;
    private Transform pbjRoot;
    private Image talkImage;
    private Text talkText;
    private Text nextText;
    private Text passText;
    private Text pbaiText;
    /// <summary>
    /// Set by init to the panel being initialised; init also uses it as its run-once marker.
    /// </summary>
    public static readMessagePanel instance;
    public delegate void talkOverCallback();
    private int talkIndex;
    private ArrayList talkList;
    /// <summary>
    /// Tracks which portrait is on screen, so showTalkText only moves what has to change.
    /// </summary>
    private bool isAvatarTalk;
    private bool isOtherTalk;
    private talkOverCallback callB;
    /// <summary>
    /// Seconds per character of typing; a 20-character line at 0.05 gives a 1 s tween.
    /// </summary>
    public float speed;

    private void Awake() {
        init();
    }

    private void init() {
        // init runs from both Awake and showTalk; the second call skips all lookups.
        if (instance == this) {
            return;
        }
        instance = this;
        return_btn = transform.Find("return");
        avatar = transform.Find("avatar");
        other = transform.Find("other");
        talk = transform.Find("info");
        pbjRoot = transform.Find("pbj");
        talkImage = transform.Find("info").gameObject.GetComponent<Image>();
        nextBtn = transform.Find("next");
        talkText = transform.Find("info/Text").gameObject.GetComponent<Text>();
        nextText = nextBtn.Find("Text").gameObject.GetComponent<Text>();
        passBtn = transform.Find("pass");
        passText = passBtn.Find("Text").gameObject.GetComponent<Text>();
        pbaiText = transform.Find("pbj").gameObject.GetComponent<Text>();
        pbaiText.text = otherInfo.getInfo(28);

        EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(nextBtn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(passBtn.gameObject, gameObject, "Click", "onClick");
    }

    public void showTalk(int talkID,talkOverCallback CB = null) {
        callB = CB;
        init();
        talkList = talkInfos.getTalkList(talkID);
        showTextNext1();
        showAvatar();
    }

    /// <summary>
    /// showTextNext and showTextNext1 restart each other through OnComplete, so "&gt;&gt;&gt;"
    /// blinks every half second; a tween killed with the panel restarts nothing.
    /// </summary>
    private void showTextNext() {
        nextText.DOText(string.Empty, 0.5f).OnComplete(showTextNext1);
    }

    private void showTextNext1() {
        nextText.DOText(">>>", 0.5f).OnComplete(showTextNext);
    }

    private void changeImage(Transform tr, string index) {
        // Round-trips through int so a key such as "07" loads avatar/avatar_7; a key that is not a
        // number throws FormatException.
        index = int.Parse(index) + string.Empty;
        var spr = Resources.Load("avatar/avatar_" + index, typeof(Sprite)) as Sprite;
        if (spr == null)
        {
            print("没有找到资源");
            return;
        }
        tr.GetComponent<Image>().sprite = spr;
    }

    private void showAvatar() {
        talk.gameObject.SetActive(true);
        // OnKill fires when the fade completes, so the first line starts only once the box is
        // fully visible.
        talkImage.DOColor(new Color(1, 1, 1, 1), 0.5f).SetEase(Ease.Linear).OnKill(showTalkText);
    }

    private void showTalkText() {
        string talk = (string)talkList[talkIndex];
        string[] texts = talk.Split('|');
        // Kind 3 marks the avatar as speaking, kind 2 shows the pbj text and clears both
        // portraits, and any other number is an avatar index for the other portrait.
        if (int.Parse(texts[0]) == 3) {
            pbjRoot.gameObject.SetActive(false);
            isAvatarTalk = true;
            isOtherTalk = false;
        }
        else if(int.Parse(texts[0]) == 2){
            pbjRoot.gameObject.SetActive(true);
            avatar.DOLocalMoveX(-1000f, 0.5f);
            other.DOLocalMoveX(1000f, 0.5f);
            isAvatarTalk = false;
            isOtherTalk = false;
        }
        else {
            pbjRoot.gameObject.SetActive(false);
            changeImage(other, texts[0]);
            // Slide the other portrait in to x 396 only if it is not already showing, and push the
            // avatar off if it was.
            if (!isOtherTalk) {
                other.DOLocalMoveX(396f, 0.5f);
            }
            if (isAvatarTalk) {
                avatar.DOLocalMoveX(-1000f, 0.5f);
            }
            isAvatarTalk = false;
            isOtherTalk = true;
        }
        int desp = texts[1].Length;
        float speed = desp * this.speed;
        talkText.text = string.Empty;
        // Whether the typing finishes or is killed, the next button appears.
        talkText.DOText(texts[1], speed).OnKill(showNextButton);
    }

    private void showNextButton() {
        nextBtn.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
    }

    public void Click(GameObject go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform tr = go.transform;
        if (tr == return_btn)
        {
            PanelManager.GetInstance().lastPanel(false);
        }
        else if (tr == nextBtn) {
            nextBtn.gameObject.SetActive(false);
            talkIndex++;
            talkText.text = string.Empty;
            // Equality with Count means the last line has been shown; the exit fade then calls
            // close through OnKill.
            if (talkIndex == talkList.Count) {
                avatar.DOLocalMoveX(-1000f, 0.5f);
                other.DOLocalMoveX(1000f, 0.5f);
                talkImage.DOColor(new Color(1, 1, 1, 0), 0.3f).SetEase(Ease.Linear).OnKill(close); 
                return;
            }
            showTalkText();
        }
        else if (tr == passBtn) {
            passBtn.gameObject.SetActive(false);
            avatar.DOLocalMoveX(-1000f, 0.5f);
            other.DOLocalMoveX(1000f, 0.5f);
            talkImage.DOColor(new Color(1, 1, 1, 0), 0.3f).SetEase(Ease.Linear).OnKill(close);
        }
    }

    public void close() {
        if (callB != null) {
            callB();
        }
        DestroyObject(gameObject);
    }
}
