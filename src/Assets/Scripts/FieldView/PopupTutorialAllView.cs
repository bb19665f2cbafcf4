/*
 * Nine-page tutorial popup that shows one page at a time, with left and right arrows to move
 * between pages. Start gathers the nine page objects into a list in order and then calls
 * InitContent and InitPageArrow to draw the current page. ClickArrow changes _nowPage and redraws
 * in the same way. _nowPage counts from 1 and indexes the list as _nowPage - 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class PopupTutorialAllView : PopupMenuBaseView {

    [SerializeField]
    GameObject _page1;
    [SerializeField]
    GameObject _page2;
    [SerializeField]
    GameObject _page3;
    [SerializeField]
    GameObject _page4;
    [SerializeField]
    GameObject _page5;
    [SerializeField]
    GameObject _page6;
    [SerializeField]
    GameObject _page7;
    [SerializeField]
    GameObject _page8;
    [SerializeField]
    GameObject _page9;

    [SerializeField]
    GameObject _left;

    [SerializeField]
    GameObject _right;

    [SerializeField]
    GameObject _pager;

    /// <summary>
    /// Filled only in Start, so InitContent must not run before Start.
    /// </summary>
    List<GameObject> _contList = new List<GameObject>();

    [SerializeField]
    int _nowPage = 1;

    protected override void Awake(){
        base.Awake();
    }
    // Use this for initialization
    void Start () {

        _contList.Add(_page1);
        _contList.Add(_page2);
        _contList.Add(_page3);
        _contList.Add(_page4);
        _contList.Add(_page5);

        _contList.Add(_page6);
        _contList.Add(_page7);
        _contList.Add(_page8);
        _contList.Add(_page9);

        InitContent();
        InitPageArrow();
        AudioManager.Instance.PlaySE("common_9");
    }

    /// <summary>
    /// A dire of 0 goes back one page and any other value goes forward. The page stays in range
    /// only because the arrow buttons are disabled at pages 1 and 9.
    /// </summary>
    public void ClickArrow(int dire)
    {
        if(dire == 0)
        {
            _nowPage--;
        }else{
            _nowPage++;
        }
        AudioManager.Instance.PlaySE("common_27");
        InitContent();
        InitPageArrow();

    }

    /// <summary>
    /// Hides every page, then shows only the current one; for example, _nowPage 3 activates
    /// _contList[2].
    /// </summary>
    private void InitContent()
    {
        foreach(GameObject i in _contList)
        {
            i.SetActive(false);
        }
        _contList[(_nowPage - 1)].SetActive(true);
    }

    /// <summary>
    /// Both arrows are enabled first so that leaving an end page brings back the arrow that page
    /// had disabled. On page 3 the pager text is "(", then "3" passed through
    /// Common.ConvertToFullWidth, then "/ ９)".
    /// </summary>
    private void InitPageArrow()
    {
        _left.GetComponent<Button>().interactable = true;
        _right.GetComponent<Button>().interactable = true;
        if(_nowPage == 1)
        {
            _left.GetComponent<Button>().interactable = false;
        }else if(_nowPage == 9){
            _right.GetComponent<Button>().interactable = false;
        }
        string str = "(" + Common.ConvertToFullWidth(_nowPage.ToString()) + "/ ９)";
        _pager.GetComponent<Text>().text = str;
    }

    public override void ClickCloseButton()
    {
        base.ClickCloseButton();
        AudioManager.Instance.PlaySE("common_12");
    }

}
