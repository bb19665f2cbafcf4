/*
 * Moves the player body from the joystick axes each frame unless the game is paused. During a
 * look-at, only the child camera turns toward the target and movement is skipped, until
 * RemoveLookAtTarget turns the camera forward again.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>
	/// 一人称プレイヤー制御（ジョイスティック移動と、恐怖演出のカメラ注視）
	/// </summary>
	public class FirstPersonControllerEx : MonoBehaviour
	{
		public delegate void LookAtCallBack();

		/// <summary>
		/// 歩く速さ
		/// </summary>
		[SerializeField]
		float _walkSpeed = 2f;

		/// <summary>
		/// カメラ（子オブジェクト FirstPersonCharacter）
		/// </summary>
		Transform _camera;

		/// <summary>
		/// 注視対象と向く速さ、向き終わった時のコールバック
		/// </summary>
		GameObject _lookTarget;
		float _lookSpeed;
		LookAtCallBack _lookCallBack;

		void Awake()
		{
			_camera = transform.FindChild("FirstPersonCharacter");
		}

		void Update()
		{
			//注視中は移動しない
			if (null != _lookTarget) {
				UpdateLookAt();
				return;
			}
			if (PlayerDataController.GetInstance().pauseSts) {
				return;
			}
			//ジョイスティックの入力で歩く
			float h = Input.GetAxis("Horizontal");
			float v = Input.GetAxis("Vertical");
			// Speed is per second through deltaTime; with _walkSpeed 2, full forward input and a
			// 0.02 s frame, the body moves 0.04 units.
			transform.position += (transform.forward * v + transform.right * h) * _walkSpeed * Time.deltaTime;
		}

		/// <summary>
		/// カメラを対象の方向へ向ける。向き終わったらコールバックを呼び、RemoveLookAtTargetまで対象を見続ける
		/// </summary>
		public void InitLookAtTarget(GameObject target, float speed, LookAtCallBack cb)
		{
			_lookTarget = target;
			_lookSpeed = speed;
			_lookCallBack = cb;
		}

		/// <summary>
		/// 注視をやめて視点を正面に戻す
		/// </summary>
		public void RemoveLookAtTarget()
		{
			_lookTarget = null;
			_lookCallBack = null;
			_camera.localRotation = Quaternion.identity;
		}

		void UpdateLookAt()
		{
			Quaternion to = Quaternion.LookRotation(_lookTarget.transform.position - _camera.position);
			// Slerp with speed times deltaTime eases in, covering that fraction of the remaining
			// turn each frame, with the fraction clamped at 1.
			_camera.rotation = Quaternion.Slerp(_camera.rotation, to, _lookSpeed * Time.deltaTime);

			Quaternion r = _camera.rotation;
			// The absolute dot product treats q and -q as the same rotation, and 0.9999 allows a
			// gap of about 1.6 degrees. With no callback, the camera keeps tracking the target
			// without snapping.
			if (_lookCallBack == null || Mathf.Abs(r.x * to.x + r.y * to.y + r.z * to.z + r.w * to.w) < 0.9999f) {
				return;
			}
			//向き終わった
			_camera.rotation = to;
			LookAtCallBack cb = _lookCallBack;
			// Cleared before the call, so each callback fires once and a callback that starts a
			// new look-at keeps its new callback.
			_lookCallBack = null;
			cb();
		}
	}
}
