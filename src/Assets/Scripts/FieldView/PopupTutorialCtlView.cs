/*
 * Two-page tutorial popup in which the close button first turns to page 2. Only a close on page 2
 * closes the popup and opens the config menu through the main controller's UI view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTutorialCtlView : PopupMenuBaseView {

    [SerializeField]
    GameObject _page1;

    [SerializeField]
    GameObject _page2;

    [SerializeField]
    int _nowPage = 1;

    protected override void Awake(){
        base.Awake();
    }

    // Use this for initialization
    void Start () {
        _page1.SetActive(true);
        AudioManager.Instance.PlaySE("common_9");
    }

    /// <summary>
    /// _nowPage starts at 1, so the first press only swaps the pages.
    /// </summary>
    public override void ClickCloseButton()
    {
        if(_nowPage == 1)
        {
            _page1.SetActive(false);
            _page2.SetActive(true);
            _nowPage = 2;
        }else{

            base.ClickCloseButton();
            _mmc.umView.ClickMenuConfig(true);
        }


    }

}
