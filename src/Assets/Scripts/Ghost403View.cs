/*
 * Ghost that plays a sound every 4 seconds and fades away either when the player touches it or
 * when its count runs out. Contact runs EventCollierCallBack, which fades the ghost and destroys
 * it after one second. The countdown path fades it and destroys it after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class Ghost403View : BaseGhostView {
	[SerializeField]
	private float _aliveTime = 3f;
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
		// Starting from 3 with 4-second ticks, the timeout fires after about 12 seconds.
		StartCoroutine("CoroutineDeathCount",4f);
		cbMethod = EventCollierCallBack;
		_fadeAnim = this.GetComponent<Animator>();
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		if (_pRangeFlg)
		{
			Debug.Log("collide player");
			// Called without a null check. InitDisp sets cbMethod, so it is non-null unless
			// something replaces it with null.
			cbMethod.Invoke();
		}
	}
	public void DestroyThis()
	{
		Destroy(gameObject);	
	}

	public void InvokeNextEvent()
	{
		_mmc.emc.NextTerrorEvent();	
	}


	public void EventCollierCallBack()
	{
		_fadeAnim.SetBool("fadeout",true);
		Observable.Return(transform.position).Delay(System.TimeSpan.FromMilliseconds(1000))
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
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day6_2",0f);

			if (_aliveTime <= 0f)
			{
				StopCoroutine("CoroutineDeathCount");
				_fadeAnim.SetBool("fadeout",true);
				Observable.Return(transform.position).Delay(System.TimeSpan.FromMilliseconds(2000))
					.Subscribe(_ => {
						DestroyThis();
					});

			}
		}
	}

	/// <summary>
	/// Destroys the object immediately, skipping the fade.
	/// </summary>
	public void FinishedAnim()
	{
		DestroyThis();
	}
}
