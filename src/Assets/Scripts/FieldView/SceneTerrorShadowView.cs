/*
 * Shadow effect that finds the main controller and UI view in Start and then destroys itself 1800
 * ms later. It changes no power or event state.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using ExcelGameData;

public class SceneTerrorShadowView : MonoBehaviour
{
    [SerializeField]
    MainManageController _mmc;

    [SerializeField]
    UIManageView _umView;

    void Awake () {
    }

    // Use this for initialization
    void Start()
    {
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
        // The delay runs on a UniRx observable; the emitted position is not used.
        Observable.Return(transform.position)
        .Delay(TimeSpan.FromMilliseconds(1800))
        .Subscribe(_ => {
            DestroyThis();
        });
  }

    public void DestroyThis()
    {
        Destroy(this.gameObject);
    }
}
