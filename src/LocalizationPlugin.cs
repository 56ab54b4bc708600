/*
 * Supplies user-facing text in four language groups chosen from Application.systemLanguage:
 * generic or Simplified Chinese, Traditional Chinese, Japanese, and English for every other
 * language. getLocalString maps a fixed English key to its translation. The composite builders
 * call getAppName and getLocalString, and the share texts also end with the two store addresses
 * from the static fields at the bottom. The share builders read the current game mode from
 * PlayerPrefs; no other state is kept. AdvicePlugin, PromoteReviewPlugin and ReviewPlugin take
 * their dialog and mail texts from here.
 */
using UnityEngine;

public class LocalizationPlugin : MonoBehaviour {
	/*----------------------------------------------------------------------------------------------------*/
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public enum SocialPlatform {
		/// <summary>
		/// Of these values, only SinaWeibo changes the output: the share builders give it a closing
		/// hash tag, and Facebook and Twitter are treated alike.
		/// </summary>
		Facebook,
		Twitter,
		SinaWeibo
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static string getAppName() {
		// This starting value is replaced on every path, since the final else assigns the same
		// English name.
		string appName = "GameOfTile";
		
		// Generic Chinese and ChineseSimplified yield the same name, and only ChineseTraditional
		// gets the traditional characters. Any language not listed falls to the English name.
		if(Application.systemLanguage == SystemLanguage.Chinese) {
			appName = "方块游戏";
		} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			appName = "方块游戏";
		} else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			appName = "方塊遊戲";
		} else if(Application.systemLanguage == SystemLanguage.Japanese) {
			appName = "タイルのゲーム";
		} else {
			appName = "GameOfTile";
		}
		
