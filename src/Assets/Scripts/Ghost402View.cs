/*
 * Ghost that lives for a countdown of 20 one-second ticks, or disappears immediately when the
 * player enters its trigger, whichever comes first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class Ghost402View : BaseGhostView {
	public bool moveSts;
	[SerializeField]
	private float _aliveTime = 20f;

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
		cbMethod = EventCollierCallBack; 
		StartCoroutine("CoroutineDeathCount",1f);
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		if (_pRangeFlg) 
		{
			Debug.Log("collide player");
			// Contact removes the ghost at once, with no popup or fade.
			DestroyThis();
		}
	}

	public void DestroyThis()
	{
		Destroy(gameObject);	
	}

	public void EventCollierCallBack()
	{
	}

	private IEnumerator CoroutineDeathCount(float t)
	{
		while (true)
		{
			yield return new WaitForSeconds(t);
			// Starting from 20, the count reaches 0 after about 20 seconds and the ghost is
			// destroyed.
			_aliveTime --;
			if (_aliveTime <= 0f)
			{
				StopCoroutine("CoroutineDeathCount");
				DestroyThis();
			}
			if(moveSts){
				StopCoroutine("CoroutineDeathCount");
			}
		}
	}
}
