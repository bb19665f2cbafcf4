using UnityEngine;

public class TapEffect2DView : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {

	}

    /// <summary>
    /// Destroys the whole effect object, so nothing may run on it after this call.
    /// </summary>
    public void FinishedAnimCallBack()
    {
        Destroy(this.gameObject);
    }


}
