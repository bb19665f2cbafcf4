/*
 * Looks up master-data rows by key. Each row class maps to a JSON TextAsset under
 * Resources/ExcelData that is named after the class. Sheet<T> parses that asset with JsonUtility
 * on first use and caches the row list, so every later query for that class filters the same
 * in-memory list. Single-row lookups return the first match or null, and list lookups return a new
 * list that may be empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExcelGameData;

// マスターデータ（Excelシート）の検索
// シートは Resources/ExcelData/<行クラス名> のJSON、初めて使うときに一度だけ読む
public class ExcelDataController
{
	// インスタンス
	private static ExcelDataController instance = new ExcelDataController();

	// 読み込み済みのシート（行クラス名 → 行リスト）
	private Dictionary<string, object> _sheets = new Dictionary<string, object>();

	// ExcelDataControllerのインスタンス取得関数
	public static ExcelDataController GetInstance()
	{
		// The instance is created with the class itself, so it exists before any scene object asks
		// for it.
		return instance;
	}

	// シート取得（初回のみ読み込み）
	private List<T> Sheet<T>()
	{
		// The key is the simple type name, which is also the resource file name; for example,
		// EventList loads ExcelData/EventList.
		string name = typeof(T).Name;
		if( !_sheets.ContainsKey(name) ){
			// If a row class has no matching asset, Resources.Load returns null and this line
			// throws.
			string json = Resources.Load<TextAsset>( "ExcelData/" + name ).text;
			// The JSON must be an object holding a rows array, because JsonUtility cannot read a
			// bare top-level array.
			_sheets.Add( name, JsonUtility.FromJson<SheetData<T>>( json ).rows );
		}
		// Values are stored as object so one dictionary can hold every row type; the cast back
		// matches the List<T> that was added under this name.
		return (List<T>)_sheets[name];
	}

	// ---------------------------------------
	// イベント
	// ---------------------------------------
	// イベントリスト（順番どおり、なければ空）
	public List<EventList> GetEventListByEventId( int eventId, int eventType ){
		// FindAll copies the matches into a new list, so the sort below reorders only the copy and
		// never the cached sheet.
		List<EventList> list = Sheet<EventList>().FindAll( e => e.eventId == eventId && e.eventType == eventType );
		list.Sort( (a, b) => a.order.CompareTo(b.order) );
		return list;
	}
	public EventList GetEventDataByEtc( int eventId, int eventType, int order ){
		return Sheet<EventList>().Find( e => e.eventId == eventId && e.eventType == eventType && e.order == order );
	}

	// 恐怖イベント（その順番がなければnull）
	public TerrorEventList GetTerrorEventByEventId( int eventId, int order ){
		return Sheet<TerrorEventList>().Find( t => t.eventId == eventId && t.order == order );
	}
	public int GetTerrorEventCount( int eventId ){
		// Counts every row of the event whatever its order; for example, orders 1, 2 and 3 give 3.
		return Sheet<TerrorEventList>().FindAll( t => t.eventId == eventId ).Count;
	}

	// タップイベント
	public TapEvent GetTapEvent( int objId, int days ){
		return Sheet<TapEvent>().Find( t => t.objectId == objId && t.days == days );
	}
	public TapEvent2d GetTapEvent2D( int sceneId, int objId, int days ){
		return Sheet<TapEvent2d>().Find( t => t.sceneId == sceneId && t.objectId == objId && t.days == days );
	}
	public Scene2d GetScene2dInfo( int sceneId, int days ){
		return Sheet<Scene2d>().Find( s => s.sceneId == sceneId && s.days == days );
	}

	// ---------------------------------------
	// アイテム・ファイル
	// ---------------------------------------
	public ItemInfo GetItemByItemId( int itemId ){
		return Sheet<ItemInfo>().Find( i => i.itemId == itemId );
	}
	// 拡張アイテム：物語の進行度が達している中で一番進んだもの（なければnull）
	public ItemExtension GetItemExtensionByItemId( int itemId ){
		// PlayerDataController must already exist when this runs.
		int progress = PlayerDataController.GetInstance().storyProgress;
		ItemExtension res = null;
		foreach( ItemExtension ex in Sheet<ItemExtension>() ){
			// Keeps the row with the highest progress that is not above the current progress. With
			// rows at 0, 3 and 5 and a progress of 4, the row at 3 wins. On equal progress the
			// earlier row stays, because the comparison is strict.
			if( ex.itemId == itemId && ex.progress <= progress && ( null == res || res.progress < ex.progress ) ){
				res = ex;
			}
		}
		return res;
	}
	public FileInfo GetFileByFileId( int fileId ){
		return Sheet<FileInfo>().Find( f => f.fileId == fileId );
	}
	public FileDetailInfo GetFileDetailByFileId( int fileId, int page ){
		return Sheet<FileDetailInfo>().Find( f => f.fileId == fileId && f.page == page );
	}

	// ---------------------------------------
	// ヒント
	// ---------------------------------------
	public HintList GetHintDataByhintId( int hintId ){
		return Sheet<HintList>().Find( h => h.hintId == hintId );
	}
	public List<HintList> GetHintListByDays( int days ){
		return Sheet<HintList>().FindAll( h => h.days == days );
	}
	public int GetHintAllCount(){
		// Counts all hint rows across every day.
		return Sheet<HintList>().Count;
	}

	// ---------------------------------------
	// 部屋
	// ---------------------------------------
	// その日の部屋の中身（progressは呼び出し側が常に0を渡すため、絞り込みに使わない）
	public List<DaysEvent> GetDaysEveList( int days, int progress ){
		return Sheet<DaysEvent>().FindAll( d => d.days == days );
	}
	public RoomObjectInfo GetRoomObjectById( int objectId, int days ){
		return Sheet<RoomObjectInfo>().Find( o => o.objectId == objectId && o.days == days );
	}
	// スライドパズル：ランダムなグループ１つ分の配置
	public List<SlidePuzzle> GetSlidePuzzleRandom(){
		// Collects distinct group IDs in order of first appearance, so each group is equally
		// likely however many rows it has.
		List<int> groups = new List<int>();
		foreach( SlidePuzzle sp in Sheet<SlidePuzzle>() ){
			if( !groups.Contains(sp.groupId) ) groups.Add( sp.groupId );
		}
		// Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1. An
		// empty sheet leaves no group, and the index then throws.
		int gId = groups[ UnityEngine.Random.Range(0, groups.Count) ];
		return Sheet<SlidePuzzle>().FindAll( sp => sp.groupId == gId );
	}
	// 日本人形の出現位置（ランダム）
	public DollPos GetDollPosByRandom(){
		List<DollPos> list = Sheet<DollPos>();
		// Every row is equally likely.
		return list[ UnityEngine.Random.Range(0, list.Count) ];
	}
	public WakeUpEvent GetWakeUpEventByDays( int days ){
		return Sheet<WakeUpEvent>().Find( w => w.days == days );
	}

	// ---------------------------------------
	// 日の始まり・終わり
	// ---------------------------------------
	public List<DaysBeginText> GetDaysBeginListByDays( int days ){
		return Sheet<DaysBeginText>().FindAll( t => t.days == days );
	}
	public List<RealPartText> GetRealPartListByDays( int days ){
		return Sheet<RealPartText>().FindAll( t => t.days == days );
	}
	// 一日の終わりの文章（第２引数は呼び出し側が常に0を渡すため、絞り込みに使わない）
	public List<EndOfDayText> GetEndOfDayListByDays( int days, int kind ){
		return Sheet<EndOfDayText>().FindAll( t => t.days == days );
	}
	public DaysChoice GetDaysChoiceData( int days, int questionId, int answerId ){
		return Sheet<DaysChoice>().Find( c => c.days == days && c.questionId == questionId && c.answerId == answerId );
	}
	// 設問の答え（答え番号順）
	public List<DaysChoice> GetDaysChoiceListByQuestionId( int days, int questionId ){
		List<DaysChoice> list = Sheet<DaysChoice>().FindAll( c => c.days == days && c.questionId == questionId );
		list.Sort( (a, b) => a.answerId.CompareTo(b.answerId) );
		return list;
	}

	// ---------------------------------------
	// エンディング
	// ---------------------------------------
	public List<EndingText> GetEndingListByType( int edType ){
		return Sheet<EndingText>().FindAll( t => t.edType == edType );
	}
	public ResultList GetResultDataByResultId( int resultId ){
		return Sheet<ResultList>().Find( r => r.resultId == resultId );
	}
}
