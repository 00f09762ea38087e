/*
 * Static lookup of fixed UI strings by Application.systemLanguage. Each method switches on the
 * current language and returns a literal, falling back to English for every language it does not
 * list. The methods share no state and can be called at any time, and the set of languages covered
 * differs from method to method.
 */
using UnityEngine;
/// <summary>
/// 多国语言处理类
/// 主要处理 一些提示信息，文字的
/// </summary>
public static class langChange {
    /// <summary>
    /// 功能 根据多语言获取描述文字
    /// </summary>
    /// <returns></returns>
    public static string GetPassLastLevelText() {
        // Simplified and generic Chinese share one text and Traditional Chinese has its own;
        // German, Korean, French and Japanese each get their own text.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return "必须先打通上一关";
            case SystemLanguage.ChineseTraditional:
                return "必須先打通上一關";
            case SystemLanguage.German:
                return "Wir müssen über die Hürde";
            case SystemLanguage.Korean:
                return "우리는 장애물을 통과해야한다";
            case SystemLanguage.French:
                return "Nous devons franchir l'obstacle";
            case SystemLanguage.Japanese:
                return "私たちは、ハードルを乗り越える必要があります";
            default:
                return "You have to get through the last level";
        }
    }

    public static string GetUnlockInAdvanceText()
    {
        // Same language mapping as GetPassLastLevelText.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return "提前解锁";
            case SystemLanguage.ChineseTraditional:
                return "提前解鎖";
            case SystemLanguage.German:
                return "Schalte Voraus";
            case SystemLanguage.Korean:
                return "미리 잠금 해제";
            case SystemLanguage.French:
                return "Déverrouillez avance";
            case SystemLanguage.Japanese:
                return "事前のロックを解除";
            default:
                return "Unlock in advance";
        }
    }

    /// <summary>
    /// 功能  解锁每一页提示信息描述
    /// </summary>
    /// <returns></returns>
    public static string GetEachTipsText()
    {
        // Also covers Russian; Simplified and generic Chinese return identical text through
        // separate cases.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
                return "五个金币可以解锁一页提示";
            case SystemLanguage.Chinese:
                return "五个金币可以解锁一页提示";
            case SystemLanguage.ChineseTraditional:
                return "五個金幣可以解鎖一頁提示";
            case SystemLanguage.German:
                return "Die Freischaltung jeder Seite erfordert 5 Goldmünzen";
            case SystemLanguage.Korean:
                return "각 페이지의 잠금을 해제하려면 5 개의 금화가 필요합니다.";
            case SystemLanguage.French:
                return "Débloquer chaque page nécessite 5 pièces d'or";
            case SystemLanguage.Japanese:
                return "各ページのロックを解除するには5個の金貨が必要です";
            case SystemLanguage.Russian:
                return "5 золото отпереть один подсказка";
            default:
                return "Each tips can be unlocked with 5 gold coins";
        }
    }

    /// <summary>
    /// 去评价了
    /// </summary>
    /// <returns></returns>
    public static string PJToGetCoins()
    {
        // Only the three Chinese variants are translated; every other language, Japanese included,
        // gets English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
                return "如果您喜欢我们的游戏，可以点击此处去评价";
            case SystemLanguage.Chinese:
                return "如果您喜欢我们的游戏，可以点击此处去评价";
            case SystemLanguage.ChineseTraditional:
                return "如果您喜歡我們的遊戲，可以點擊此處去評價";
            default:
                return "Click here to evaluate if you like this game";
        }
    }

    /// <summary>
    /// 留评价给金币
    /// </summary>
    /// <returns></returns>
    public static string GetFreeGoldPJText() {
        // Uses the same language set as GetPassLastLevelText plus Russian.
        switch (Application.systemLanguage) {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return "好评送5个金币";
            case SystemLanguage.ChineseTraditional:
                return "好評送5個金幣";
            case SystemLanguage.German:
                return "Lob senden 5 Goldmünzen";
            case SystemLanguage.Korean:
                return "찬양은 5 개 금화를 보내";
            case SystemLanguage.French:
                return "Louange envoyer 5 pièces d'or";
            case SystemLanguage.Japanese:
                return "賛美は5枚の金貨を送信します";
            case SystemLanguage.Russian:
                return "Хвала отправить 5 золотых монет";
            default:
                return "Good to send five gold coins";
        }
    }
    /// <summary>
    /// 功能 商店描述
    /// </summary>
    /// <returns></returns>
    public static string GetstoreDetil1()
    {
        // All three Chinese variants share one text, Japanese has its own, and every other
        // language gets English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return "解锁当前关卡提示";
            case SystemLanguage.Japanese:
                return "現在のレベルのヒントのロックを解除";
            default:
                return "Unlock the current level tip";
        }
    }

    /// <summary>
    /// 功能 商店描述
    /// </summary>
    /// <returns></returns>
    public static string GetstoreDetil2()
    {
        // Same language mapping as GetstoreDetil1, which GetstoreDetil3 also follows.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return "解锁所有关卡提示";
            case SystemLanguage.Japanese:
                return "プロンプトすべてのレベルのロックを解除する";
            default:
                return "Unlock all tips";
        }
    }

    public static string GetstoreDetil3()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return "去除广告";
            case SystemLanguage.Japanese:
                return "広告を除く";
            default:
                return "Remove AD";
        }
    }



}
