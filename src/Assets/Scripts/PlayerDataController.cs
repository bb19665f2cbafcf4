/*
 * Holds the player's in-game state in one instance that persists across scenes. That state covers
 * magatama counts, power, day and story progress, settings, and per-id records of choices, items,
 * files, doors, hints, tutorials, results and effects. Id lists use remove-then-add, so each id is
 * stored once and the most recently set id sits last. Dictionaries are replaced entry by entry on
 * set. The *All getters return the live collections and the *All setters swap in the caller's
 * collection; SaveLoadController uses these to save and restore. The Delete*Days methods look
 * entries up in ExcelDataController tables to decide which ones expire for a given day.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PlayerDataController : MonoBehaviour
{
	// インスタンス
	private static PlayerDataController instance = null;

	//ユーザーID
	[SerializeField]
	private int _userId;
	//ログイン用のハッシュ値
	[SerializeField]
	private string _loginHash;
	//ads利用状態
	[SerializeField]
	private bool _adsSts;
	//中断中フラグ
	public bool pauseSts;

	//プレイヤーの所持マガ玉数
	[SerializeField]
	private int _freeMag;
	//プレイヤーの有料マガ玉数
	[SerializeField]
	private int _payMag;

	//プレイヤーの日数データ
	[SerializeField]
	private int _daysData;
	//プレイヤーの状態データ
	[SerializeField]
	private int _sceneSt;

	//プレイヤーのPOWERのデータ
	[SerializeField]
	private float _power;
	//プレイヤーの目覚めデータ（true:目覚めている　false:眠っている）
	[SerializeField]
	private bool _wakeUp;

	// 物語進行状態
	[SerializeField]
	private int _storyProgress;

	// プッシュ通知受信状態
	[SerializeField]
	private bool _recvNotice;

	// プレイヤーの選択肢の選択状態
	private Dictionary<int,ClassChoiceMsg> _choiceData;
	// プレイヤーの所持アイテムデータ
	[SerializeField]
	private Dictionary<int, ClassHasItem> _hasItemData;
	// アイテムファイルのデータ
	[SerializeField]
	private Dictionary<int,ClassHasFile> _hasFileData;
	// ドア解錠状態データ
	[SerializeField]
	private List<int> _unlockDoorList;
	// ドア恐怖演出抑止状態データ
	[SerializeField]
	private List<int> _terrorEffectList;
	// マガ玉譲渡状態データ
	[SerializeField]
	private List<int> _getFreeMagList;
	// 結果表示状態のデータ
	[SerializeField]
	private List<int> _resultList;

	// コンフィグのデータ
	// ０：最初から 1:つづき 2:おしらせ 3:バイブ
	[SerializeField]
	private Dictionary<int,bool> _configData;
	//チュートリアルの確認状態
	[SerializeField]
	private List<int> _tutorialData;
	//インターネット掲示板ロック解錠状態データ
	[SerializeField]
	private List<int> _unlockHintList;

	//フリーマガ玉付与フラグ
	[SerializeField]
	private bool _movieFlg;
	//動画の視聴
	[SerializeField]
	private DateTime _movieRecovTime;

	/// <summary>
	/// Creates every collection up front, so InitPlayerData's Clear calls and the getters never
	/// meet a null collection. The config dictionary starts with five keys, and GetConfigData only
	/// works for keys that exist.
	/// </summary>
	public PlayerDataController(){
		_choiceData = new Dictionary<int,ClassChoiceMsg> ();
		_hasItemData = new Dictionary<int, ClassHasItem> ();
		_hasFileData = new Dictionary<int, ClassHasFile> ();
		_unlockDoorList = new List<int> ();
		_terrorEffectList = new List<int> ();
		_getFreeMagList = new List<int> ();
		_resultList = new List<int> ();
		_configData = new Dictionary<int, bool> (){
			{0,true},
			{Define.CONFIG_KEY_BGM,true},
			{Define.CONFIG_KEY_SE,true},
			{Define.CONFIG_KEY_VIB,true},
			{Define.CONFIG_KEY_CONTROL,false}
		};
		_tutorialData = new List<int> ();
		_unlockHintList = new List<int> ();
	}

	// *********************************
	// Property
	// *********************************

	public int userId{ get{return _userId;} set{ _userId = value;} }
	public string loginHash{ get{return _loginHash;} set{ _loginHash = value;} }
	public bool adsSts{ get{return _adsSts;} set{ _adsSts = value;} }

	public int daysData { get{return _daysData;} set{ _daysData = value;} }
	public int sceneSt { get{return _sceneSt; } set{ _sceneSt = value; } }

	public float power { get{return _power;} set{ _power = value;} }
	public bool wakeUp { get{ return _wakeUp; } set{ _wakeUp = value; } }

	public int storyProgress { get{ return _storyProgress; } set{ _storyProgress = value; } }
	public bool recvNotice { get{return _recvNotice;} set{ _recvNotice = value; } }
	
	public bool movieFlg { get{return _movieFlg;} set{_movieFlg = value; } }
	public DateTime movieRecovTime { get{return _movieRecovTime;} set{ _movieRecovTime = value;} }

	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// PlayerDataControllerインスタンス作成
			instance = this;
			// 別シーンに移動しても抹消しないように設定
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			// 既に作成されている場合は削除する
			Destroy( gameObject );
		}

		// プレイヤデータ初期化
		InitPlayerData();
		
		// キー削除を含まない保存データ読み出し
		SaveLoadController.GetInstance().NoDeleteDataLoad();
		// データ初期化
		SaveLoadController.GetInstance ().AutoLoad ();


		// デバッグ
		DebugInitData ();

	}

	// Use this for initialization
	void Start ()
	{

	}

	// PlayerDataControllerのインスタンス取得関数
	public static PlayerDataController GetInstance()
	{
		return instance;
	}

	// ---------------------------------------
	// 選択肢選択状態制御
	// ---------------------------------------
	// ' 選択状態チェック */
	public bool CheckChoiceData( int days ){
		// Reports whether a choice has been recorded for this day; nothing is stored by the call.
		if( _choiceData.ContainsKey(days) ){
			return true;
		}
		return false;
	}
	// ' 選択状態データ取得' */
	public ClassChoiceMsg GetChoiceData( int days ){
		if( _choiceData.ContainsKey(days) ){
			return _choiceData[days];
		}
		return null;
	}
	// ' 選択状態データセット' */
	public void SetChoiceData( int days , ClassChoiceMsg choiceData ){
		// The old entry is removed first because Dictionary.Add throws on a duplicate key, so
		// setting the same day twice replaces the earlier choice.
		if( _choiceData.ContainsKey(days) ){
			_choiceData.Remove(days);
		}
		_choiceData.Add (days, choiceData);
	}

	// ' 選択肢メッセージデータ全体' */
	// ' データ取得' */
	public Dictionary<int,ClassChoiceMsg> GetChoiceMsgList(){
		// Returns the live dictionary, so any change the caller makes alters the player's state
		// directly.
		return _choiceData;
	}
	// ' データ設定' */
	public void SetChoiceMsgList( Dictionary<int,ClassChoiceMsg> dict ){
		_choiceData = dict;
	}

	// ---------------------------------------
	// アイテム所持情報制御
	// ---------------------------------------
	// ' データチェック */
	public bool CheckHasItem( int iId ){
		if( _hasItemData.ContainsKey(iId) ){
			return true;
		}
		return false;
	}
	// ' データ取得' */
	public ClassHasItem GetHasItem( int iId ){
		if( _hasItemData.ContainsKey(iId) ){
			return _hasItemData[iId];
		}
		return null;
	}
	// ' データセット' */
	public void SetHasItem( ClassHasItem hasItem ){
		
		// Keyed by hasItem.itemId. A second item with the same id replaces the first, including
		// its equip flag.
		if( _hasItemData.ContainsKey(hasItem.itemId) ){
			_hasItemData.Remove(hasItem.itemId);
		}
		_hasItemData.Add(hasItem.itemId,hasItem);
	}
	// ' データ削除' */
	public void RemoveHasItem( int iId ){
		if( _hasItemData.ContainsKey(iId) ){
			_hasItemData.Remove(iId);
		}		

	}
	// ' 装備データ取得' */
	public ClassHasItem GetEquipHasItem(){
		// Returns the first equipped item in enumeration order, or null when nothing is equipped.
		// SetEquipHasItem keeps at most one equipped.
		foreach( KeyValuePair<int,ClassHasItem> pair in _hasItemData ){
			if( pair.Value.equip == true ){
				return pair.Value;
			}
		}
		return null;
	}
	// ' 装備データセット' */
	public void SetEquipHasItem( int iId ){
		//装備全部解除してやる
		foreach( KeyValuePair<int,ClassHasItem> pair in _hasItemData ){
			// Every held item is unequipped first. If iId is not held, the player ends up with
			// nothing equipped.
			pair.Value.equip = false;
		}

		//指定のデータを上書きする
		if( _hasItemData.ContainsKey(iId) ){
			_hasItemData[iId].equip = true;
		}
	}
	// ' データ全体' */
	// ' データ取得' */
	public Dictionary<int,ClassHasItem> GetHasItemAll(){
		return _hasItemData;
	}
	// ' データ設定' */
	public void SetHasItemAll( Dictionary<int,ClassHasItem> dict ){
		_hasItemData = dict;
	}
	// NEWGAME時のみ消える寿命アイテム
	public void DeleteHasItemDays( int days ){
		// Ids are gathered first and removed afterwards, because removing from a dictionary while
		// iterating it with foreach throws. Items whose deleteDays equals days are removed, and so
		// are items with deleteDays 0. When days is 0 the same id is listed twice; the second
		// Remove finds nothing and does no harm.
		List<int> deleteList = new List<int> ();
		foreach( KeyValuePair<int,ClassHasItem> pair in _hasItemData ){
			ExcelGameData.ItemInfo tmpTb = ExcelDataController.GetInstance().GetItemByItemId(pair.Value.itemId);
			// 寿命アイテム削除
			if( days == tmpTb.deleteDays ){
				deleteList.Add( tmpTb.itemId );
			}
			//永遠に残るアイテムはクリア時に削除する
			if( tmpTb.deleteDays == 0 ){
				deleteList.Add( tmpTb.itemId );
			}

		}
		// 削除処理
		foreach( int iid in deleteList ){
			// データ削除
			_hasItemData.Remove(iid);
		}
	}
	// RESTART時のみに消える寿命アイテム
	public void DeleteHasItemDaysRestart( int days ){
		// Unlike DeleteHasItemDays, this uses getDays, so it drops items obtained on the given
		// day. Removal goes through RemoveHasItem after the scan, for the same iteration reason.
		List<int> deleteList = new List<int> ();
		foreach( KeyValuePair<int,ClassHasItem> pair in _hasItemData ){
			ExcelGameData.ItemInfo tmpTb = ExcelDataController.GetInstance().GetItemByItemId(pair.Value.itemId);
			// 寿命アイテム削除
			if( days == tmpTb.getDays ){
				deleteList.Add( tmpTb.itemId);
			}
		}
		// 削除処理
		foreach( int iid in deleteList ){
			// データ削除
			RemoveHasItem( iid );
		}
	}
	// ---------------------------------------
	// メール表示情報制御
	// ---------------------------------------
	// ' 開放データチェック' */
	public bool CheckHasFile( int fId ){
		if( _hasFileData.ContainsKey(fId) ){
			return true;
		}
		return false;
	}
	// ' 開放データ取得' */
	public ClassHasFile GetHasFile( int fId ){
		if( _hasFileData.ContainsKey(fId) ){
			return _hasFileData[fId];
		}
		return null;
	}
	// ' 開放データセット' */
	public void SetHasFile( ClassHasFile hasFile ){
		// Keyed by hasFile.fileId; a repeated id replaces the earlier entry.
		if( _hasFileData.ContainsKey(hasFile.fileId) ){
			_hasFileData.Remove(hasFile.fileId);
		}
		_hasFileData.Add(hasFile.fileId, hasFile);
	}		
	// 開閉設定
	public void SetOpenHasFile( int fId , bool st ){
		if( _hasFileData.ContainsKey(fId) ){
			// Only changes files already held; an unknown fId is ignored rather than added.
			_hasFileData[fId].opened = st;
		}
	}
	// ' データ全体' */
	// ' データ取得' */
	public Dictionary<int,ClassHasFile> GetHasFileAll(){
		return _hasFileData;
	}
	// ' データ設定' */
	public void SetHasFileAll( Dictionary<int,ClassHasFile> dic ){
		_hasFileData = dic;
	}
	// NEWGAME時のみ消えるファイル
	public void DeleteHasFileDays( int days ){
		// Drops files whose getDays equals days, again collecting ids before removing them.
		List<int> deleteList = new List<int> ();
		foreach( KeyValuePair<int,ClassHasFile> pair in _hasFileData ){
			ExcelGameData.FileInfo tmpTb = ExcelDataController.GetInstance().GetFileByFileId(pair.Value.fileId);
			// 寿命ファイル削除
			if( days == tmpTb.getDays ){
				deleteList.Add( tmpTb.fileId);
			}
		}
		// 削除処理
		foreach( int fid in deleteList ){
			// データ削除
			_hasFileData.Remove(fid);
		}
	}
	// ---------------------------------------
	// ドアアンロック情報制御
	// ---------------------------------------
	// ' ドア解除データ取得　' */
	public bool GetUnlockDoorData(int doorId){
		if( _unlockDoorList.Contains(doorId) ){
			return true;
		}
		return false;
	}
	// ' ドア解除データセット' */
	public void SetUnlockDoorData( int doorId ){
		// Remove-then-add keeps the id once and moves it to the end; for example, [3,5] after
		// setting 3 becomes [5,3].
		if( _unlockDoorList.Contains(doorId) ){
			_unlockDoorList.Remove(doorId);
		}
		_unlockDoorList.Add(doorId);
	}
	// ' ドア解除データ削除' */
	public void RemoveUnlockDoorData( int doorId ){
		// Removing an id that is not there is a no-op.
		if( _unlockDoorList.Contains(doorId) == false ){
			return ;
		}
		_unlockDoorList.Remove(doorId);
	}
	// ' 全データ取得' */
	public List<int> GetDoorUnlockDataAll(){
		return _unlockDoorList;
	}
	// ' 全データセット' */
	public void SetDoorUnlockDataAll( List<int> li ){
		_unlockDoorList = li;
	}

	// ---------------------------------------
	// アクサインエフェクト制御
	// ---------------------------------------
	// ' 発生済みリストチェック' */
	public bool GetTerrorEffectData( int eId ){
		if( _terrorEffectList.Contains(eId) ){
			return true;
		}
		return false;
	}		
	// ' セット' */
	public void SetTerrorEffectData( int eId ){
		if( _terrorEffectList.Contains(eId) ){
			_terrorEffectList.Remove(eId);
		}
		_terrorEffectList.Add(eId);
	}	
	// ' Remove' */
	public void RemoveTerrorEffectData( int eId ){
		if( _terrorEffectList.Contains(eId) == false ){
			return ;
		}
		_terrorEffectList.Remove(eId);
	}
	// NEWGAME時になくなるエフェクト
	public void DeleteTerrorEffectDays( int days ){
		List<int> deleteList = new List<int> ();
		foreach( int tid in _terrorEffectList ){
			// Ids whose event's days field equals days are collected, then removed after the loop.
			ExcelGameData.TerrorEventList tmpTb = ExcelDataController.GetInstance().GetTerrorEventByEventId(tid,1);
			// 寿命終了分のエフェクト削除
			if( days == tmpTb.days ){
				
				deleteList.Add( tmpTb.eventId);
			}
		}
		// 削除処理
		foreach( int tid in deleteList ){
			RemoveTerrorEffectData( tid );
		}
	}
	// ' 発生済みリスト全件取得' */
	public List<int> GetTerrorEffectDataAll(){
		// Live list. SetTerrorEffectDataAll stores the caller's list itself, so the two stay
		// shared.
		return _terrorEffectList;
	}	
	// ' セット' */
	public void SetTerrorEffectDataAll( List<int> li ){
		_terrorEffectList = li;
	}
	// ---------------------------------------
	// ヒント情報制御
	// ---------------------------------------
	// ' ヒントアンロックデータ取得　' */
	public bool GetHintUnlockData( int hId ){
		if( _unlockHintList.Contains(hId) ){
			return true;
		}
		return false;
	}
	// ' ヒントアンロックデータセット' */
	public void SetHintUnlockData( int hId ){
		if( _unlockHintList.Contains(hId) ){
			_unlockHintList.Remove(hId);
		}
		_unlockHintList.Add(hId);
	}
	// ' 全データ取得' */
	public List<int> GetHintUnlockDataAll(){
		return _unlockHintList;
	}
	// ' 全データセット' */
	public void SetHintUnlockDataAll( List<int> li ){
		_unlockHintList = li;
	}

	// ---------------------------------------
	// チュートリアル状態情報制御
	// ---------------------------------------
	// ' データ取得' */
	public bool GetTutorialData(int tId){
		if( _tutorialData.Contains(tId) ){
			return true;
		}
		return false;
	}		
	// ' データ記録' */
	public void SetTutorialData( int tId ){
		if( _tutorialData.Contains(tId) ){
			_tutorialData.Remove(tId);
		}
		_tutorialData.Add(tId);
	}	
	// ' 全データ取得' */
	public List<int> GetTutorialDataAll(){
		return _tutorialData;
	}	
	// ' データ記録' */
	public void SetTutorialDataAll( List<int> li ){
		_tutorialData = li;
	}

	// ---------------------------------------
	// マガ玉譲渡情報制御
	// ---------------------------------------
	// ' マガ玉譲渡データ取得　' */
	public bool GetFreeMagatamaGetData(int mId){
		if( _getFreeMagList.Contains(mId) ){
			return true;
		}
		return false;
	}
	// ' マガ玉譲渡データセット' */
	public void SetFreeMagatamaGetData( int mId ){
		if( _getFreeMagList.Contains(mId) ){
			_getFreeMagList.Remove(mId);
		}
		_getFreeMagList.Add(mId);
	}

	// ' 全データ取得' */
	public List<int> GetFreeMagatamaGetDataAll(){
		return _getFreeMagList;
	}
	// ' 全データセット' */
	public void SetFreeMagatamaGetDataAll( List<int> li ){
		_getFreeMagList = li;
	}	

	// ---------------------------------------
	// リザルト到達状態制御
	// ---------------------------------------
	// ' データ取得' */
	public bool GetResultReachData( int rId ){
		if( _resultList.Contains(rId) ){
			return true;
		}
		return false;
	}		
	// ' データ記録' */
	public void SetResultReachData( int rId ){
		if( _resultList.Contains(rId) ){
			_resultList.Remove(rId);
		}
		_resultList.Add(rId);
	}	
	// ' 全データ取得' */
	public List<int> GetResultReachDataList(){
		return _resultList;
	}	
	// ' データ記録' */
	public void SetResultReachDataAll( List<int> li ){
		_resultList = li;
	}

	// ---------------------------------------
	// Configデータ制御
	// ---------------------------------------
	// ' データ' */
	public bool GetConfigData( int confKey ){
		// Uses the indexer, so a key missing from the dictionary throws KeyNotFoundException. The
		// constructor only seeds 0, BGM, SE, VIB and CONTROL, and SetConfigDataAll can replace
		// that set.
		return _configData[confKey];
	}		
	public void SetConfigData(  int confKey , bool val ){
		// Adds the key if absent and overwrites it otherwise.
		_configData[confKey] = val;
	}		
	public Dictionary<int,bool> GetConfigDataAll(){
		return _configData;
	}		
	public void SetConfigDataAll( Dictionary<int,bool> dic){
		_configData = dic;
	}		

	// ---------------------------------------
	// マガ玉数制御
	// ---------------------------------------
	// ' マガ玉数取得' */
	public int GetMagCount( int type = 0 ){
		// Type 0, the default, is free plus paid, 1 is free only and 2 is paid only; any other
		// type returns 0.
		int magCnt = 0;
		if( type == 0 ){
			//マガ玉合計
			magCnt = _freeMag + _payMag;
		}else if( type == 1 ){
			// フリーマガ玉
			magCnt = _freeMag;
		}else if( type == 2 ){
			// 有料マガ玉
			magCnt = _payMag;			
		}
		return magCnt;
	}

	/// <summary>
	/// Types other than 1 or 2 are ignored. Unlike PlusMagCount there is no 999 limit here.
	/// </summary>
	public void SetMagCount( int type , int cnt ){
		// フリーマガ玉
		if( type == 1 ){
			_freeMag = cnt;
			// 有料マガ玉
		}else if( type == 2 ){
			_payMag = cnt;			
		}
	}

	public void PlusMagCount( int type , int cnt ){
			// フリーマガ玉
		if( type == 1 ){
			_freeMag += cnt;
			// The cap of 999 applies to the combined total, and an addition that would pass it is
			// undone entirely rather than trimmed. Example: free 500, paid 480, adding 30 free
			// gives 1010, so free goes back to 500.
			if( ( _freeMag + _payMag ) > 999 ){
				_freeMag -= cnt;
			}
			// 有料マガ玉
		}else if( type == 2 ){
			_payMag += cnt;
			if( ( _freeMag + _payMag ) > 999 ){
				_payMag -= cnt;
			}
		}
	}
	//マガ玉消費(フリー優先)
	public void SubMagCount( int cnt ){
		
		int payCnt = cnt;		
		// Free magatama is spent first. Example: free 3, paid 10, cnt 5: 5 exceeds 3, so 2 remains
		// to pay, free becomes 0, paid becomes 8, and "8" is sent to the server. The server is
		// told only when paid magatama was used.
		if( payCnt <= _freeMag ){
			_freeMag = _freeMag - cnt;
		}else{
			//フリーマガ玉が足りていない場合は有料を消費する
			payCnt -= _freeMag;
			_freeMag = 0;
			_payMag = _payMag - payCnt;

			//消費後の所持有料マガ玉数をサーバ側に送る
			WebManageController.GetInstance().SetMagatamaCount( _payMag.ToString(),null );
		}
	}

	// input value to player power. 
	public void PlusPower( float val ){
		// Capped at Define.MAX_POWER.
		_power += val;
		if(_power > Define.MAX_POWER ){
			_power = Define.MAX_POWER;
		}
	}
	
	// subtraction player power.
	public void SubPower( float val ){
		_power = _power - val;
		// Floored at 0; a result at or below zero becomes exactly 0.
		if( _power <= 0 ){
			_power = 0;
		}
	}
	
	// NEXT
	public void PlusDays(){
		// Goes through the static instance rather than this object.
		GetInstance().daysData++;
	}
	// *******************************************
	//  選択集計制御
	// *******************************************
	public int CalChoiceScore(){
		// 選択肢のスコアを合計
		int totalScore = 0;
		// Adds both scores of every recorded day. Example: days with scores (1,2) and (0,3) give
		// 6. With no choices it returns 0.
		foreach( KeyValuePair<int,ClassChoiceMsg> pair in _choiceData ){
			totalScore += pair.Value.firstScore;
			totalScore += pair.Value.secondScore;
			Debug.Log("days :"+pair.Key+" score:"+totalScore );
		}
		Debug.Log("now optional score:"+totalScore );
		return totalScore;
	}
	//プレイヤーデータの初期化
	public void InitPlayerData(){

		// 動画視聴による付与フラグ
		_movieFlg = false;
		
		// Starts a new game: full power, day 1, no free magatama, and every per-id record is
		// cleared. The paid magatama count, user id, config, tutorial and hint lists are not
		// touched.
		_power = Define.MAX_POWER;
		_daysData = 1;
		_freeMag = 0;
		
		_wakeUp = false;
		
		_storyProgress = Define.PROGRESS_FIRST_START;
		_sceneSt = Define.TYPE_SCENE_CAUTION;
		
		_recvNotice = false;
		
		// 所持アイテムデータ
		_hasItemData.Clear();

		// ファイルデータ
		_hasFileData.Clear();
		
		// ドアオープンフラグデータ
		_unlockDoorList.Clear();
		
		// 選択肢データ
		_choiceData.Clear();
		
		// リザルトデータ
		_resultList.Clear();
		
		//無料マガ玉譲渡状態
		_getFreeMagList.Clear();
		
		_terrorEffectList.Clear();
	}

	// *******************************************
	// デバッグ用データ
	// *******************************************
	// Initdata 
	private void DebugInitData(){
	}

	/// <summary>
	/// Records a choice for a day with choice 1 and score 1 in both slots, so each such day adds 2
	/// to CalChoiceScore.
	/// </summary>
	private void DebugChoiceData( int days ){
		ClassChoiceMsg cd = new ClassChoiceMsg ();
		cd.firstChoice = 1;
		cd.firstScore = 1;
		cd.secondChoice = 1;
		cd.secondScore = 1;
		
		SetChoiceData(days , cd);
	}
	/// <summary>
	/// Same as the overload above, but with the caller's choice numbers and scores.
	/// </summary>
	private void DebugChoiceData( int days , int fNo , int fScore , int sNo , int sScore ){
		ClassChoiceMsg cd = new ClassChoiceMsg ();
		cd.firstChoice = fNo;
		cd.firstScore = fScore;
		cd.secondChoice = sNo;
		cd.secondScore = sScore;
		
		SetChoiceData(days , cd);
	}
}
