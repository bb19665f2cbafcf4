/// <summary>
/// Holds the game's compile-time constants in one static class: server and store addresses, timing
/// limits and counters, integer codes for scenes, endings, tap events, tutorials, doors, story
/// progress, rooms, items, files and config keys, plus message text and sound clip keys. Every
/// member is a const, so its value is copied into each reading site when that code is compiled. The
/// codes are plain ints and strings rather than enums, so nothing stops a value from one group
/// being passed where another group's code is expected.
/// </summary>
internal static class Define {
	/// <summary>
	/// The base address ends in a slash, so a relative path can be appended by plain concatenation;
	/// without the slash the last segment and the path would run together.
	/// </summary>
	public const string BASE_URL = "https://app-host.example/dream/public/";
	public const string STORE_REDIRECT_URL = "https://app-host.example/dream/hp/store.php";
	public const string SITE_URL = "https://app-host.example/dream/hp/prod/";
	/// <summary>
	/// Unlike the other addresses, this one already carries a query string, so any further
	/// parameter must be joined with an ampersand, not a question mark.
	/// </summary>
	public const string PROMO_URL = "https://app-host.example/portal/public/index/?from=muon";

	/// <summary>
	/// Uses the store app's own URL scheme rather than https, so it is handed to the store app
	/// instead of a web page.
	/// </summary>
	public const string REVIEW_URL_IOS = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=1200760812&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
	/// <summary>
	/// Same string as MUON_URL_ANDROID, so both constants open the same store page; editing one
	/// leaves the other unchanged.
	/// </summary>
	public const string REVIEW_URL_ANDROID = "market://details?id=bratavex.app.muon";

	// 姉妹作 誤ういとう！！恐怖の架空アパートの リンク先
	public const string MUEITOU_URL_IOS = "https://itunes.apple.com/us/app/kong-bu!-fei-bing-yuankarano/id1094626569?l=ja&ls=1&mt=8";
	public const string MUEITOU_URL_ANDROID = "market://details?id=app.bratavex.mueitou";

	// garapon用 夢恋と朧の里 リンク先
	public const string MUON_URL_IOS = "https://itunes.apple.com/jp/app/tuo-chu-he-fenghora-meng-yuan/id1200760812?mt=8";
	public const string MUON_URL_ANDROID = "market://details?id=bratavex.app.muon";

	public const float MOVIE_RECOVERY_SEC = 600f;	// 600sec = 10分
	public const int MAX_MAG_COUNT = 999;			// 詠唱回数最大値（カウンターが3桁しかないよ）

	// リカバリーをしたり、コンテニューに表示する魔力の種類
	public const int MAG_TYPE_BOTH  = 0;
	public const int MAG_TYPE_FREE  = 1;
	public const int MAG_TYPE_PAY = 2;

	public const float MAX_POWER = 100f;		// 最大魔力値

	/// <summary>
	/// A millisecond value, unlike MOVIE_RECOVERY_SEC, which is in seconds; 2500 here is 2.5
	/// seconds.
	/// </summary>
	public const int DISP_AUTO_MSG_MSEC = 2500;
	/// <summary>
	/// These SKIP_POSSIBLE values are milliseconds too: 1.0 s for popups, 1.5 s for end of day, and
	/// 2.5 s for day begin and end.
	/// </summary>
	public const int POPUP_SKIP_POSSIBLE_MSEC = 1000;
	public const int EOD_SKIP_POSSIBLE_MSEC = 1500;
	public const int DAYS_BEGIN_SKIP_POSSIBLE_MSEC = 2500;
	public const int END_SKIP_POSSIBLE_MSEC = 2500;
	/// <summary>
	/// A count of taps, not a time, unlike the millisecond values above it.
	/// </summary>
	public const int GHOST_TAP_COUNT = 15;

	public const int MAG_COUNT_RECOVERY = 2;	// 詠唱回数が増えちゃってるのでリカバリ処理が効かなくなるから２倍にした。
	public const int MAG_COUNT_CONTINUE = 3;
	public const int MAG_COUNT_SLIDE_PUZZLE = 5;

