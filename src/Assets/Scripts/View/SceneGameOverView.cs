/*
 * Game-over popup that plays one sound at start and another 4 seconds later, and offers either
 * continuing or returning to the title. Each button re-shows the main UI canvas, records which way
 * the popup is closing, and passes the popup to _uiView. After the close animation, only the
 * continue path calls ExecContinue.
 */
using System;
using UniRx;
using UnityEngine;

public class SceneGameOverView : PopupFadeBaseView
{
  [SerializeField]
  private GameObject _frame;
  [SerializeField]
  private int _escapeType;
  /// <summary>
  /// Values stored in _escapeType by the click handlers and checked in FinishedClosePopupAnimation.
  /// </summary>
  private const int TYPE_CLOSE_CONTINUE = 1;
  private const int TYPE_CLOSE_TITLE = 2;
  protected override void Awake()
  {
    base.Awake();
  }
  protected override void Start()
  {
    base.Start();
    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_29", 0.0f);
    UniRx.Observable.Delay<Vector3>(UniRx.Observable.Return<Vector3>(this.transform.position), TimeSpan.FromMilliseconds(4000.0)).Subscribe<Vector3>(_ => SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_30", 0.0f));
  }
  public void InitDisp()
  {
  }
  public void ClickContinue()
  {
    if (!this._mmc.canvasUI.activeSelf)
      this._mmc.canvasUI.SetActive(true);
    this._escapeType = TYPE_CLOSE_CONTINUE;
    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0.0f);
    this._uiView.ClickContinueMagatama(this.gameObject);
  }
	public void ClickBackTitle()
	{
		if (!_mmc.canvasUI.activeSelf)
		{
			_mmc.canvasUI.SetActive(value: true);
		}
		_escapeType = TYPE_CLOSE_TITLE;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0f);
		_uiView.ClickBackTitle(base.gameObject);
	}
  public override void FinishedClosePopupAnimation()
  {
    base.FinishedClosePopupAnimation();
    // The title path does nothing more here; _uiView.ClickBackTitle has already handled it.
    if (this._escapeType == TYPE_CLOSE_CONTINUE)
      this._mmc.ExecContinue();
  }
}
