/*
 * When FinishedAnim is called after the acquisition animation, this destroys the parent object,
 * and this object with it.
 */
using UnityEngine;

// 獲得マガタマ用
public class GetMagatamaView : MonoBehaviour
{
	void Start ()
    {
	}

	void Update ()
    {
	}


    // アニメーション終了後に破却
    public void FinishedAnim()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
