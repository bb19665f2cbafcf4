/*
 * Plays a day's end-of-day text pages and then one or two questions, collecting the answers and
 * scores for that day. InitDisp resets the order and page counters and the ClassChoiceMsg, loads
 * the day's text rows, and calls DispContents, which shows the row matching the current order and
 * page. When no row matches, it spawns a SceneDaysChoiceView for that order instead. ClickText
 * advances a page once the text animation has reached its start state. CommitYourAnswer stores the
 * answer, then either moves on to order 2 or starts the close animation. When that animation
 * finishes, the choices are saved to player data and the main controller runs its end-of-day step.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class SceneEndOfDayView : PopupFadeBaseView
{
  [SerializeField]
  private int _nowOrder;
  [SerializeField]
  private int _nowPage;
  [SerializeField]
  private GameObject _contents;
  [SerializeField]
  private GameObject _frame;
  [SerializeField]
  private Animator _textAnim;
  [SerializeField]
  private GameObject _archiveBtn;
  private List<ExcelGameData.EndOfDayText> _eodList = new List<ExcelGameData.EndOfDayText>();
  [SerializeField]
  private ClassChoiceMsg _chMsg = new ClassChoiceMsg();
  public int nowOrder
  {
    get
    {
      return this._nowOrder;
    }
    set
    {
      this._nowOrder = value;
    }
  }
  protected override void Awake()
  {
    base.Awake();
  }
  protected override void Start()
  {
    base.Start();
    SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("common_38", 0.9f);
    this._analytics.LogScreen(new AppViewHitBuilder().SetScreenName("EndOfDay"));
  }
  /// <summary>
  /// Linear search over the loaded rows; returning null means the current order has no more pages,
  /// which DispContents treats as the cue to ask its question.
  /// </summary>
  private ExcelGameData.EndOfDayText SearchEodData()
  {
    foreach (ExcelGameData.EndOfDayText endOfDayText in this._eodList)
    {
      if (endOfDayText.order == this._nowOrder && endOfDayText.page == this._nowPage)
        return endOfDayText;
    }
    return null;
  }
  private void DispContents()
  {
    // Frame clicks stay blocked until Define.EOD_SKIP_POSSIBLE_MSEC after a text page is created;
    // on the question branch this method does not unblock them.
    this._frame.GetComponent<Button>().interactable = false;
    // The previous page's text object is destroyed first, so only one text page sits under the
    // frame at a time.
    if (null != this._contents)
      UnityEngine.Object.Destroy(this._contents);
    ExcelGameData.EndOfDayText endOfDayText = this.SearchEodData();
    if (endOfDayText == null)
    {
      GameObject daysChoice = this._mmc.GetPopupFactory().CreateSceneDaysChoice();
      daysChoice.transform.SetParent(this._mmc.canvasMainPopup.transform, false);
      daysChoice.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
      daysChoice.GetComponent<SceneDaysChoiceView>().InitDisp(PlayerDataController.GetInstance().daysData, this._nowOrder);
    }
    else
    {
      this._contents = this._mmc.GetPopupFactory().CreateTextEndOfDay();
      this._contents.transform.SetParent(this._frame.transform, false);
      this._contents.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
      this._contents.GetComponent<TextEndOfDayView>().InitDisp(endOfDayText.contents);
      this._textAnim = this._contents.GetComponent<Animator>();
      UniRx.Observable.Delay<Vector3>(UniRx.Observable.Return<Vector3>(this.transform.position), TimeSpan.FromMilliseconds(Define.EOD_SKIP_POSSIBLE_MSEC)).Subscribe<Vector3>(_ => this._frame.GetComponent<Button>().interactable = true);
    }
  }

  /// <summary>
  /// The sequence ends after the second question, or after the first one if it scored 0. For
  /// example, order 1 with score 3 continues to order 2, while order 1 with score 0 closes.
  /// </summary>
  private bool CheckFinishedDaysChoice(int score)
  {
    if (2 <= this._nowOrder)
      return true;
    return score == 0;
  }

  public void InitDisp(int days)
  {
    this._nowOrder = 1;
    this._nowPage = 1;
    this._chMsg.firstChoice = 0;
    this._chMsg.secondChoice = 0;
    this._chMsg.firstScore = 0;
    this._chMsg.secondScore = 0;
    this._eodList = ExcelDataController.GetInstance().GetEndOfDayListByDays(days, 0);
    this.DispContents();
    // Achievement 20 is submitted only when InitDisp runs for day 7 and power equals
    // Define.MAX_POWER.
    if (days == 7 && PlayerDataController.GetInstance().power == Define.MAX_POWER)
      AchieveManageController.GetInstance().SubmitAchievement(20);
  }
  public void ClickArchive()
  {
    this._mmc.umView.ClickMenuArchive(true);
  }
  public void ClickText()
  {
    // Clicks made before layer 0 reaches the named state are ignored apart from a log line, so a
    // page cannot be skipped mid-animation.
    if (this._textAnim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.AnimEODDispTextStart"))
    {
      Debug.Log("Finish ok");
      ++this._nowPage;
      this.DispContents();
    }
    else
      Debug.Log("Finish ng");
  }
  public void CommitYourAnswer(int ansId)
  {
    ExcelGameData.DaysChoice daysChoiceData = ExcelDataController.GetInstance().GetDaysChoiceData(PlayerDataController.GetInstance().daysData, this._nowOrder, ansId);
    // Order 1 fills the first slot; any other order fills the second.
    if (this._nowOrder == 1)
    {
      this._chMsg.firstChoice = ansId;
      this._chMsg.firstScore = daysChoiceData.score;
    }
    else
    {
      this._chMsg.secondChoice = ansId;
      this._chMsg.secondScore = daysChoiceData.score;
    }
    // Achievement 11 is tied to answer 2 of question 2 on day 5.
    if (daysChoiceData.questionId == 2 && daysChoiceData.answerId == 2 && daysChoiceData.days == 5)
      AchieveManageController.GetInstance().SubmitAchievement(11);
    if (this.CheckFinishedDaysChoice(daysChoiceData.score))
    {
      // Closing path: archive access is cut off, the slowed close animation starts, and the black
      // overlay is shown fully opaque. Saving happens later, in FinishedClosePopupAnimation.
      this._archiveBtn.GetComponent<Button>().enabled = false;
      this._animScript.speed = 0.1f;
      this._animScript.SetBool("isClosed", true);
      this._blackImage.SetActive(true);
      this._blackImage.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }
    else
    {
      ++this._nowOrder;
      // The new order restarts at page 1, so its text rows are shown before its question.
      this._nowPage = 1;
      this.DispContents();
    }
  }
  public override void FinishedClosePopupAnimation()
  {
    base.FinishedClosePopupAnimation();
    // Choices are saved under the current day before ExecEndOfDays runs, and the analytics label
    // carries that same day number.
    PlayerDataController.GetInstance().SetChoiceData(PlayerDataController.GetInstance().daysData, this._chMsg);
    this._analytics.LogEvent(new EventHitBuilder().SetEventCategory("EVENT").SetEventAction("CLEAR").SetEventLabel("CLEAR_DAYS_" + PlayerDataController.GetInstance().daysData.ToString()).SetEventValue(1L));
    this._mmc.ExecEndOfDays();
    UnityEngine.Object.Destroy(this.gameObject);
  }
  public void FinishedDispTextAnimation()
  {
  }
}
