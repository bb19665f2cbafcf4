/*
 * Archive list button: InitDisp stores the archive popup, and a click passes this button's fileId
 * to that popup's ClickArchiveButton.
 */
using UnityEngine;

using UnityEngine.UI;

public class ArchiveBtnView : MonoBehaviour {
    /// <summary>
    /// Set per button; ClickThis sends this value unchanged.
    /// </summary>
    public int fileId;

    [SerializeField] private GameObject _popupObj;


	// Use this for initialization
	void Start () {
		
	}


    public void InitDisp(GameObject obj)
    {
        _popupObj = obj;
    }


    public void ClickThis()
    {
        _popupObj.GetComponent<PopupMenuArchiveView>().ClickArchiveButton(fileId);
    }
}
