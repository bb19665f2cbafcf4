/*
 * Archive list popup that pauses play while it is open. Its buttons already sit in the scroll
 * contents. DispArchiveList binds each button to this popup and, for files the player owns and the
 * data table knows, enables the button, shows the file name and colours it by read state. Clicking
 * a file marks it as opened and opens a detail popup on the main popup canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System.Net.NetworkInformation;

/// <summary>
/// アーカイブポップアップビュー
/// </summary>
public class PopupMenuArchiveView : PopupMenuBaseView {

	[SerializeField] private GameObject _scrollContents;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake () {
		base.Awake();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start () {
		base.Start();

		// The pause flag is cleared again by the base FinishedClosePopupAnimation.
		PlayerDataController.GetInstance().pauseSts = true;
	}

	/// <summary>
	/// Inits the disp.
	/// </summary>
	public void InitDisp () {
		DispArchiveList();

		// 広告表示
		AdfurikunManageController.GetInstance().ShowAdfurikunInterAd(0);
	}

	/// <summary>
	/// Disps the archive list.
	/// </summary>
	public void DispArchiveList() {

		// Contentsエリア内の各ボタン
		foreach( Transform child in _scrollContents.transform ) {

			// Every child is expected to have ArchiveBtnView, Button and Text components; a
			// missing one gives a null from GetComponent here or below.
			child.gameObject.GetComponent<ArchiveBtnView>().InitDisp(gameObject);

			int fileId = child.gameObject.GetComponent<ArchiveBtnView>().fileId;
			ClassHasFile cls = PlayerDataController.GetInstance().GetHasFile( fileId );

			// 所持していれば
			if( cls != null ) {

				ExcelGameData.FileInfo fInfo;
				fInfo = ExcelDataController.GetInstance().GetFileByFileId(fileId);
				// Owned files that the table does not contain are skipped and keep their current
				// button state.
				if( fInfo == null ) continue;

				child.gameObject.GetComponent<Button>().interactable = true;

				child.gameObject.GetComponent<Text>().text = "◆" + fInfo.name;

			// 未読であれば色変更
				if( cls.opened == false ) {
					// Unopened files use a red tint and opened files a pale cream.
					child.gameObject.GetComponent<Text>().color = new Color( 227f/255f, 40f/255f, 69f/255f );
				}
				else {
					child.gameObject.GetComponent<Text>().color = new Color( 245f/255f, 240f/255f, 199f/255f );
				}
			}

		}
	}

	/// <summary>
	/// Clicks the archive button.
	/// </summary>
	public void ClickArchiveButton( int fileId ) {

		// Marked as opened before the detail appears, so the next DispArchiveList colours the file
		// as read.
		PlayerDataController.GetInstance().SetOpenHasFile( fileId, true );

		GameObject	detailPopup;
		detailPopup = _mmc.GetPopupFactory().CreatePopupDetailArchive();
		
		detailPopup.transform.SetParent( _mmc.canvasMainPopup.transform, false );
		detailPopup.transform.localPosition	= new Vector3( 0,0,0 );
		detailPopup.GetComponent<PopupDetailFileView>().InitDisp( fileId, gameObject );

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_24");
	}


	/// <summary>
	/// Clicks the config button.
	/// </summary>
	public void ClickConfigButton(int type){
		var atras = Resources.LoadAll<Sprite>("Atlas/UIAtlas");
	}

	public override void ClickCloseButton(){
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12");
	}
}
