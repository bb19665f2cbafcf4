/*
 * Shows one multiple-choice question for the current day and lets the player pick and confirm an
 * answer. InitDisp loads the choice rows for a day and question number, then DispContents fills in
 * the day title sprite, the question text and the answer buttons. Each button is matched to a row
 * by a number parsed from its object name, and rows that require an archive file appear only when
 * the player owns it. Buttons become clickable 1.5 seconds later; ClickText records and highlights
 * a pick, and ClickCommit hands it to the end-of-day view and destroys this popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class SceneDaysChoiceView : MonoBehaviour
{
  [SerializeField]
  private int _nowOrder;
  [SerializeField]
  private GameObject _answerGroup;
  [SerializeField]
  private GameObject _titleDays;
  [SerializeField]
  private GameObject _question;
  [SerializeField]
  private GameObject _eodObj;
  [SerializeField]
  private GameObject _commitBtn;
  [SerializeField]
  private GameObject _archiveBtn;
  [SerializeField]
  private MainManageController _mmc;
  [SerializeField]
  private int _selectAns;
  private List<ExcelGameData.DaysChoice> _choiceList = new List<ExcelGameData.DaysChoice>();

  public int nowOrder
  {
    get
    {
      return _nowOrder;
    }
    set
    {
      _nowOrder = value;
    }
  }
  
  private void Start()
  {
  }

  /// <summary>
  /// The question text is taken from row 0, so an empty _choiceList throws here rather than showing
  /// an empty question.
  /// </summary>
  private void DispContents()
  {
    this._mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
    this._titleDays.GetComponent<Image>().sprite = Array.Find<Sprite>(this._mmc.umView.mainUISprites2, sprite => sprite.name.Equals("day_" + PlayerDataController.GetInstance().daysData.ToString()));
    this._question.GetComponent<Text>().text = "謎" + this._nowOrder + "." + this._choiceList[0].question;
    foreach (Transform child in this._answerGroup.transform)
    {
      // Substring(6) drops the first six characters of the child's name and parses the rest, so a
      // child whose name ends in 3 after a six-character prefix maps to _choiceList[2].
      int answerNo = int.Parse(child.gameObject.name.Substring(6));
      // Buttons numbered beyond the row count are hidden; with 2 rows, buttons 3 and 4 are
      // deactivated.
      if (answerNo <= this._choiceList.Count)
      {
        // A nessArchive of 0 means the row has no file requirement; any other value is checked
        // with CheckHasFile, and the button is hidden if the player lacks that file.
        if (this._choiceList[answerNo - 1].nessArchive == 0)
        {
          child.gameObject.SetActive(true);
          child.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().text = this._choiceList[answerNo - 1].choiceText;
        }
        else if (PlayerDataController.GetInstance().CheckHasFile(this._choiceList[answerNo - 1].nessArchive))
        {
          child.gameObject.SetActive(true);
          child.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().text = this._choiceList[answerNo - 1].choiceText;
        }
        else
        {
          child.gameObject.SetActive(false);
        }
      }
      else
      {
        child.gameObject.SetActive(false);
      }
    }
    // After 1500 ms, EnableAnswerTextBtn turns on the Button component of active children only, so
    // hidden answers stay unclickable.
    UniRx.Observable.Delay<Vector3>(UniRx.Observable.Return<Vector3>(this.transform.position), TimeSpan.FromMilliseconds(1500.0)).Subscribe<Vector3>(_ => this.EnableAnswerTextBtn());
  }

  public void InitDisp(int days, int ques)
  {
    // Stored before DispContents because the question label is prefixed with this number.
    this._nowOrder = ques;
    // Looked up by name so that ClickCommit can report the answer back; ClickCommit fails if no
    // such object exists.
    this._eodObj = GameObject.Find("SceneEndOfDay").gameObject;
    this._choiceList = ExcelDataController.GetInstance().GetDaysChoiceListByQuestionId(days, ques);
    this.DispContents();
  }

  public void EnableAnswerTextBtn()
  {
    foreach (Transform child in this._answerGroup.transform)
    {
      if (child.gameObject.activeSelf)
        child.gameObject.GetComponent<Button>().enabled = true;
    }
  }
  public void ClickText(int answerId)
  {
    this._selectAns = answerId;
    // The commit button is shown as soon as any answer is picked, and every button is then
    // recoloured so that only the picked one uses the ok background.
    this._commitBtn.SetActive(true);
    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0.0f);
    foreach (Transform child in this._answerGroup.transform)
    {
      int answerNo = int.Parse(child.gameObject.name.Substring(6));
      if (this._selectAns == answerNo)
      {
        child.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().color = new Color(0.96f, 0.94f, 0.78f);
        child.GetComponent<Image>().sprite = Array.Find<Sprite>(this._mmc.umView.mainUISprites, sprite => sprite.name.Equals("question_choices_bg_ok"));
      }
      else
      {
        child.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().color = new Color(0.89f, 0.16f, 0.27f);
        child.GetComponent<Image>().sprite = Array.Find<Sprite>(this._mmc.umView.mainUISprites, sprite => sprite.name.Equals("question_choices_bg"));
      }
    }
  }
  public void ClickArchive()
  {
    this._mmc.umView.ClickMenuArchive(true);
  }
  public void ClickCommit()
  {
    // SceneEndOfDayView decides whether another question popup follows; this popup always destroys
    // itself afterwards.
    this._eodObj.GetComponent<SceneEndOfDayView>().CommitYourAnswer(this._selectAns);
    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_9", 0.0f);
    UnityEngine.Object.Destroy(this.gameObject);
  }
}
