/*
 * Saves and restores PlayerDataController state as two JSON strings in PlayerPrefs. AutoData holds
 * the progress that NEWGAME clears, and NoDeleteData holds the values kept across new games, so
 * removing one key leaves the other intact. Each save copies fields from PlayerDataController into
 * a fresh object and writes it with an immediate PlayerPrefs.Save. Each load copies the fields
 * back, and does nothing when its key is absent. Adding a saved value means changing the data
 * class, its save method and its load method together.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

// セーブ・ロード制御（PlayerPrefsに保存する）
public class SaveLoadController
{
	// インスタンス（PlayerDataController.Awakeより前に存在する）
	private static SaveLoadController instance = new SaveLoadController();

	// 保存キー
	private const string KEY_AUTO_DATA = "AUTO_DATA";
	private const string KEY_NO_DELETE_DATA = "NO_DELETE_DATA";

	/// <summary>
	/// IncludeFields is needed because the data classes use public fields. Without it,
	/// System.Text.Json serializes only properties, and these objects would save as empty.
	/// </summary>
	private static readonly JsonSerializerOptions _jsonOpt = new JsonSerializerOptions { IncludeFields = true };

	// オートセーブデータ（NEWGAMEで初期化されるもの）
	private class AutoData
	{
		public int daysData;
		public int sceneSt;
		public float power;
		public bool wakeUp;
		public int storyProgress;
		public bool recvNotice;
		public int freeMag;
		public bool movieFlg;
		public DateTime movieRecovTime;
		public Dictionary<int,ClassChoiceMsg> choiceData;
		public Dictionary<int,ClassHasItem> hasItemData;
		public Dictionary<int,ClassHasFile> hasFileData;
		public List<int> unlockDoorList;
		public List<int> terrorEffectList;
		public List<int> getFreeMagList;
		public List<int> resultList;
	}

	// 削除しないデータ（NEWGAMEでも残るもの）
	private class NoDeleteData
	{
		public int userId;
		public string loginHash;
		public bool adsSts;
		public int payMag;
		public Dictionary<int,bool> configData;
		public List<int> tutorialData;
		public List<int> unlockHintList;
	}

	// SaveLoadControllerのインスタンス取得関数
	public static SaveLoadController GetInstance()
	{
		return instance;
	}

	// オートセーブデータの有無
	public bool CheckAutoData()
	{
		return PlayerPrefs.HasKey( KEY_AUTO_DATA );
	}

	// オートセーブ
	public void AutoSave()
	{
		PlayerDataController pdc = PlayerDataController.GetInstance();
		AutoData d = new AutoData();
		d.daysData = pdc.daysData;
		d.sceneSt = pdc.sceneSt;
		d.power = pdc.power;
		d.wakeUp = pdc.wakeUp;
		d.storyProgress = pdc.storyProgress;
		d.recvNotice = pdc.recvNotice;
		// The count of magatama kind 1 lives in the auto data and is lost when that key is
		// removed, while kind 2 is kept in the no-delete data.
		d.freeMag = pdc.GetMagCount( 1 );
		d.movieFlg = pdc.movieFlg;
		d.movieRecovTime = pdc.movieRecovTime;
		d.choiceData = pdc.GetChoiceMsgList();
		d.hasItemData = pdc.GetHasItemAll();
		d.hasFileData = pdc.GetHasFileAll();
		d.unlockDoorList = pdc.GetDoorUnlockDataAll();
		d.terrorEffectList = pdc.GetTerrorEffectDataAll();
		d.getFreeMagList = pdc.GetFreeMagatamaGetDataAll();
		d.resultList = pdc.GetResultReachDataList();
		// This overwrites any earlier auto save under the same key.
		PlayerPrefs.SetString( KEY_AUTO_DATA, JsonSerializer.Serialize( d, _jsonOpt ) );
		PlayerPrefs.Save();
	}

	// オートロード
	public void AutoLoad()
	{
		// With no saved data, the current PlayerDataController values are left as they are.
		if( !CheckAutoData() ){
			return;
		}
		PlayerDataController pdc = PlayerDataController.GetInstance();
		// Stored names must match AutoData's fields; a field absent from the JSON loads with its
		// default value.
		AutoData d = JsonSerializer.Deserialize<AutoData>( PlayerPrefs.GetString( KEY_AUTO_DATA ), _jsonOpt );
		pdc.daysData = d.daysData;
		pdc.sceneSt = d.sceneSt;
		pdc.power = d.power;
		pdc.wakeUp = d.wakeUp;
		pdc.storyProgress = d.storyProgress;
		pdc.recvNotice = d.recvNotice;
		pdc.SetMagCount( 1, d.freeMag );
		pdc.movieFlg = d.movieFlg;
		pdc.movieRecovTime = d.movieRecovTime;
		pdc.SetChoiceMsgList( d.choiceData );
		pdc.SetHasItemAll( d.hasItemData );
		pdc.SetHasFileAll( d.hasFileData );
		pdc.SetDoorUnlockDataAll( d.unlockDoorList );
		pdc.SetTerrorEffectDataAll( d.terrorEffectList );
		pdc.SetFreeMagatamaGetDataAll( d.getFreeMagList );
		pdc.SetResultReachDataAll( d.resultList );
	}

	// オートセーブデータ削除
	public void RemoveAutoData()
	{
		PlayerPrefs.DeleteKey( KEY_AUTO_DATA );
		PlayerPrefs.Save();
	}

	// 全データ保存
	public void SaveAll()
	{
		// Writes both keys, each with its own PlayerPrefs.Save.
		AutoSave();
		NoDeleteDataSave();
	}

	// 削除しないデータの保存
	public void NoDeleteDataSave()
	{
		PlayerDataController pdc = PlayerDataController.GetInstance();
		NoDeleteData d = new NoDeleteData();
		d.userId = pdc.userId;
		d.loginHash = pdc.loginHash;
		d.adsSts = pdc.adsSts;
		d.payMag = pdc.GetMagCount( 2 );
		d.configData = pdc.GetConfigDataAll();
		d.tutorialData = pdc.GetTutorialDataAll();
		d.unlockHintList = pdc.GetHintUnlockDataAll();
		PlayerPrefs.SetString( KEY_NO_DELETE_DATA, JsonSerializer.Serialize( d, _jsonOpt ) );
		PlayerPrefs.Save();
	}

	// 削除しないデータの読み出し
	public void NoDeleteDataLoad()
	{
		if( !PlayerPrefs.HasKey( KEY_NO_DELETE_DATA ) ){
			return;
		}
		PlayerDataController pdc = PlayerDataController.GetInstance();
		NoDeleteData d = JsonSerializer.Deserialize<NoDeleteData>( PlayerPrefs.GetString( KEY_NO_DELETE_DATA ), _jsonOpt );
		pdc.userId = d.userId;
		pdc.loginHash = d.loginHash;
		pdc.adsSts = d.adsSts;
		pdc.SetMagCount( 2, d.payMag );
		pdc.SetConfigDataAll( d.configData );
		pdc.SetTutorialDataAll( d.tutorialData );
		pdc.SetHintUnlockDataAll( d.unlockHintList );
	}

	// 削除しないデータの削除
	public void RemoveNoDeleteData()
	{
		PlayerPrefs.DeleteKey( KEY_NO_DELETE_DATA );
		PlayerPrefs.Save();
	}
}
