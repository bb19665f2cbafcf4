/*
 * Ghost whose motion comes from its own Animator. InitDisp is empty, so no callback is set and the
 * base InitDisp is skipped. Player contact runs cbMethod only if something has registered one.
 * FinishAnimCallBack advances the terror event.
 */
using UnityEngine;
using UniRx;

public class Ghost806View : BaseGhostView {
	[SerializeField]
	private Animator _moveAnim;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		_moveAnim = this.GetComponent<Animator>();
		InitDisp();
	}
	
	protected  override void Update () {
		base.Update();
	}

	protected override void InitDisp()
	{
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		if (_pRangeFlg) 
		{
			Debug.Log("collide player");
			if(cbMethod != null){	
				cbMethod();
			}
		}
	}

	public void FinishAnimCallBack()
	{
		Debug.Log("call back");

		// Each call advances the terror event sequence by one step through the event controller.
		_mmc.emc.NextTerrorEvent();
	}
}