	/// <summary>
	/// Item search types are strings while the scene types below are ints, so the two groups cannot
	/// be compared with each other.
	/// </summary>
	public const string TYPE_ITEM_SEARCH_ITEM = "item";
	public const string TYPE_ITEM_SEARCH_ARCHIVE = "archive";
	/// <summary>
	/// Scene codes run from 1 to 6 with no zero, so a default int of 0 matches none of them.
	/// </summary>
	public const int TYPE_SCENE_REAL = 1;
	public const int TYPE_SCENE_DREAM = 2;
	public const int TYPE_SCENE_ENDING = 3;
	public const int TYPE_SCENE_TITLE = 4;
	public const int TYPE_SCENE_CAUTION = 5;
	public const int TYPE_SCENE_EOD = 6; // End Of Day

	/// <summary>
	/// Ending codes run from 1 to 3; ENDING_SCORE_MAX is a separate score limit, not an ending
	/// code.
	/// </summary>
	public const int TYPE_ENDING_BEST = 1;
	public const int TYPE_ENDING_NORMAL = 2;
	public const int TYPE_ENDING_BAD = 3;
	public const int ENDING_SCORE_MAX = 70;

	/// <summary>
	/// Tap event codes run from 0 to 9 plus 99, and the 2D codes below reuse 0 to 4. A bare value
	/// such as 1 therefore means GOTO_2D in one set and ITEM in the other, so the caller must know
	/// which set a value belongs to.
	/// </summary>
	public const int TYPE_TAP_EVENT_MSG = 0;
	public const int TYPE_TAP_EVENT_GOTO_2D = 1;
	public const int TYPE_TAP_EVENT_EVENT_LIST = 2;
	public const int TYPE_TAP_EVENT_JAPAN_DOLL = 3;
	public const int TYPE_TAP_EVENT_TERROR = 4;
	public const int TYPE_TAP_EVENT_MAGATAMA = 5;
	public const int TYPE_TAP_EVENT_ACHIEVE = 6;
	public const int TYPE_TAP_EVENT_LINK_MUEITOU = 7;
	public const int TYPE_TAP_EVENT_AD_INTER = 8;
	public const int TYPE_TAP_EVENT_MSG_TUTO = 9;
	/// <summary>
	/// 99 sits apart from the 0 to 9 run, so new codes added after 9 do not collide with it until
	/// the range reaches 99.
	/// </summary>
	public const int TYPE_TAP_EVENT_WAKEUP_CLOCK = 99;
	public const int TYPE_TAP_EVENT_2D_MSG = 0;
	public const int TYPE_TAP_EVENT_2D_ITEM = 1;
	public const int TYPE_TAP_EVENT_2D_ARCHIVE = 2;
	public const int TYPE_TAP_EVENT_2D_GIMMICK = 3;
	public const int TYPE_TAP_EVENT_2D_MAGATAMA = 4;

	/// <summary>
	/// Tutorial codes run from 1 to 10 with no gaps or zero.
	/// </summary>
	public const int TYPE_TUTORIAL_GHOST = 1;
	public const int TYPE_TUTORIAL_CTL = 2;
	public const int TYPE_TUTORIAL_DAMAGE = 3;
	public const int TYPE_TUTORIAL_WAKEUP = 4;
	public const int TYPE_TUTORIAL_SCROLL = 5;
	public const int TYPE_TUTORIAL_SEARCH = 6;
	public const int TYPE_TUTORIAL_ARCHIVE = 7;
	public const int TYPE_TUTORIAL_HINT = 8;
	public const int TYPE_TUTORIAL_ITEM = 9;
	public const int TYPE_TUTORIAL_MENU = 10;

	/// <summary>
	/// User-facing Japanese text is stored inline as constants, so changing the wording means
	/// editing these strings directly.
	/// </summary>
	public const string MSG_WAKEUP_START = "玄関の方から目覚ましが鳴っている…";
	public const string MSG_DOOR_LOCKED = "鍵がかかっていて開かないみたい";
	public const string MSG_DOOR_UNLOCK = "鍵があいた";

	/// <summary>
	/// Door types run from 1 to 3, again with no zero value.
	/// </summary>
	public const int DOOR_TYPE_SHOUJI = 1;
	public const int DOOR_TYPE_NORMAL = 2;
	public const int DOOR_TYPE_DRAWER = 3;