		return appName;
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static string getAdviceString() {
		// The app name is embedded in the prompt, so the prompt follows the same language choice
		// as getAppName.
		string appName = getAppName();
		
		string aString = string.Empty;
		
		// AdvicePlugin.advice sends this text as the mail body, with getLocalString("Advice") as
		// the subject.
		if(Application.systemLanguage == SystemLanguage.Chinese) {
			aString = "如果您对 " + appName + " 有什么建议，请写在这里：";
		} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			aString = "如果您对 " + appName + " 有什么建议，请写在这里：";
		} else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			aString = "如果您對 " + appName + " 有什麽建議，請寫在這裏：";
		} else if(Application.systemLanguage == SystemLanguage.Japanese) {
			aString = "あなたは " + appName + " のための提案があれば, ここに書いてください:";
		} else {
			aString = "If you have some advice about " + appName + ", please write here:";
		}
		
		return aString;
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static string getShareScoreString(int score, SocialPlatform socialPlatform) {
		string appName = getAppName();
		string aString = string.Empty;
		
		// The stored mode key and the suffix are localized separately and then joined. For
		// example, in English with GAME_MODE "Classic", getLocalString returns both parts
		// unchanged, giving "Classic Mode". In Simplified Chinese the same key gives "经典模式". A
		// mode without a table entry, such as "Classic" under Japanese when the key is missing,
		// passes through untranslated.
		string gamemode = getLocalString(PlayerPrefs.GetString("GAME_MODE")) + getLocalString(" Mode");
				
		string tagPadding = string.Empty;
		
		// tagPadding closes the hash tag that opens before the app name. For SinaWeibo the Chinese
		// text contains "#方块游戏#", while for Twitter or Facebook it contains only "#方块游戏".
		if(socialPlatform == SocialPlatform.Twitter || socialPlatform == SocialPlatform.Facebook) {
			tagPadding = string.Empty;
		} else {
			tagPadding = "#";
		}
		
		// Each language branch builds a two-line text: the score sentence ends with the App Store
		// address, and then a second line with the Google Play address is appended.
		if(Application.systemLanguage == SystemLanguage.Chinese) {
			aString = "我刚在 #" + appName + tagPadding + " 的" + gamemode + "中达到了 " + score + " ，强烈推荐。\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			aString = "我刚在 #" + appName + tagPadding + " 的" + gamemode + "中达到了 " + score + " ，强烈推荐。\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			aString = "我剛在 #" + appName + tagPadding + " 的" + gamemode + "中達到了 " + score + " ，強烈推薦。\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else if(Application.systemLanguage == SystemLanguage.Japanese) {
			aString = "私はちょうど #" + appName + tagPadding + " で " + score + " 得点を得た, 強くお勧めします.\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else {
			aString = "I just got " + score + " in " + gamemode + " of #" + appName + tagPadding + " , it's awesome!\nApp Store: " + APP_STORE_ADDRESS;
			aString = aString.Replace(", it's awesome", string.Empty);
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		}
		
		// Callers get one string with embedded newlines; it is not split per platform.
		return aString;
	}
	
	/*----------------------------------------------------------------------------------------------------*/
	public static string getShareString(SocialPlatform socialPlatform) {
		string appName = getAppName();
		string aString = string.Empty;
		
		string tagPadding = string.Empty;
		// This uses the same tag rule as getShareScoreString: only SinaWeibo gets the trailing
		// "#".
		if(socialPlatform == SocialPlatform.Twitter || socialPlatform == SocialPlatform.Facebook) {
			tagPadding = string.Empty;
		} else {
			tagPadding = "#";
		}
		
		string gamemode = getLocalString(PlayerPrefs.GetString("GAME_MODE")) + getLocalString(" Mode");
		
		// Each language branch follows the score text's layout without the score: a sentence with
		// the store address, then the Google Play line.
		if(Application.systemLanguage == SystemLanguage.Chinese) {
			aString = "我正在玩 #" + appName + tagPadding + " ，强烈推荐。\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			aString = "我正在玩 #" + appName + tagPadding + " ，强烈推荐。\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			aString = "我正在玩 #" + appName + tagPadding + " ，強烈推薦。\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else if(Application.systemLanguage == SystemLanguage.Japanese) {
			aString = "私は " + appName + tagPadding + " を遊んでいた, 強くお勧めします.\nApp Store: " + APP_STORE_ADDRESS;
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		} else {
			aString = "I am playing #" + appName + tagPadding + " , it's awesome!\nApp Store: " + APP_STORE_ADDRESS;
			aString = aString.Replace(", it's awesome", string.Empty);
			aString += "\nGoogle Play: " + GOOGLE_PLAY_ADDRESS;
		}
		
		return aString;
	}
	
	/*===========================================================================*/
	public static string getLocalString(string aString) {
		// Lookup is by exact, case-sensitive match, and the first match in the language block
		// wins. Any key with no entry, and every key when the language is outside these groups,
		// falls through to the final return and comes back unchanged. A null key throws on Equals
		// inside a language block but is returned as null otherwise.
		if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese) {
			if(aString.Equals("Share")) return "分享";
			if(aString.Equals("Share failed!")) return "分享失败!";
			if(aString.Equals("Share succeeded!")) return "分享成功!";
			
			if(aString.Equals("OK")) return "确定";
			if(aString.Equals("Review")) return "评分";
			if(aString.Equals("If you enjoy playing this game, would you mind taking a moment to rate it?\nIt won't take more than a minute.\nThanks for your support!")) return "如果你喜欢玩这个游戏，你介意花一点时间给它评分吗？\n不会超过一分钟。\n感谢您的支持！";
			if(aString.Equals("Rate it")) return "评分";
			if(aString.Equals("No, Thanks")) return "不, 谢谢";
			if(aString.Equals("Later")) return "以后再说";
			
			if(aString.Equals("BEST")) return "最高分";
			if(aString.Equals("Game Over")) return "游戏结束";
			if(aString.Equals("Retry")) return "重新开始";
			if(aString.Equals("Advice")) return "建议";
			if(aString.Equals("More")) return "更多";
			if(aString.Equals("Option")) return "选项";
			// "Option" and "OPTION" are separate keys because matching is case-sensitive; both
			// give the same text.
			if(aString.Equals("OPTION")) return "选项";
			if(aString.Equals("Resume")) return "继续游戏";
			if(aString.Equals("RANKLIST")) return "排行榜";
			if(aString.Equals("Tap all black tiles")) return "点击所有黑块儿";
			if(aString.Equals("Tap all black tiles from bottom\nDon't miss one")) return "点击屏幕最下方所有黑块儿\n不要错过任何一个";
			
			if(aString.Equals("Unlock")) return "解锁";
			if(aString.Equals("Yes")) return "好的";
			if(aString.Equals("No")) return "不要";
			if(aString.Equals("Give us 5 stars good review, unlock all game modes?")) return "亲！给我们5星好评价，解锁所有游戏模式？";
			
			if(aString.Equals("Sound: Off")) return "音效: 关";
			if(aString.Equals("Sound: On")) return "音效: 开";

			if(aString.Equals("Classic")) return "经典";
			if(aString.Equals("Arcade")) return "街机";
			if(aString.Equals("Zen")) return "禅";
			if(aString.Equals("Rush")) return "极速";
			if(aString.Equals("Bomb")) return "炸弹";
			if(aString.Equals("Lightning")) return "闪电";
			if(aString.Equals("Double")) return "双排";
			if(aString.Equals("Reverse")) return "逆行";
			if(aString.Equals("Frozen")) return "冰冻";
			if(aString.Equals("Fire")) return "火力全开";
			if(aString.Equals("Relay")) return "接力";
			// The leading space is part of this key, because the share builders ask for " Mode" to
			// append after the mode name.
			if(aString.Equals(" Mode")) return "模式";
			if(aString.Equals("Home")) return "首页";
			
			if(aString.Equals("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile")) return "点击屏幕最下方的黑块儿\n不要错过任何一个\n不要点击其它颜色块儿";
			if(aString.Equals("Tap the lowest black tiles\nGet 50 ones as soon as possible\nDon't tap any other tile")) return "点击屏幕最下方的黑块儿\n尽快点击50个黑块儿\n不要点击其它颜色块儿";
			// The \" escapes are literal quote characters that stand for seconds in both the key
			// and the translation, so callers must pass the key with the same quotes.
			if(aString.Equals("Tap the lowest black tiles\nGet 50 ones in 10\", then you will get more 10\" for another 50 tiles...\nDon't tap any other tile")) return "点击屏幕最下方的黑块儿\n在10\"内点击50个黑块儿, 然后你会再得到另外10\"来点击另外50个黑块儿...\n不要点击其它颜色块儿"; 
			if(aString.Equals("Tap the highest black tiles\nDon't miss one\nDon't tap any other tile")) return "点击屏幕最上方的黑块儿\n不要错过任何一个\n不要点击其它颜色块儿";
			if(aString.Equals("Tap the lowest black tiles\nas many as you can in 30 seconds\nDon't tap any other tile")) return "点击屏幕最下方的黑块儿\n在30秒内看你能点击多少个黑块儿\n不要点击其它颜色块儿";

			if(aString.Equals("Start")) return "开始";
			
			if(aString.Equals("Coming Soon")) return "即将推出";
			
			if(aString.Equals("/s")) return "/秒";
			
			if(aString.Equals("Time Out")) return "时间已用完";
			
			if(aString.Equals("Succeed")) return "成功";
		} else	if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			if(aString.Equals("Share")) return "分享";
			if(aString.Equals("Share failed!")) return "分享失敗!";
			if(aString.Equals("Share succeeded!")) return "分享成功!";
			
			if(aString.Equals("OK")) return "確定";
			if(aString.Equals("Review")) return "評分";
			if(aString.Equals("If you enjoy playing this game, would you mind taking a moment to rate it?\nIt won't take more than a minute.\nThanks for your support!")) return "如果你喜歡玩這個遊戲，你介意花一點時間給它評分嗎？\n不會超過一分鍾。\n感謝您的支持！";
			if(aString.Equals("Rate it")) return "評分";
			if(aString.Equals("No, Thanks")) return "不, 謝謝";
			if(aString.Equals("Later")) return "以後再說";
			
			if(aString.Equals("BEST")) return "最高分";
			if(aString.Equals("Game Over")) return "遊戲結束";
			if(aString.Equals("Retry")) return "重新開始";
			if(aString.Equals("Advice")) return "建議";
			if(aString.Equals("More")) return "更多";
			if(aString.Equals("Option")) return "選項";
			if(aString.Equals("OPTION")) return "選項";
			if(aString.Equals("Resume")) return "繼續遊戲";
			if(aString.Equals("RANKLIST")) return "排行榜";
			if(aString.Equals("Tap all black tiles")) return "點擊所有黑塊兒";
			if(aString.Equals("Tap all black tiles from bottom\nDon't miss one")) return "點擊屏幕最下方所有黑塊兒\n不要錯過任何一個";

			if(aString.Equals("Unlock")) return "解鎖";
			if(aString.Equals("Yes")) return "好的";
			if(aString.Equals("No")) return "不要";
			if(aString.Equals("Give us 5 stars good review, unlock all game modes?")) return "親！給我們5星好評價，解鎖所有遊戲模式？";

			if(aString.Equals("Sound: Off")) return "音效: 關";
			if(aString.Equals("Sound: On")) return "音效: 開";

			if(aString.Equals("Classic")) return "經典";
			if(aString.Equals("Arcade")) return "街機";
			if(aString.Equals("Zen")) return "禅";
			if(aString.Equals("Rush")) return "極速";
			if(aString.Equals("Bomb")) return "炸彈";
			if(aString.Equals("Lightning")) return "閃電";
			if(aString.Equals("Double")) return "雙排";
			if(aString.Equals("Reverse")) return "逆行";
			if(aString.Equals("Frozen")) return "冰凍";
			if(aString.Equals("Fire")) return "火力全開";
			if(aString.Equals("Relay")) return "接力";
			if(aString.Equals(" Mode")) return "模式";
			if(aString.Equals("Home")) return "首頁";
			
			if(aString.Equals("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile")) return "點擊屏幕最下方的黑塊兒\n不要錯過任何一個\n不要點擊其它顔色塊兒";
			if(aString.Equals("Tap the lowest black tiles\nGet 50 ones as soon as possible\nDon't tap any other tile")) return "點擊屏幕最下方的黑塊兒\n盡快點擊50個黑塊兒\n不要點擊其它顔色塊兒";
			if(aString.Equals("Tap the lowest black tiles\nGet 50 ones in 10\", then you will get more 10\" for another 50 tiles...\nDon't tap any other tile")) return "點擊屏幕最下方的黑塊兒\n在10\"內點擊50個黑塊兒, 然後你會再得到另外10\"來點擊另外50個黑塊兒...\n不要點擊其它顔色塊兒"; 
			if(aString.Equals("Tap the highest black tiles\nDon't miss one\nDon't tap any other tile")) return "點擊屏幕最上方的黑塊兒\n不要錯過任何一個\n不要點擊其它顔色塊兒";
			if(aString.Equals("Tap the lowest black tiles\nas many as you can in 30 seconds\nDon't tap any other tile")) return "點擊屏幕最下方的黑塊兒\n在30秒內看你能點擊多少個黑塊兒\n不要點擊其它顔色塊兒";

			if(aString.Equals("Start")) return "開始";
			
			if(aString.Equals("Coming Soon")) return "即將推出";
			
			if(aString.Equals("/s")) return "/秒";
			
			if(aString.Equals("Time Out")) return "時間已用完";
			
			if(aString.Equals("Succeed")) return "成功";
		} else	if(Application.systemLanguage == SystemLanguage.Japanese) {
			if(aString.Equals("Share")) return "シェア";
			if(aString.Equals("Share failed!")) return "シェアは失敗しました!";
			if(aString.Equals("Share succeeded!")) return "シェアは成功しました!";
			
			if(aString.Equals("OK")) return "OK";
			if(aString.Equals("Review")) return "レビュー";
			if(aString.Equals("If you enjoy playing this game, would you mind taking a moment to rate it?\nIt won't take more than a minute.\nThanks for your support!")) return "楽しんでいただけたならば簡単なご意見をお願いします。このゲームを評価しますか？";
			if(aString.Equals("Rate it")) return "はい";
			if(aString.Equals("No, Thanks")) return "いいえ";
			if(aString.Equals("Later")) return "後で見る";
			
			if(aString.Equals("Unlock")) return "アンロック";
			if(aString.Equals("Yes")) return "はい";
			if(aString.Equals("No")) return "いいえ";
			if(aString.Equals("Give us 5 stars good review, unlock all game modes?")) return "私たちの5星の良いレビューを与える、すべてのゲームモードのロックを解除しますか？";
			
			if(aString.Equals("BEST")) return "ベスト";
			if(aString.Equals("Game Over")) return "ゲームオーバー";
			if(aString.Equals("Retry")) return "リトライ";
			if(aString.Equals("Advice")) return "アドバイス";
			if(aString.Equals("More")) return "もっと";
			// Both spellings are matched in one test here, where the Chinese blocks use two lines.
			if(aString.Equals("Option") || aString.Equals("OPTION")) return "オプション";
			if(aString.Equals("Resume")) return "続ける";
			if(aString.Equals("RANKLIST")) return "ランキング";
			if(aString.Equals("Tap all black tiles")) return "すべての黒のタイルをタップします";
			if(aString.Equals("Tap all black tiles from bottom\nDon't miss one")) return "下からすべての黒のタイルをタップします\n1をお見逃しなく";
			
			if(aString.Equals("Sound: On")) return "サウンド: オープン";
			if(aString.Equals("Sound: Off")) return "サウンド: オフ";

			if(aString.Equals("Start")) return "スタート";
			
			if(aString.Equals("Easy")) return "簡単";
			if(aString.Equals("Normal")) return "一般";
			if(aString.Equals("Hell")) return "地獄";
			if(aString.Equals("Classic")) return "クラシック";
			if(aString.Equals("Arcade")) return "アーケード";
			if(aString.Equals("Zen")) return "禅";
			if(aString.Equals("Rush")) return "ラッシュ";
			if(aString.Equals("Bomb")) return "爆弾";
			if(aString.Equals("Lightning")) return "雷";
			if(aString.Equals("Double")) return "ダブル";
			if(aString.Equals("Reverse")) return "リバース";
			if(aString.Equals("Frozen")) return "凍結";
			if(aString.Equals("Fire")) return "火力";
			if(aString.Equals("Relay")) return "リレー";
			if(aString.Equals(" Mode")) return "モード";
			if(aString.Equals("Home")) return "ホーム";
			
			if(aString.Equals("Tap the lowest black tiles\nDon't miss one\nDon't tap any other tile")) return "下からすべての黒のタイルをタップします\n1をお見逃しなく\n他の色のタイルをクリックしないでください";
			if(aString.Equals("Tap the lowest black tiles\nGet 50 ones as soon as possible\nDon't tap any other tile")) return "下からすべての黒のタイルをタップします\nできるだけ速やかに50黒のタイルをクリックしてください\n他の色のタイルをクリックしないでください";
			if(aString.Equals("Tap the lowest black tiles\nGet 50 ones in 10\", then you will get more 10\" for another 50 tiles...\nDon't tap any other tile")) return "下からすべての黒のタイルをタップします\n10秒間に50の黒のタイルをクリックして, その後、別の50のタイルのためのより多くの10秒を取得します...\n他の色のタイルをクリックしないでください"; 
			if(aString.Equals("Tap the highest black tiles\nDon't miss one\nDon't tap any other tile")) return "上からすべての黒のタイルをタップします\n1をお見逃しなく\n他の色のタイルをクリックしないでください";
			if(aString.Equals("Tap the lowest black tiles\nas many as you can in 30 seconds\nDon't tap any other tile")) return "下からすべての黒のタイルをタップします\n30秒以内にできるだけ多く黒のタイルをクリックしてください\n他の色のタイルをクリックしないでください";

			if(aString.Equals("Coming Soon")) return "すぐに来る";
			
			if(aString.Equals("/s")) return "/s";
			
			if(aString.Equals("Time Out")) return "タイム·アウト";
			
			if(aString.Equals("Succeed")) return "成功";
		}
		
		// This is the fallback for unmatched keys and unsupported languages, so English callers
		// get their own key back as the display text.
		return aString;
	}
	/*===========================================================================*/
	public static string IOS_APP_ID = "YOUR_IOS_APP_ID";
	/// <summary>
	/// C# runs static initializers in textual order, so IOS_APP_ID must stay above this line. If it
	/// were declared below, the concatenation would see null and produce the bare prefix.
	/// </summary>
	public static string APP_STORE_ADDRESS = "http://itunes.apple.com/app/id" + IOS_APP_ID;
	
	public static string ANDROID_PACKAGE_NAME = "com.garlavio.BlackTiles";
	/// <summary>
	/// This is built from ANDROID_PACKAGE_NAME in the same way, so changing the package name above
	/// also changes the Google Play address in every share text.
	/// </summary>
	public static string GOOGLE_PLAY_ADDRESS = "http://play.google.com/store/apps/details?id=" + ANDROID_PACKAGE_NAME;
}
