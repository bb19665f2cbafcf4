/*
 * Fade layer that sets its Animator's start flag and, when FinishedAnimCallBack is called at the
 * end of the animation, runs the stored callback and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

// フェードレイヤークラス
public class FadeLayerView : PopupMenuBaseView
{
    // 次に処理したいメソッド
    public UIManageView.EventCallBack finishMethod;

    // アニメーション管理用
    Animator _anim;



    protected override void Start()
    {
        base.Start();
    }


    // 破棄処理
    public void DestroyThis ()
    {
        Destroy(gameObject);
    }


    // アニメーション開始
    public void StartAnimation (UIManageView.EventCallBack cb)
    {
        // The callback is stored before the animation starts; a null callback just skips straight
        // to destruction.
        finishMethod = cb;
        _anim = GetComponent<Animator>();
        _anim.SetBool("start", true);
    }
    

    public void FinishedAnimCallBack ()
    {
        if (finishMethod != null) {
            finishMethod();
        }
        DestroyThis();
    }
}
