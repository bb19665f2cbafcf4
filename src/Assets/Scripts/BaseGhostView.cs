/*
 * Shared base for ghost objects. Start looks up the first-person camera, the main controller and,
 * when a CanvasUI object exists, the UI view. Every frame the ghost turns to face the camera. The
 * trigger callbacks keep a flag saying whether a Player-tagged collider is inside the ghost's
 * trigger, and subclasses read that flag in their own OnTriggerEnter after calling the base.
 */
using UnityEngine;
using UniRx;

public class BaseGhostView : MonoBehaviour {

	public Camera cameraObj;
	protected MainManageController _mmc;
	protected UIManageView _umView;
	protected Animator _anim;
	[SerializeField]
	protected int _eveId;
	[SerializeField]
	protected bool _playerRange;
	[SerializeField]
	protected bool _pRangeFlg;

	public delegate void EventCallback();
	/// <summary>
	/// Holds a single callback, and RegisterEventCallBack replaces it instead of adding to it.
	/// </summary>
	public EventCallback cbMethod;
	public ExcelGameData.TerrorEventList tEvent = new ExcelGameData.TerrorEventList();
	[SerializeField]
	protected Vector3 velocity = Vector3.zero;

	// Use this for initialization
	protected  virtual  void Start () {
		cameraObj = GameObject.Find("Player/FirstPersonCharacter").gameObject.GetComponent<Camera>();
		_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
		if(null != GameObject.Find("CanvasUI")){
			_umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
		}
	}

	protected  virtual  void Update () {
		LookAtPlayer();
	}

	protected virtual void InitDisp()
	{
		_anim = this.GetComponent<Animator>();
	}
	protected virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag("Player")) 
		{
			// Set on entry and cleared on exit, so the flag reflects whether the player is inside
			// the trigger right now.
			_pRangeFlg = true;
		}
	}
	
	protected virtual void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag("Player")) 
		{
			_pRangeFlg = false;
		}
	}

	public void RegisterEventCallBack(EventCallback cb)
	{
		cbMethod = cb;
	}

	public void DestroyThis()
	{
		Destroy(gameObject);	
	}

	public void LookAtPlayer(){
		// SmoothDamp with a 0.001 second smoothing time lands almost exactly on the camera
		// position, so the ghost effectively looks straight at the camera. The velocity field
		// carries the damping state from one frame to the next.
		gameObject.transform.LookAt(Vector3.SmoothDamp(gameObject.transform.position,cameraObj.transform.position,ref velocity,0.001f));
	}
}