	// 進行
	public const int PROGRESS_FIRST_START = 1;
	/// <summary>
	/// Each stage owns a block of ten: stage n starts at (n-1)*10+1 and clears at n*10, with its
	/// steps in between. For example, the third stage runs 21 to 24 and clears at 30. Values
	/// therefore rise through the whole story, and a new step has to fit into an unused number
	/// inside its own stage's block.
	/// </summary>
	public const int PROGRESS_FIRST_BEGIN_END = 2;
	public const int PROGRESS_FIRST_GET_CHILD_KEY = 3;
	public const int PROGRESS_FIRST_OPENED_DRAWER = 4;
	public const int PROGRESS_FIRST_GET_EXTENSON_CODE = 5;
	public const int PROGRESS_FIRST_USE_EXTENSON_CODE = 6;
	public const int PROGRESS_FIRST_STAGE_CLEAR = 10;
	public const int PROGRESS_SECOND_START = 11;
	public const int PROGRESS_SECOND_BEGIN_END = 12;
	public const int PROGRESS_SECOND_GET_BAR = 13;
	public const int PROGRESS_SECOND_GET_CASSETTE = 14;
	public const int PROGRESS_SECOND_USE_CASSETTE = 15;
	public const int PROGRESS_SECOND_STAGE_CLEAR = 20;
	public const int PROGRESS_THIRD_START = 21;
	public const int PROGRESS_THIRD_BEGIN_END = 22;
	public const int PROGRESS_THIRD_USE_LIGHTER = 23;
	public const int PROGRESS_THIRD_OPEN_SAFE_BOX = 24;
	public const int PROGRESS_THIRD_STAGE_CLEAR = 30;
	public const int PROGRESS_FOURTH_START = 31;
	public const int PROGRESS_FOURTH_BEGIN_END = 32;
	public const int PROGRESS_FOURTH_GET_ICON_NAIL = 33;
	public const int PROGRESS_FOURTH_GET_BATH_KEY = 34;
	public const int PROGRESS_FOURTH_USE_BATH_KEY = 35;
	public const int PROGRESS_FOURTH_USE_BAR = 36;
	public const int PROGRESS_FOURTH_STAGE_CLEAR = 40;
	public const int PROGRESS_FIFTH_START = 41;
	public const int PROGRESS_FIFTH_BEGIN_END = 42;
	public const int PROGRESS_FIFTH_GET_KOKESHI = 43;
	public const int PROGRESS_FIFTH_GET_SOUL = 44;
	public const int PROGRESS_FIFTH_STAGE_CLEAR = 50;
	public const int PROGRESS_SIXTH_START = 51;
	public const int PROGRESS_SIXTH_BEGIN_END = 52;
	public const int PROGRESS_SIXTH_CLEAR_PUZZLE = 53;
	public const int PROGRESS_SIXTH_GET_REMOTE_CTL = 54;
	public const int PROGRESS_SIXTH_USE_REMOTE_CTL = 55;
	public const int PROGRESS_SIXTH_STAGE_CLEAR = 60;
	public const int PROGRESS_SEVENTH_START = 61;
	public const int PROGRESS_SEVENTH_BEGIN_END = 62;
	public const int PROGRESS_SEVENTH_CLEAR_LIVING_PUZZLE = 63;
	public const int PROGRESS_SEVENTH_CLEAR_BARN_PUZZLE = 64;
	/// <summary>
	/// At 70, this is the highest progress value defined.
	/// </summary>
	public const int PROGRESS_SEVENTH_STAGE_CLEAR = 70;

	// Room
	public const int ROOM_ENTRANCE = 1; // 玄関
	/// <summary>
	/// Room codes run from 1 to 9 with no gaps.
	/// </summary>
	public const int ROOM_KIDS = 2; // 子供部屋
	public const int ROOM_LIVING = 3; // リビング
	public const int ROOM_HALL = 4; // ホール
	public const int ROOM_KITCHEN = 5; // キッチン
	public const int ROOM_WAREHOUSE = 6; // 倉庫
	public const int ROOM_BATH = 7; // 土間H
	public const int ROOM_TOILET = 8; // トイレ
	public const int ROOM_CORRIDOR = 9; // 廊下

	// 取得アイテム
	public const int ITEM_CHILD_KEY = 1;
	/// <summary>
	/// Item codes run from 1 to 21 with no gaps. The FILE codes below start again at 1, so an item
	/// and a file can share a number.
	/// </summary>
	public const int ITEM_BEARS_DOLL = 2;
	public const int ITEM_EXTENSION_CODE = 3;
	public const int ITEM_BAR = 4;
	public const int ITEM_CASSETTE = 5;
	public const int ITEM_BAG = 6;
	public const int ITEM_CUTTER = 7;
	public const int ITEM_LIGHTER = 8;
	public const int ITEM_STRAW_MAN = 9;
	public const int ITEM_IRON_NAIL = 10;
	public const int ITEM_BATH_KEY = 11;
	public const int ITEM_WOODEN_DOLL = 12;
	public const int ITEM_CAMERA = 13;
	public const int ITEM_LIVING_KEY = 14;
	public const int ITEM_BASEBALL_BAT = 15;
	public const int ITEM_REMOTE_CTL = 16;
	public const int ITEM_HAND_LIGHT = 17;
	public const int ITEM_MIRROR = 18;
	public const int ITEM_MIRROR_NUMBER = 19;
	public const int ITEM_DESK_KEY = 20;
	public const int ITEM_TOILET_PHOTO = 21;

