/*
 * Touchable object that passes its serialized objectId and itself to the event controller's
 * TouchEvent when the player touches it in range.
 */
using UnityEngine;

public class TapTargetObjectView : BaseObjectView
{
		[SerializeField]
		private int objectId;

		public TapTargetObjectView ()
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
				_mmc.emc.TouchEvent(objectId,gameObject);
		}

		public void DestroyThis(){
				Destroy (gameObject);
		}
}
