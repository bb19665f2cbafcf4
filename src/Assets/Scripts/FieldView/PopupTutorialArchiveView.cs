/*
 * Tutorial popup whose own code only plays a sound when it starts; closing is left to the base
 * popup.
 */
using UnityEngine;

public class PopupTutorialArchiveView : PopupMenuBaseView {


    protected override void Awake(){
        base.Awake();
    }
    // Use this for initialization
    void Start () {
        AudioManager.Instance.PlaySE("common_9");
    }

    public override void ClickCloseButton()
    {
        base.ClickCloseButton();
    }

}
