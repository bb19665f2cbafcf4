/*
 * Tutorial popup whose own code only plays a sound when it starts.
 */
using UnityEngine;

public class PopupTutorialDamageView : PopupMenuBaseView {

    protected override void Awake(){
        base.Awake();
    }
    // Use this for initialization
    void Start () {
        AudioManager.Instance.PlaySE("common_9");
    }

}
