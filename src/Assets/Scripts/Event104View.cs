/*
 * Event 104 loads no rows. Start vibrates the device once, and FinishedAnim closes the linked
 * drawer at four times animation speed and destroys this object two seconds later.
 */
using UnityEngine;

public class Event104View : BaseEventView {
	Animator _anim;		//アニメーター
	[SerializeField]GameObject _drawer;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		_eveId = 104;

		_anim = GetComponent<Animator> ();		//アニメーター

		MobileController.GetInstance().StartVibration();
	}

	protected override void Update () {
		base.Update ();
	}

	//アニメーション終了処理
	public void FinishedAnim(){
		//アニメーション速度を設定
		_drawer.GetComponent<Animator>().speed = 4f;
		//引き出しを閉じる
		_drawer.GetComponent<Animator>().SetBool ("opened", false);
		//オブジェクト削除処理
		Destroy (this.gameObject , 2f);
	}
}
