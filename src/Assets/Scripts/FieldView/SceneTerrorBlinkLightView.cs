/*
 * Short-lived effect object: Start finds the main manager and the CanvasUI view, then destroys
 * itself after 2000 ms.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class SceneTerrorBlinkLightView : MonoBehaviour
{
		//マネージャー
		[SerializeField]
		private MainManageController _mmc;
		[SerializeField]
		private UIManageView _umView;
		private	IDisposable	_destroyDelay;

		void Awake ()
		{
        }

		void Start ()
        {
				_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
				if	(null!=GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>())	_umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();

				_destroyDelay = Observable.Return(this.transform.position).Delay(TimeSpan.FromMilliseconds(2000)).Subscribe(_ =>
				{
						DestroyThis();
				});
        }

		void OnDestroy ()
		{
				// Disposing the timer here cancels it if the object is destroyed earlier, so
				// DestroyThis does not run on an object that is already gone.
				if	(null!=_destroyDelay)	_destroyDelay.Dispose();
		}

		public	void	DestroyThis()
		{
				Destroy(this.gameObject);
		}
}
