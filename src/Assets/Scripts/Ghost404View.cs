/*
 * Short-lived ghost: its countdown starts at 1 with one-second ticks, so after about a second it
 * fades out and is destroyed 1.8 seconds later. DestroyThis also plays a sound effect. Player
 * contact is only logged. EventCollierCallBack offers a 1.5-second fade-and-destroy path to
 * whoever calls cbMethod.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class Ghost404View : BaseGhostView {
	[SerializeField]
	private float _aliveTime = 1f;
	[SerializeField]
	private Animator _fadeAnim;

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
		StartCoroutine("CoroutineDeathCount",1f);
		cbMethod = EventCollierCallBack;
		_fadeAnim = this.GetComponent<Animator>();
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		if (_pRangeFlg)
		{
			Debug.Log("collide player");
		}
	}
	public void DestroyThis()
	{
		Destroy(gameObject);
		// Destroy takes effect only at the end of the frame, so this sound call still runs.
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day7_5",0f);
	}

	public void InvokeNextEvent()
	{
		_mmc.emc.NextTerrorEvent();	
	}

	public void EventCollierCallBack()
	{
		_fadeAnim.SetBool("fadeout",true);
		Observable.Return(transform.position).Delay(System.TimeSpan.FromMilliseconds(1500))
			.Subscribe(_ => {
				DestroyThis();
			});
	}

	private IEnumerator CoroutineDeathCount(float t)
	{
		while (true)
		{
			yield return new WaitForSeconds(t);
			_aliveTime --;
			if (_aliveTime <= 0f)
			{
				StopCoroutine("CoroutineDeathCount");
				_fadeAnim.SetBool("fadeout",true);
				// The delay keeps the object alive while the fadeout animation plays.
				Observable.Return(transform.position).Delay(System.TimeSpan.FromMilliseconds(1800))
					.Subscribe(_ => {
						DestroyThis();
					});
			}
		}
	}

	public void FinishedAnim()
	{
		DestroyThis();
	}
}
