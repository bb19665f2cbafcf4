/*
 * Ghost for event 1 that plays a sound on start and on every countdown tick, and charges forward
 * once the player enters its trigger. Shortly after contact it stops the sound, hides its sprite,
 * starts terror event 2 and shows the terror-face popup. If the player never makes contact, the
 * countdown ends it instead. Both paths finish in DestroyThis, which fades the object out and
 * removes it two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class Ghost1View : BaseGhostView {
	public bool moveSts;
	[SerializeField]
	private float _aliveTime = 6f;
	[SerializeField]
	private Animator _fadeAnim;
	private float _moveSpeed = 0.6f;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		InitDisp();
	}

	protected  override void Update () {
		base.Update();
		if (moveSts)
		{
			gameObject.transform.position += gameObject.transform.forward * _moveSpeed;
			// Pinned to height 0 while moving 0.6 units per frame.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.0f,gameObject.transform.position.z);
		}
	}

	protected override void InitDisp()
	{
		base.InitDisp();
		_eveId = 1;
		_fadeAnim = this.GetComponent<Animator>();
		cbMethod = EventCollierCallBack; 
		// Ticks every 5 seconds; 6 ticks starting from 6 give about 30 seconds before the timeout.
		StartCoroutine("CoroutineDeathCount",5f);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day4_5",0);
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		// Requiring time left means a player who reaches the ghost after the count hits 0, while
		// it is fading, does not trigger the attack.
		if (_pRangeFlg && 0f < _aliveTime){
			if (!moveSts)
			{
				Invoke("InvokeMoveFinished", 0.12f);
			}
			Debug.Log("collide player");
			moveSts = true;
		}
	}

	public void InvokeMoveFinished()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.StopSE();
		gameObject.transform.FindChild("Sprite").gameObject.SetActive(false);
		_mmc.emc.StartTerrorEvent(2,null);
		int order = 2;
		// Order 2 of terror event 2 supplies the parameter and data for the face popup.
		tEvent = ExcelDataController.GetInstance().GetTerrorEventByEventId(2,order);
		GameObject popup =  _mmc.GetPopupFactory().CreateSceneTerrorFace();
		popup.transform.SetParent(_mmc.canvasMainPopup.transform, false);
		popup.transform.localPosition = new Vector3(0,0,0);
		popup.GetComponent<SceneTerrorFaceView>().InitDisp(tEvent.parameter,tEvent);
		DestroyThis();

	}

	public void DestroyThis()
	{
		_fadeAnim.SetBool("fadeout",true);
		// The UniRx delay keeps the object alive for 2000 ms so the fadeout animation can play.
		Observable.Return(transform.position).Delay(System.TimeSpan.FromMilliseconds(2000))
			.Subscribe(_ => {
				Destroy(gameObject);	
			});
	}

	public void EventCollierCallBack()
	{
	}

	private IEnumerator CoroutineDeathCount(float t)
	{
		while (true)
		{
			yield return new WaitForSeconds (t);
			_aliveTime --;
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day4_5",0);
			if (_aliveTime <= 0f)
			{
				StopCoroutine ("CoroutineDeathCount");
				DestroyThis();
			}
			if (moveSts) {
				StopCoroutine ("CoroutineDeathCount");
			}
		}
	}
}
