/*
 * Ghost that asks the event controller to advance to the next terror event 1.5 seconds after
 * starting. The base class tracks player contact, but this class takes no action on it.
 */
using UnityEngine;
using UniRx;

public class Ghost107View : BaseGhostView {

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		InitDisp();
	}
	
	protected  override void Update () {
		base.Update();
	}

	protected override void InitDisp()
	{
		base.InitDisp();
		Invoke("InvokeNextEvent",1.5f);
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
	}

	public void DestroyThis()
	{
		Destroy(gameObject);	
	}

	public void InvokeNextEvent()
	{
		// Scheduled once from InitDisp through Invoke.
		_mmc.emc.NextTerrorEvent();	
	}
	
	public void EventCollierCallBack()
	{
	}
}
