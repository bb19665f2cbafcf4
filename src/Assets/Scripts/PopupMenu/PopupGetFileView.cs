/*
 * Shows the "archive obtained" popup for a single file. InitDisp stores the file record, writes
 * the file name into the description text and registers the file through the main controller.
 * Start plays a sound, removes any PopupMenuItem popup still on the main popup canvas, and reveals
 * the close button after a one-second delay. When the close animation finishes, the base class
 * destroys the popup and clears the pause flag, and then the optional callback runs. After that, a
 * wake-up event may start if the current day's event names this file, the archive tutorial is
 * offered once, and certain file ids trigger a follow-up event, sound or result flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using System.Net.NetworkInformation;

/// <summary>
/// ポップアップゲットファイル
/// </summary>
public class PopupGetFileView : PopupMenuBaseView {

	/// <summary>
	/// Set by InitDisp and read by StartWakeUpEvent and FinishedClosePopupAnimation, so InitDisp
	/// has to run before the popup closes.
	/// </summary>
	private ExcelGameData.FileInfo		_fInfo;					// ファイル情報

	[SerializeField] private GameObject	_fileDescription;		// ファイル説明欄

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake () {
		base.Awake();

		// Found by path at Awake, which replaces any value assigned in the Inspector.
		_fileDescription = transform.FindChild("Frame/FileDescription").gameObject;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start () {
		base.Start();

		// The close button only appears after one second, so the popup cannot be dismissed at
		// once; the emitted position value is ignored.
		Observable.Return(transform.position)
						.Delay(TimeSpan.FromMilliseconds(1000))
						.Subscribe(_ => {
							_closeButton.SetActive(true);
						});

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_7");

		// Destroys an existing PopupMenuItem child of the main popup canvas, if there is one.
		if( null != _mmc.canvasMainPopup.transform.FindChild("PopupMenuItem") ) {
			Destroy(_mmc.canvasMainPopup.transform.FindChild("PopupMenuItem").gameObject);
		}
	}

	/// <summary>
	/// Starts the wake up event.
	/// </summary>
	bool StartWakeUpEvent() {
		var wInfo = ExcelDataController.GetInstance().GetWakeUpEventByDays(PlayerDataController.GetInstance().daysData);

		// Only an "archive" wake-up event whose effectId equals this file id starts the wake-up
		// message; an "item" event, or an archive event for another id, returns false.
		if( !wInfo.eventType.Equals("archive") ) return false;

		if( wInfo.effectId != _fInfo.fileId ) return false;

		_mmc.emc.StartWakeUpMsgStart();

		return true;
	}

	/// <summary>
	/// Inits the disp.
	/// </summary>
	/// <param name="fInfo">File info.</param>
	public void InitDisp ( ExcelGameData.FileInfo fInfo, PopupMenuBaseView.EventFinishedCallBack cb=null ) {
		_fInfo = fInfo;

		// コールバックメソッド設定
		if ( null != cb ) eventFinishedMethod = cb;

		Debug.Log(_fileDescription.name + " " + _fileDescription.GetComponent<Text>().text );

		_fileDescription.GetComponent<Text>().text = "アーカイブ\n" + fInfo.name + "\nを入手した";
		_mmc.GetFile(fInfo.fileId);
	}

	/// <summary>
	/// Fs the close popup animation.
	/// </summary>
	public override void FinishedClosePopupAnimation ()
	{
		base.FinishedClosePopupAnimation ();

		// コールバックメソッドを実行
		if( null != eventFinishedMethod ) eventFinishedMethod();


		// The returned flag is not checked here, so the tutorial and file-id checks below still
		// run after a wake-up event starts.
		StartWakeUpEvent();

		// チュートリアルチャック
		if( PlayerDataController.GetInstance().GetTutorialData( Define.TYPE_TUTORIAL_ARCHIVE ) == false ) {
			_mmc.umView.DispTutorialPopup( Define.TYPE_TUTORIAL_ARCHIVE );
		}

		// At most one branch below runs, chosen by file id; the dolls-note branch also needs
		// CalChoiceScore to be 60 or more, so a score of 59 does nothing.
		if (_fInfo.fileId == Define.FILE_EVENING_NEWS) {
			_mmc.emc.StartTerrorEventDelay( 201, 2000.0f,GameObject.Find("tv").gameObject );
		}
		// DAY6[警部補]でファイルを入手したとき
		else if( _fInfo.fileId == Define.FILE_REC_VOICE ) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day6_8",0);
		}
        else if (_fInfo.fileId == Define.FILE_NEWSPAPER)
        {
            PlayerDataController.GetInstance().SetResultReachData(4);
        }
        else if (_fInfo.fileId == Define.FILE_DRAWING_PAD)
        {
            PlayerDataController.GetInstance().SetResultReachData(8);
        }
        else if (_fInfo.fileId == Define.FILE_LETTER_TO_WIFE)
        {
            PlayerDataController.GetInstance().SetResultReachData(10);
        }
        else if (_fInfo.fileId == Define.FILE_DIARY_4)
        {
            PlayerDataController.GetInstance().SetResultReachData(13);
        }
        else if (_fInfo.fileId == Define.FILE_WALL_GRAFITTI)
        {
            PlayerDataController.GetInstance().SetResultReachData(15);
        }
        // ファイル22を入手したとき　かつ　選択スコアが60以上
        else if (_fInfo.fileId == Define.FILE_DOLLS_NOTE && (60 <= PlayerDataController.GetInstance().CalChoiceScore()))
        {
            _mmc.emc.StartTerrorEvent(506, GameObject.Find("Rakugaki").gameObject);
        }
    }



}
