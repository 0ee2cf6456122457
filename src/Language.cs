/*
 * Returns the game's prompt strings in Chinese, Japanese or English according to the static sl,
 * which is set elsewhere. Pick sends all three Chinese values to the Chinese text and Japanese to
 * the Japanese text. Every other language, including sl's default, gets English.
 */
using UnityEngine;

public static class Language {
    public static SystemLanguage sl;

    public static string PJToGetCoins() {
        return Pick("给游戏评分，获得5枚硬币", "ゲームを評価して、コインを5枚もらう", "Rate the game to get 5 coins");
    }

    public static string GetEachTipsText() {
        return Pick("看一段视频，获得硬币，用硬币查看提示", "動画を見てコインをもらい、コインでヒントを見る", "Watch a video to get coins, and use coins to see tips");
    }

    public static string ADNotReady() {
        return Pick("视频还没有准备好，请稍后再试", "動画の準備ができていません。後でもう一度お試しください", "The video is not ready yet, please try again later");
    }

    static string Pick(string chinese, string japanese, string english) {
        if (sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional) {
            return chinese;
        }
        if (sl == SystemLanguage.Japanese) {
            return japanese;
        }
        return english;
    }
}