	// Files
	public const int FILE_DIARY_1 = 1;
	/// <summary>
	/// File codes run from 1 to 23 with no gaps.
	/// </summary>
	public const int FILE_DIARY_2 = 2;
	public const int FILE_DIARY_3 = 3;
	public const int FILE_DIARY_4 = 4;
	public const int FILE_DIARY_5 = 5;
	public const int FILE_DIARY_6 = 6;
	public const int FILE_FAMILY_PHOTO = 7;
	public const int FILE_HOUSE_MANUAL = 8;
	public const int FILE_SKIN_NOTE = 9;
	public const int FILE_PIECE_NOTE = 10;
	public const int FILE_NEWSPAPER = 11;
	public const int FILE_REC_VOICE = 12;
	public const int FILE_DRAWING_PAD = 13;
	public const int FILE_DEAD_BODY = 14;
	public const int FILE_LETTER_TO_WIFE = 15;
	public const int FILE_BLOOD_KNIFE = 16;
	public const int FILE_SOUL_BOOK = 17;
	public const int FILE_OLD_BOOKS = 18;
	public const int FILE_WALL_GRAFITTI = 19;
	public const int FILE_EVENING_NEWS = 20;
	public const int FILE_ENVELOPE = 21;
	public const int FILE_DOLLS_NOTE = 22;
	public const int FILE_COUPLE_PHOTO = 23;

	// configの設定キー
	public const int CONFIG_KEY_BGM = 1;
	/// <summary>
	/// The config keys are the ints 1 to 4; the two camera values below are float factors, not
	/// keys.
	/// </summary>
	public const int CONFIG_KEY_SE = 2;
	public const int CONFIG_KEY_VIB = 3;
	public const int CONFIG_KEY_CONTROL = 4;
	/// <summary>
	/// Per-axis factors of 5 for X and 1.5 for Y, so X is scaled about 3.3 times as strongly as Y.
	/// </summary>
	public const float CONFIG_CAMERA_SENSE_DOUBLE_X = 5f;
	public const float CONFIG_CAMERA_SENSE_DOUBLE_Y = 1.5f;

	// Result
	public const int MAX_RECULT_REACH_CNT = 17;

	// Sounds
	public const string BGM_LOOP_NORMAL = "common_16_1";
	/// <summary>
	/// The sound constants hold clip key strings, not file paths or clip objects.
	/// </summary>
	public const string BGM_LOOP_OP = "op_1";
	public const string BGM_LOOP_TITLE = "bgm_1";
	public const string BGM_LOOP_EOD = "common_38";
	public const string BGM_KARIKARI = "common_31";
	public const string BGM_KUGI = "common_32";
	public const string BGM_FOOT_SE = "common_33";
	public const string BGM_WIND = "common_34";
	public const string BGM_CLOCK = "common_35";
	public const string BGM_SMASH = "common_36";
	public const string BGM_DOOR_RANDOM = "common_39";
	/// <summary>
	/// Same key as SE_DONT_ENTER, so both names refer to one clip, and changing the string here
	/// does not change the other.
	/// </summary>
	public const string BGM_MUNASAWAGI = "common_40";
	public const string BGM_BIRD_VOICE = "common_41";
	public const string BGM_WET_GHOST = "common_42";
	public const string BGM_SCISSOR = "common_43";
	public const string BGM_VOICE_DOG = "day1_6";
	public const string BGM_VOICE_BABY = "day2_9";
	public const string BGM_VOICE_BOY = "day3_7";
	public const string BGM_VOICE_DAD = "day4_4";
	/// <summary>
	/// Same key as SE_LAUGHING_MOM, so the voice and the laugh play the same clip.
	/// </summary>
	public const string BGM_VOICE_MOM = "day6_8";


	// ------------------------------------------------------------------
	// AudioClip LoadList
	// ------------------------------------------------------------------

