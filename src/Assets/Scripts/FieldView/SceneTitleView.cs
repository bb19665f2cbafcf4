using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using ExcelGameData;

public class SceneTitleView : PopupFadeBaseView {

    [SerializeField]
    GameObject _contents;

    [SerializeField]
    GameObject _frame;

    [SerializeField]
    GameObject _newGame;

    [SerializeField]
    GameObject _daysStart;

    [SerializeField]
    GameObject _continue;

    [SerializeField]
    GameObject _idObj;

    protected override void Awake(){
        base.Awake();
    }
    // Use this for initialization
    protected override void Start () {
        base.Start();
        InitDisp();
    }

    private void DispContents()
    {

        if(1 == PlayerDataController.GetInstance().daysData)
        {
            _daysStart.GetComponent<Button>().interactable = false;

        }else{
            _daysStart.GetComponent<Button>().interactable = true;
        }

        if(SaveLoadController.GetInstance().CheckAutoData())
        {
            _continue.GetComponent<Button>().interactable = true;
        }else{
            _continue.GetComponent<Button>().interactable = false;
        }
    }

    public void InitDisp()
    {

        PlayerDataController.GetInstance().sceneSt = Define.TYPE_SCENE_TITLE;
        foreach(Transform child in this._mmc.canvasMainPopup.transform)
        {
            if(child.gameObject.name.Equals("SceneTitle"))
            {

            }else{
                Destroy(child.gameObject);
            }
        }

        foreach(Transform child in this._mmc.canvasScene2d.transform)
        {        
            Destroy(child.gameObject);
        }

        foreach(Transform child in this._mmc.room2d.transform)
        {
            Destroy(child.gameObject);
        }

        AudioManager.Instance.StopSE();
        DispContents();
        InitTitleBgm();
        InitIdText();

        if(AdfurikunManageController.GetInstance()._au.enabled)
        {
            AdfurikunManageController.GetInstance().ShowAdfurikunBannerAd(0);
        }else{
            AdfurikunManageController.GetInstance()._au.enabled = true;
        }


        _analytics.LogScreen(new
        AppViewHitBuilder().SetScreenName("Title"));

  }

  public void InitTitleBgm()
  {
      if(PlayerDataController.GetInstance().sceneSt == Define.TYPE_SCENE_TITLE)
      {
         AudioManager.Instance.PlayBGM("bgm_1");
     }
 }


 public void InitIdText()
 {
    _idObj.GetComponent<Text>().text = "id:" + PlayerDataController.GetInstance().userId.ToString();
    _idObj.SetActive(true);
}


public void ClickConfig()
{
    AudioManager.Instance.PlaySE("title_2");
    _mmc.umView.ClickMenuConfig(false);
}

public void ClickNewGame()
{
    AudioManager.Instance.PlaySE("title_2");
    _mmc.umView.ClickNewGameConfirm(this.gameObject);
}

public void ClickDaysStart()
{
    AudioManager.Instance.PlaySE("title_2");
    _mmc.umView.ClickDaysStartConfirm(this.gameObject);
}

public void ClickContinue()
{

    AudioManager.Instance.PlaySE("title_1");
    int ichiketa = PlayerDataController.GetInstance().storyProgress % 10;
    Debug.Log("ichiketa:" + ichiketa);
    if(ichiketa == 1)
    {
        _mmc.ExecRestartDays();
        _mmc.umView.ClickRealPart();
        _mmc.InitRoomObject();
    }else{
        PlayerDataController.GetInstance().sceneSt = Define.TYPE_SCENE_DREAM;
        _mmc.InitDreamBgm();
       _mmc.umView.InitDispPower();
   }

   ClickCloseButton();
}

public override void FinishedClosePopupAnimation()
{
    base.FinishedClosePopupAnimation();
    Destroy(this.gameObject);
}

//Linkボタン
public void ClickLink()
{
    string url = "https://studio.example/portal/public/index/?from=muon";
    Application.OpenURL (url);
}

//ReViewボタン
public void ClickReview()
{
    string url = string.Empty;
#if UNITY_ANDROID
        url = "market://details?id=" + "example.app.muon";
#elif UNITY_IPHONE
        url = "https://itunes.apple.com/app/id0000000000";
        #else
        url = "https://studio.example/dream/hp/prod/";
    #endif
    Debug.Log("url:" + url);
        Application.OpenURL (url);

}

//サポートへ
public void ClickSupport()
{

    string url = string.Empty;
#if UNITY_ANDROID
        url = "https://studio.example/dream/hp/prod/";
#elif UNITY_IPHONE
        url = "https://studio.example/dream/hp/prod/";
        #else
        url = "https://studio.example/dream/hp/prod/";
    #endif
    
        Application.OpenURL (url);
}

//アチーブメントへ
public void ClickAchievement()
{
    AchieveManageController.GetInstance().ShowAchievementInfo();
}



//ツイッターへ
public void ClickTwitter()
{
    _analytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("SNS")
        .SetEventAction("Share")
        .SetEventLabel("Twitter-Op")
        .SetEventValue(1));

    SnsManageController.GetInstance().ShareTwitter(SnsManageController.ShareType.TYPE_TITLE);
}

//LINEへ
public void ClickLine()
{

    _analytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("SNS")
        .SetEventAction("Share")
        .SetEventLabel("Line-Op")
        .SetEventValue(1));

    SnsManageController.GetInstance().ShareLine(SnsManageController.ShareType.TYPE_TITLE);

}
//閉じるボタン
public override void ClickCloseButton()
{
    if(null != _contents)
    {
        _contents.SetActive(false);
    }

    _animScript.speed = 0.1f;
    _animScript.SetBool("isClosed",true);
    AudioManager.Instance.FadeOutBGM(0.3f);
    AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);

    _analytics.LogScreen(new
    AppViewHitBuilder().SetScreenName("Game"));
}

//デバッグ機能
public void DebugChoiceDays(int d)
{
    DebugUIView dview = _mmc.canvasUI.transform.FindChild("Debug").gameObject.GetComponent<DebugUIView>();
    dview.ClickChoiceDays(d);
}

}
