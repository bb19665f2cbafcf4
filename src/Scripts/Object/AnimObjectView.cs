/*
 * Drives an Animator whose first parameter decides the behaviour: a "started" bool is set once,
 * while an "opened" bool is toggled and advances the terror event sequence. When the animation
 * finishes, FinishedAnimCallBack removes the Animator component and advances the sequence again.
 */
using UnityEngine;

public class AnimObjectView : BaseObjectView
{
	private Animator _anim;

	public AnimObjectView ()
	{
	}

	protected override void Start ()
	{
		base.Start ();
		_anim = GetComponent<Animator> ();
		if (false == _anim.enabled) {
			_anim.enabled = true;
		}
	}

	protected override void Update ()
	{
		base.Update ();
	}

	public void DestroyThis () {
		Destroy (gameObject);
	}

	public void StartAnimation(){
		Debug.Log (_anim.GetParameter (0).name);
		if(_anim.GetParameter (0).name.Equals("started")){
			_anim.SetBool("started",true);
		}else if(_anim.GetParameter (0).name.Equals("opened")){
			if(false ==_anim.GetBool("opened")){
				_anim.SetBool("opened",true);
			}else if(_anim.GetBool("opened")){
				_anim.SetBool("opened",false);
			}
			_mmc.emc.NextTerrorEvent();
		}
	}

	public void FinishedAnimCallBack(){
		Destroy (GetComponent<Animator> ());
		_mmc.emc.NextTerrorEvent();
	}
}
