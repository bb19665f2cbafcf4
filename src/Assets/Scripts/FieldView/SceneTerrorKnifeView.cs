/*
 * Knife scare event that plays a sound, hits once and then closes itself. Unlike the hair and hand
 * events, it refreshes the main UI's power display right after the hit. It calls DestroyThis 1200
 * ms later. DestroyThis submits achievement 8, restores the UI, moves to the next terror event and
 * destroys the view.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UniRx;
using ExcelGameData;

public class SceneTerrorKnifeView : MonoBehaviour
{
    [SerializeField]
    TerrorEventList _terrorData;

    [SerializeField]
    MainManageController _mmc;

    [SerializeField]
    UIManageView _umView;

    [SerializeField]
    GameObject _terrorFace;

    [SerializeField]
    Animator _terrorAnim;

    [SerializeField]
    GameObject _powerSlider;

    [SerializeField]
    private bool _isStart = false;
    void Awake () {
    }

    // Use this for initialization
    void Start()
     {

    }

    /// <summary>
    /// ghost is not read; _mmc must be set here before ChgAttackStatus and DestroyThis use it.
    /// </summary>
    public void InitDisp(string ghost,TerrorEventList tData)
    {
        _terrorData = tData;
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();

          AudioManager.Instance.PlaySE("common_15");

        InitDispPower();
        ChgAttackStatus(true);
    }

    /// <summary>
    /// st is not read. Game over starts when power is 0 or below, but the delayed destroy is still
    /// scheduled.
    /// </summary>
    public void ChgAttackStatus(bool st)
    {

        PlayerDataController.GetInstance().SubPower(_terrorData.damege);
        InitDispPower();
        _mmc.umView.InitDispPower();
        if(PlayerDataController.GetInstance().power <= 0)
        {
            _mmc.CreateSceneGameOver();
        }
        Observable.Return(transform.position)
        .Delay(TimeSpan.FromMilliseconds(1200))
        .Subscribe(_ => {
            DestroyThis();
        });
  }

    public void InitDispPower()
    {
        float fillRate = PlayerDataController.GetInstance().power / Define.MAX_POWER;

        _powerSlider.GetComponent<Slider>().value = fillRate;
    }

    public void DestroyThis()
    {
        // Submitted each time this event finishes, including after a game over.
        AchieveManageController.GetInstance().SubmitAchievement(8);
        _mmc.canvasUI.SetActive(true);
        _mmc.umView.InitDispPower();
        _mmc.emc.NextTerrorEvent ();
        Destroy(this.gameObject);
    }
}
