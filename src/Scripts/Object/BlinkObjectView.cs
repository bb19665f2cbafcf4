/*
 * Makes each material on the renderer pulse between its starting colour and that colour scaled by
 * _level. Start records the colours once; Update advances a timer at 1.5 times real time and
 * ping-pongs the blend between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlinkObjectView : BaseObjectView
{
		private float _flickTime;
		private List<Color> _preColor = new List<Color>();
		private List<Color> _color = new List<Color>();
		[SerializeField]
		private float _level=2f;

		public BlinkObjectView ()
		{
		}

		protected override void Start ()
		{
				base.Start ();
				Material[] mats = gameObject.GetComponent<Renderer> ().materials; 
				foreach (Material mat in mats) {
						_preColor.Add (mat.color);
						_color.Add (mat.color);
				}
				_flickTime = 0;
		}

		protected override void Update ()
		{
				base.Update ();
				_flickTime += Time.deltaTime * 1.5f;
				for (int i = 0; i < _preColor.Count; i++) {
						// PingPong(_flickTime, 1) climbs 0 to 1 and back; at a timer of 1.5 it
						// gives 0.5, halfway to the brighter colour. Blending from _preColor keeps
						// changes from piling up.
						_color [i] = Color.Lerp (_preColor [i], _preColor [i] * _level, Mathf.PingPong (_flickTime, 1)); 
						gameObject.GetComponent<Renderer>().materials[i].color = _color[i];
				}
		}

		public void ChgLevel(float l){
			_level = l;

		}
}
