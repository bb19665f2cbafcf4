/*
 * Touchable object that reports its objectId to the event controller's TouchEvent when the player
 * touches it within range.
 */
using UnityEngine;

public class Goto2dObjectView : BaseObjectView
{
		public int objectId;
		public int sceneId;

		public Goto2dObjectView ()
		{
		}

		protected override void Start ()
		{
				base.Start ();
				touchMethod = new TouchCallback (TouchThisObject);
		}

		protected override void Update ()
		{
				base.Update ();
		}

		public void TouchThisObject ()
		{
				Debug.Log (name);
				_mmc.emc.TouchEvent(objectId);
		}

		public void DestroyThis(){
				Destroy (gameObject);
		}
}
