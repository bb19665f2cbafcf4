/*
 * Defines the row shapes read from the master-data JSON. JsonUtility fills public fields by exact
 * name, so each field must match its JSON key as spelled, including damege and collider_pos. A key
 * missing from a row leaves its field at 0, false or null. Vector fields are read from objects
 * with x, y and z (or x and y) members. Most classes are queried through ExcelDataController by
 * their leading fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// マスターデータ（Excelシート）の行データ
// シート１枚につき Resources/ExcelData/<クラス名>.json 1ファイル
namespace ExcelGameData
{
	// シートの入れ物（JsonUtility用）
	[Serializable]
	public class SheetData<T>
	{
		/// <summary>
		/// The file takes the form {"rows":[...]}, because JsonUtility needs an object at the top
		/// level.
		/// </summary>
		public List<T> rows;
	}

	// イベントリスト（Event*View の進行）
	[Serializable]
	public class EventList
	{
		public int eventId;
		public int eventType;		// 状況による分岐
		/// <summary>
		/// Rows that share eventId and eventType form one sequence, which is stepped through in
		/// ascending order.
		/// </summary>
		public int order;
		public string action;		// text, text_next, go_to_2d, 3d, get_item, get_archive ...
		public string msg;
		public string seStr;		// "none" で鳴らさない
		public bool vib;
		public int roomId;
	}

	// 恐怖イベントリスト（EventManageController.StartTerrorEvent の進行）
	[Serializable]
	public class TerrorEventList
	{
		public int eventId;
		/// <summary>
		/// Each row is one step. A step is fetched by eventId and order, and steps are counted per
		/// eventId.
		/// </summary>
		public int order;
		public int days;			// 寿命の日
		public string action;
		public string parameter;
		public int percent;			// 発動確率（100は初回のみ）
		public float damege;
		public bool guard;
		public string seStr;
		public bool vib;
		public int result;			// 到達するリザルトID（0はなし）
		public int roomId;
		public Vector3 pos;
	}

	// 3Dタップイベント
	[Serializable]
	public class TapEvent
	{
		public int objectId;
		public int days;
		public int eventType;		// Define.TYPE_TAP_EVENT_*
		public int eventId;
		public string se;
		public string place;
		public string msg;
	}

	// 2Dタップイベント
	[Serializable]
	public class TapEvent2d
	{
		public int sceneId;
		public int objectId;
		public int days;
		public int eventType;		// Define.TYPE_TAP_EVENT_2D_*
		public int eventId;
		public string place;
		public string msg;
	}

	// 2D画面
	[Serializable]
	public class Scene2d
	{
		public int sceneId;
		public int days;
		public string prefabName;	// Prefabs/2Dmode/<prefabName>_<days>
	}

	// アイテム
	[Serializable]
	public class ItemInfo
	{
		public int itemId;
		public string name;
		public string description;
		public string atlasName;	// スプライト名は item_<itemId>
		public int roomId;
		public Vector3 pos;
		public int getDays;
		public int deleteDays;
		public string touchText;
		public string tapEventKind;	// none, item, archive
		public int tapEventId;
		public Vector2 collider_pos;
	}

	// アイテムの拡張（進行度で画像と説明を差し替える）
	[Serializable]
	public class ItemExtension
	{
		public int itemId;
		/// <summary>
		/// Only the row with the highest progress not above the player's storyProgress is used.
		/// </summary>
		public int progress;		// この進行度以上で有効
		public string atlasName;
		public string resourceName;
		public string description;
	}

	// ファイル（アーカイブ）
	[Serializable]
	public class FileInfo
	{
		public int fileId;
		public string name;
		public int roomId;
		public Vector3 pos;
		public int getDays;
	}

	// ファイルの本文
	[Serializable]
	public class FileDetailInfo
	{
		public int fileId;
		public int page;
		public string description;
	}

	// ヒント
	[Serializable]
	public class HintList
	{
		public int hintId;
		public int days;
		public string title;
		public string description;
		public int mag;
	}

	// 日ごとの部屋の中身
	[Serializable]
	public class DaysEvent
	{
		public int days;
		public string eventType;	// item, file, object, deleteDoor, sensor
		public int effectId;
	}

	// 部屋に置くオブジェクト
	[Serializable]
	public class RoomObjectInfo
	{
		public int objectId;
		public int days;
		public int roomId;
		public Vector3 pos;
		public Vector3 rot;
	}

	// スライドパズルの初期配置
	[Serializable]
	public class SlidePuzzle
	{
		/// <summary>
		/// Rows with the same groupId make one full layout, and one group is chosen at random.
		/// </summary>
		public int groupId;
		public int puzzleId;
		public int posIdx;
	}

	// 日の始まりの文章
	[Serializable]
	public class DaysBeginText
	{
		public int days;
		public int page;
		public string contents;
	}

	// 一日の終わりの文章（order は何問目の前か）
	[Serializable]
	public class EndOfDayText
	{
		public int days;
		public int order;
		public int page;
		public string contents;
	}

	// 一日の終わりの設問と答え
	[Serializable]
	public class DaysChoice
	{
		public int days;
		public int questionId;
		/// <summary>
		/// The answers to a question are returned sorted by this field.
		/// </summary>
		public int answerId;
		public string question;
		public string choiceText;
		public int score;
		public int nessArchive;		// 0 以外はそのファイルを持っていると表示
	}

	// 現実パート
	[Serializable]
	public class RealPartText
	{
		public int days;
		public int page;
		public string bgm;
		public string se;
		public string bgImage;
		public string atlasName;
		public string contents;
		public int doll;
	}

	// エンディング
	[Serializable]
	public class EndingText
	{
		public int edType;
		public int page;
		public string bgm;
		public string se;
		public string bgImage;
		public string atlasName;
		public string prefabName;
		public string contents;
	}

	// リザルト
	[Serializable]
	public class ResultList
	{
		public int resultId;
		public int percent;
		public string description;
	}

	// 目覚ましが鳴るきっかけ（その日に手に入れるアイテムかファイル）
	[Serializable]
	public class WakeUpEvent
	{
		public int days;
		public string eventType;	// item, archive
		public int effectId;
	}

	// 日本人形の出現位置
	[Serializable]
	public class DollPos
	{
		/// <summary>
		/// One row is chosen at random, each equally likely.
		/// </summary>
		public int roomId;
		public Vector3 pos;
	}
}
