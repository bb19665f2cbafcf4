/*
 * Base for fade-in popups. Awake finds the MainManageController object to get the popup factory
 * and the controller, and caches the BlackImage child and the Animator. Closing takes two steps:
 * ClickCloseButton only plays a sound and sets the Animator's isClosed flag, and
 * FinishedClosePopupAnimation destroys the object; nothing in this class calls the second step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopupFadeBaseView : MonoBehaviour {
	[SerializeField]
	protected GameObject _closeButton;
	[SerializeField]
	protected PopupMainFactory _pmFactory;
	protected Animator _animScript;
	protected MainManageController _mmc;
	
	protected UIManageView _uiView;

    [SerializeField]
    protected GameObject _blackImage;
	protected GoogleAnalyticsV4 _analytics;

	/// <summary>
	/// Subclasses that override Awake must call base.Awake, since _mmc, _uiView and _animScript are
	/// set only here.
	/// </summary>
	protected virtual void Awake () { 
		_pmFactory = GameObject.Find ("MainManageController").gameObject.GetComponent<PopupMainFactory> ();
		_mmc = GameObject.Find ("MainManageController").gameObject.GetComponent<MainManageController> ();
		_uiView = _mmc.umView;
		
		_blackImage = transform.FindChild ("BlackImage").gameObject;

        _animScript = GetComponent<Animator>();

		_analytics = GameObject.Find ("GAv4").gameObject.GetComponent<GoogleAnalyticsV4> ();
	}

	protected virtual void Start ()
	{
	}

	void Update ()
	{

	}

	public virtual void ClickCloseButton ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_27", 0);
		_animScript.SetBool ("isClosed", true);
        Debug.Log("is closed anim");
	}

	public virtual void FinishedClosePopupAnimation ()
	{
		Destroy (gameObject);
	}
}
