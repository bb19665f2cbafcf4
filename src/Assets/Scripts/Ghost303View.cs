/*
 * Ghost that starts moving forward 0.3 seconds after spawning. When it touches the player, it
 * stops, hides its own sprite and shows the terror-face popup with its tEvent data.
 */
using UnityEngine;
using UniRx;

public class Ghost303View : BaseGhostView {
	public bool moveSts;


	// Use this for initialization
	protected  override void Start () {
		base.Start();
		InitDisp();
		Invoke("InvokeStartMove",0.3f);
	}

	protected  override void Update () {
		base.Update();
		if (moveSts)
		{
			// Moves 0.8 units per frame along its facing, with no height clamp.
			gameObject.transform.position += gameObject.transform.forward *0.8f;

		}
	}

	protected override void InitDisp()
	{
		base.InitDisp();
		cbMethod = EventCollierCallBack;
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		if (_pRangeFlg) 
		{
			Debug.Log("collide player");
			moveSts = false;
			// InitDisp sets cbMethod to EventCollierCallBack, but RegisterEventCallBack can
			// replace it.
			if(cbMethod != null){	
				cbMethod();
			}
		}
	}

	public void EventCollierCallBack()
	{
		gameObject.transform.FindChild("Sprite").gameObject.SetActive(false);
		GameObject popup =  _mmc.GetPopupFactory().CreateSceneTerrorFace();
		popup.transform.SetParent(_mmc.canvasMainPopup.transform, false);
		popup.transform.localPosition = new Vector3(0,0,0);
		popup.GetComponent<SceneTerrorFaceView>().InitDisp(tEvent.parameter,tEvent);
	}

	public void InvokeStartMove()
	{
		moveSts = true;
	}
}
