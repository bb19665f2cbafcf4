using UnityEngine;

/// <summary>
/// ルーム制御
/// </summary>
public class RoomNormalController : RoomBaseController {  

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	protected override void Update () {
		base.Update();
	}

	public override void InitRoomObject( int rId ){
		base.InitRoomObject (rId);
	}

	//オブジェクトの削除処理
	public void DestroyThis(){
		// Removes the whole room along with everything InitRoomObject parented under it.
		Destroy (this.gameObject);
	}

}
