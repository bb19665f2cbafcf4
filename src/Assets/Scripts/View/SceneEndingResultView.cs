/*
 * Shows the final result screen for an ending type: a title, a background image, a percentage
 * score and a hint toward unfound results. InitDisp stores the type, marks the scene as the
 * ending, runs the four Disp steps, and enables the back and share buttons after 2.5 seconds. It
 * then resets player data and removes the autosave. The order matters: DispResultPercent sets
 * _score, which DispWayOfComplete reads. Both also read the reached-result list, so they must run
 * before InitPlayerData.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class SceneEndingResultView : PopupFadeBaseView
{
  public Sprite[] resultSprites;
  [SerializeField]
  private int _edType;
  [SerializeField]
  private GameObject _hintContents;
  [SerializeField]
  private GameObject _frame;
  [SerializeField]
  private GameObject _titleText;
  [SerializeField]
  private GameObject _percentText;
  [SerializeField]
  private GameObject _backBtn;
  [SerializeField]
  private GameObject _twitter;
  [SerializeField]
  private int _score;
  protected override void Awake()
  {
    base.Awake();
  }
  protected override void Start()
  {
    base.Start();
  }
  private void DispBlackLayer()
  {
    this._animScript.Play("AnimItemSearchPopupStart", 0, 0.0f);
  }
  /// <summary>
  /// The list is indexed with _edType - 1, so _edType must be 1 to 3. The label ends with the type
  /// over 3; for example, type 2 gives "ED.2 … (2/3)".
  /// </summary>
  private void DispEndingTitle()
  {
    List<string> list = new List<string>();
    list.Add("穏やかな日々");
    list.Add("呪いの連鎖");
    list.Add("目覚めぬ悪夢");
    this._titleText.GetComponent<Text>().text = "ED." + this._edType.ToString() + " " + list[this._edType - 1] + "    (" + this._edType.ToString() + "/3)";
  }
  private void DispBackGround()
  {
    // Each known ending type loads an atlas from Resources and picks a named sprite from it; any
    // other type leaves the frame sprite unchanged.
    switch (this._edType)
    {
      case Define.TYPE_ENDING_BEST:
        this.resultSprites = Resources.LoadAll<Sprite>("Atlas/EndingAtlas");
        this._frame.GetComponent<Image>().sprite = Array.Find<Sprite>(this.resultSprites, sprite => sprite.name.Equals("ending_03"));
        break;
      case Define.TYPE_ENDING_NORMAL:
        this.resultSprites = Resources.LoadAll<Sprite>("Atlas/RealPartAtlas_1");
        this._frame.GetComponent<Image>().sprite = Array.Find<Sprite>(this.resultSprites, sprite => sprite.name.Equals("present_day_bed"));
        break;
      case Define.TYPE_ENDING_BAD:
        this.resultSprites = Resources.LoadAll<Sprite>("Atlas/EndingAtlas");
        this._frame.GetComponent<Image>().sprite = Array.Find<Sprite>(this.resultSprites, sprite => sprite.name.Equals("ending_04"));
        break;
    }
    // The achievement id submitted is the ending type number itself.
    AchieveManageController.GetInstance().SubmitAchievement(this._edType);
  }
  private void DispResultPercent()
  {
    // The base is 50 for an unmatched type, otherwise 70, 60 or 55. Each reached result then adds
    // its percent; for example, normal 60 plus results worth 15 and 25 gives 100, which also
    // submits achievement 15.
    this._score = 50;
    switch (this._edType)
    {
      case Define.TYPE_ENDING_BEST:
        this._score = 70;
        break;
      case Define.TYPE_ENDING_NORMAL:
        this._score = 60;
        break;
      case Define.TYPE_ENDING_BAD:
        this._score = 55;
        break;
    }
    using (List<int>.Enumerator enumerator = PlayerDataController.GetInstance().GetResultReachDataList().GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        this._score += ExcelDataController.GetInstance().GetResultDataByResultId(enumerator.Current).percent;
      }
    }
    this._percentText.GetComponent<Text>().text = this._score.ToString() + "%";
    if (this._score == 100)
      AchieveManageController.GetInstance().SubmitAchievement(15);
    // The score is also passed to SnsManageController so that a later share can include it.
    SnsManageController.GetInstance().dispResult = this._score;
  }
  private void DispWayOfComplete()
  {
    // When every result has been reached, the hint is a fixed message chosen by whether the score
    // is exactly 100. Otherwise, the description of a randomly chosen unreached result is shown.
    if (PlayerDataController.GetInstance().GetResultReachDataList().Count == Define.MAX_RECULT_REACH_CNT)
    {
      if (this._score == 100)
      {
        this._hintContents.GetComponent<Text>().text = "完全攻略\nおめでとう！";
      }
      else
      {
        this._hintContents.GetComponent<Text>().text = "まだ真相に辿りついていない…。\n呪いは続くようだ。";
      }
    }
    else
    {
      List<int> list = new List<int>();
      for (int index = 1; index <= Define.MAX_RECULT_REACH_CNT; ++index)
      {
        if (!PlayerDataController.GetInstance().GetResultReachData(index))
          list.Add(index);
      }
      // The integer overload of Random.Range excludes its upper bound, so any index in the list
      // can be picked.
      int resultId = list[UnityEngine.Random.Range(0, list.Count)];
      Debug.Log("targetId:" + resultId);
      ExcelGameData.ResultList resultDataByResultId = ExcelDataController.GetInstance().GetResultDataByResultId(resultId);
      // If no data exists for the picked id, the hint text is left as it was.
      if (resultDataByResultId == null)
        return;
      this._hintContents.GetComponent<Text>().text = resultDataByResultId.description;
    }
  }
  private void EnableButton()
  {
    this._backBtn.GetComponent<Button>().enabled = true;
    this._twitter.GetComponent<Button>().enabled = true;
  }
  public void InitDisp(int eType)
  {
    this._edType = eType;
    PlayerDataController.GetInstance().sceneSt = Define.TYPE_SCENE_ENDING;
    this.DispEndingTitle();
    this.DispBackGround();
    this.DispResultPercent();
    this.DispWayOfComplete();
    this._animScript.speed = 0.1f;
    UniRx.Observable.Delay<Vector3>(UniRx.Observable.Return<Vector3>(this.transform.position), TimeSpan.FromMilliseconds(2500.0)).Subscribe<Vector3>(_ => this.EnableButton());
    // Player data is reset only after all displays have read it.
    PlayerDataController.GetInstance().InitPlayerData();
    SaveLoadController.GetInstance().RemoveAutoData();
  }
  public void ClickText()
  {
  }
  public override void FinishedClosePopupAnimation()
  {
    base.FinishedClosePopupAnimation();
    UnityEngine.Object.Destroy(this.gameObject);
  }
  public void FinishAnimCallBack(GameObject obj)
  {
  }
  public void ClickBackTitle()
  {
    this._mmc.umView.ClickBackTitle(this.gameObject);
  }
  public void ClickTwitter()
  {
    this._analytics.LogEvent(new EventHitBuilder().SetEventCategory("SNS").SetEventAction("Share").SetEventLabel("Twitter-Ed").SetEventValue(1L));
    SnsManageController.GetInstance().ShareTwitter(SnsManageController.ShareType.TYPE_CLEAR);
  }
  /// <summary>
  /// This does not destroy the popup; FinishedClosePopupAnimation does that once the close
  /// animation ends.
  /// </summary>
  public override void ClickCloseButton()
  {
    this._animScript.speed = 0.1f;
    this._animScript.SetBool("isClosed", true);
    Debug.Log((object) "is closed anim");
  }
}
