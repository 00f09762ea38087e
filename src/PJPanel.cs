/*
 * Shows a rating prompt whose texts follow the device language and closes itself after any button
 * press. Start caches three buttons under root, grows root to full size, registers the buttons
 * with EventInterface and fills the four Text fields. Click then plays a sound, calls
 * GameManager.goToPJ only for the goto button, and shrinks root before destroying the panel
 * object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PJPanel : MonoBehaviour
{
    /// <summary>
    /// Button transforms found under root/bg in Start; Click identifies the pressed button by
    /// comparing against them, so Start must run before any click arrives.
    /// </summary>
    private Transform jujue_btn;
    private Transform pj_btn;
    private Transform close_btn;
    private Transform root;

    /// <summary>
    /// The four texts are set in the Inspector, and changeText writes to every one of them.
    /// </summary>
    public Text tex1;
    public Text tex2;
    public Text btnText1;
    public Text btnText2;
    // Use this for initialization
    void Start()
    {
        root = transform.Find("root");
        jujue_btn = root.Find("bg/jujue");
        pj_btn = root.Find("bg/goto");
        close_btn = root.Find("bg/close");
        // Eases root to scale 1 over half a second with a slight overshoot (OutBack).
        root.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
        EventInterface.AddOnEvent(pj_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(close_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(jujue_btn.gameObject, gameObject, "Click", "onClick");
        changeText();
    }

    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform tr = go.transform;
        // Only the goto button leads to rating; the refuse and close buttons fall straight through
        // to closing.
        if (tr == pj_btn)
        {
            GameManager.GetInstance().goToPJ();
        }
        // DOTween kills a tween when it completes by default, so OnKill destroys the panel once
        // the 0.4 s shrink ends, or earlier if the tween is killed first.
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject);}); 
    }

    private void changeText()
    {
        // Chinese and ChineseSimplified get the simplified texts, ChineseTraditional has its own
        // set, and any language without a case falls back to the English texts.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
                tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                tex2.text = "已评价请忽略";
                btnText1.text = "拒绝";
                btnText2.text = "评价";
                break;
            case SystemLanguage.Korean:
                tex1.text = "우리의 게임을 다운로드 해 주셔서 감사합니다\n\n성실한 초대 평가할";
                tex2.text = "무시이 평가되었다";
                btnText1.text = "거부";
                btnText2.text = "평가";
                break;
            case SystemLanguage.Chinese:
                tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                tex2.text = "已评价请忽略";
                btnText1.text = "拒绝";
                btnText2.text = "评价";
                break;
            case SystemLanguage.English:
                tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                tex2.text = "Has been rated please ignore";
                btnText1.text = "Refuse";
                btnText2.text = "Evaluation";
                break;
            case SystemLanguage.French:
                tex1.text = "Merci de télécharger nos jeux\n\nUne invitation sincère à évaluer";
                tex2.text = "Il a été évalué Ignorer";
                btnText1.text = "refuser";
                btnText2.text = "évaluer";
                break;
            case SystemLanguage.German:
                tex1.text = "Vielen Dank für das Herunterladen unserer Spiele\n\nEine aufrichtige Einladung zu bewerten";
                tex2.text = "Es wurde Ignorieren bewertet";
                btnText1.text = "abschlagen";
                btnText2.text = "bewerten";
                break;
            case SystemLanguage.Japanese:
                tex1.text = "私たちのゲームをダウンロードしていただき、ありがとうございます\n\n評価する誠実な招待状";
                tex2.text = "無視することが評価されました";
                btnText1.text = "断ります";
                btnText2.text = "評価します";
                break;
            case SystemLanguage.Russian:
                tex1.text = "Благодарим Вас за загрузку наших игр\n\nИскреннее приглашение оценить";
                tex2.text = "Это было оценено Игнорируйте";
                btnText1.text = "отказываться";
                btnText2.text = "оценивать";
                break;
            case SystemLanguage.ChineseTraditional:
                tex1.text = "感謝您下載我們的遊戲\n\n誠懇的邀請給個評價";
                tex2.text = "已評價請忽略";
                btnText1.text = "拒絕";
                btnText2.text = "評價";
                break;
            default:
                tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                tex2.text = "Has been rated please ignore";
                btnText1.text = "Refuse";
                btnText2.text = "Evaluation";
                break;
        }
    }

}