	// SE (1day)
	public const string SE_SHOUJI_OPEN = "common_2";				// 障子を開ける（軽い）
	/// <summary>
	/// Keys mix common prefixes, per-day prefixes and others such as present_day_1, so the section
	/// headings do not follow the key prefixes; this entry is a day1 key inside the common list.
	/// </summary>
	public const string SE_SHOUJI_CLOSE = "day1_2";				// 障子を閉める（強い）
	public const string SE_DOOR_OPEN_CLOSE = "common_3";		// とびら、窓を開け閉め（開く・ドアが閉まる音） 
	public const string SE_DRAWER_OPEN_CLOSE = "common_4";		// 引出しを開け閉め（カラカラ）
	public const string SE_DOOR_UNLOCK = "common_5";			// 扉の鍵を開ける
	public const string SE_GET_DROP_MAGATAMA = "common_6";		// アイテムゲット・ドロップ・魔力コイン
	public const string SE_GET_ITEM_ARCHIVE = "common_7";		// キーアイテム取得（簡単）
	public const string SE_SUBMIT = "common_9";					// 決定
	public const string SE_BATH_LID = "common_10";				// 浴槽の蓋を取る
	public const string SE_MENU_OPEN = "common_11";				// メニューを開く
	public const string SE_MENU_CLOSE = "common_12";			// メニューを閉じる
	public const string SE_GHOST_VOICE = "common_14";			// 小声・隣で不気味な声
	public const string SE_GHOST_APPEAR = "common_15";			// 女性・突然出てくる
	public const string SE_GHOST_DEAD = "common_17";			// 消滅音
	/// <summary>
	/// Same key as SE_POPUP_CLOSE, so a button touch and a popup close play the same clip.
	/// </summary>
	public const string SE_UI_BUTTON_TOUCH = "common_27";		// ボタン押したら・閉じる
	public const string SE_EQUIP_ITEM = "common_13";			// アイテムを装備した時の音
	public const string SE_DOOR_LOCK = "common_18";				// 扉を閉じる時の音（ガチャ音・引っかかり音が姿変えた）
	public const string SE_DAYS_BEGIN = "common_20";			// 日付が始まるとき
	public const string SE_GHOST_MOVE = "common_21";			// （２日目以降）幽霊姿見せ（１番右にいるとき）
	public const string SE_WAKEUP_ALERM = "common_22";			// 目覚まし起動時
	public const string SE_PAPER = "common_24";					// 紙を見る時の音
	public const string SE_POPUP_CLOSE = "common_27";			// ポップアップを閉じる
	public const string SE_WOMEN_SCREAM = "common_29";			// メニューにあるぎゃーっの声
	public const string SE_GAMEOVER = "common_30";				// GAMEOVER
	public const string SE_WAKEUP_BED = "present_day_1";			// 起こされた時の音
	public const string SE_BLINK_LIGHT = "common_37";			// 電気が点滅
	public const string SE_DONT_ENTER = "common_40";			// かまれる	

	// Title
	public const string SE_TITLE_START = "title_1";				// タイトルスタート
	public const string SE_TITLE_TAP = "title_2";				// まばたき演出時

	// SE (1day)
	public const string SE_PUZZLE_BTN_TOUCH = "day1_3";			// パズル　ボタン振動
	/// <summary>
	/// Despite its (1day) heading, this group holds keys from day1 through day7.
	/// </summary>
	public const string SE_UNLOCK_PUZZLE = "day1_4";				// 扉カギ開くときだけ
	public const string SE_GHOST_KIIIN = "day2_5";				// 高いキーン
	public const string SE_SHAKE_KOKESHI = "day2_10";			// こけしを振る
	public const string SE_HEART_BEAT = "day3_3";				// 心臓ドクドク時
	public const string SE_FIRE = "day3_8";						// 可燃物見せる
	public const string SE_PUZZLE_DIAL = "day4_1";				// ダイヤルジャラジャラ
	public const string SE_KNOCK_PINPONG = "day4_5";			// ピンポン玉を壊す時
	public const string SE_PHOTO = "day5_1";					// 写真を撮る音
	public const string SE_CUT_MEAT = "day6_2";					// 主人の部屋で肉を切っている時
	public const string SE_LAUGHING_MOM = "day6_8";				// （ジャンプスケア）女の笑い声
	public const string SE_TEL_BELL = "day7_1";					// 電話のベル
	public const string SE_FLASH_TOILET = "day7_2";				// トイレの光
	public const string SE_LAUGHING_DOLL = "day7_5";			// おもちゃ笑い声(30秒に一回鳴る)
}
