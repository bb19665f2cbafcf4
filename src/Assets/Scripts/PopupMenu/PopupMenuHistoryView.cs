/*
 * Recollection popup that lists past choices day by day. It pauses play on Start; InitDisp builds
 * the list, plays a sound and shows an interstitial ad. DispHistory adds one record per day, from
 * the current day down to day 1. Each record gets its day title image and, when a choice record
 * exists, the question and chosen answer for the first choice, plus the second choice if one was
 * made.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using System.Net.NetworkInformation;
using ExcelGameData;

/// <summary>
/// 回想ポップアップビュー
/// </summary>
public class PopupMenuHistoryView : PopupMenuBaseView {

	[SerializeField] private GameObject _detailObj;			// Detail
	[SerializeField] private GameObject _scrollContents;	// ScrollView Contents

	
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

		PlayerDataController.GetInstance().pauseSts = true;
	}

	/// <summary>
	/// Inits the disp.
	/// </summary>
	public void InitDisp () {
		DispHistory();

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_11");

		// 広告表示
		AdfurikunManageController.GetInstance().ShowAdfurikunInterAd(0);
	}

	/// <summary>
	/// Disps the history.
	/// </summary>
	public void DispHistory() {
		
		int days = PlayerDataController.GetInstance().daysData;
		
		// Newest day first: with daysData 3, records are added for days 3, 2 and 1; with 0 or
		// less, nothing is added.
		for( int i=days; 0<i; --i ) {
			ClassChoiceMsg	cls = PlayerDataController.GetInstance().GetChoiceData( i );

			var recordContents = _mmc.GetPopupFactory().CreateRecordDaysContents( i );
			recordContents.transform.SetParent( _scrollContents.transform, false );
			recordContents.transform.localPosition = new Vector3( 0, 0, 0 );

			// The title sprite is found by the name day_ plus the day number, for example day_3.
			recordContents.transform.FindChild("Title").gameObject.GetComponent<Image>().sprite = Array.Find(_mmc.umView.mainUISprites2, sprite => sprite.name.Equals("day_"+i.ToString()));

			// Days without a choice record keep the default texts of the contents prefab.
			if( cls != null ) {
				ExcelGameData.DaysChoice cd1;
				cd1 = ExcelDataController.GetInstance().GetDaysChoiceData( i, 1, cls.firstChoice );
				Debug.Log(" choice text is " + cd1.choiceText);

				recordContents.transform.FindChild("Q1").gameObject.GetComponent<Text>().text = cd1.question;
				recordContents.transform.FindChild("A1").gameObject.GetComponent<Text>().text = cd1.choiceText;

				// A secondChoice of 0 means no second choice was made, so the second question and
				// answer are hidden. If the table has no second entry, they are left as they are.
				if( cls.secondChoice == 0 ) {
					recordContents.transform.FindChild("Q2").gameObject.SetActive( false );
					recordContents.transform.FindChild("A2").gameObject.SetActive( false );
				}
				else {

					ExcelGameData.DaysChoice cd2;
					cd2 = ExcelDataController.GetInstance().GetDaysChoiceData( i, 2, cls.secondChoice );
					if( cd2 != null ) {
						recordContents.transform.FindChild("Q2").gameObject.GetComponent<Text>().text = cd2.question;
						recordContents.transform.FindChild("A2").gameObject.GetComponent<Text>().text = cd2.choiceText;
					}
				}

			}
		}
		
	}

	public override void ClickCloseButton() {
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12");
	}

}
