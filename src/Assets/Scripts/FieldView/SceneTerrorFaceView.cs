/*
 * Runs a ghost-face scare event. InitDisp stores the event data, hides the main UI, picks the face
 * sprite, and then either starts the attack at once or first shows a ghost tutorial popup. When
 * the event's guard flag is false, the player loses power once and the view ends after one second.
 * When guard is true, power drains on a timer while the player taps the face, and the view ends
 * when the tap count or the alive count runs out. DestroyThis restores the UI and moves to the
 * next terror event; the object itself is destroyed later, in FinishAnimCallBack.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using ExcelGameData;

public class SceneTerrorFaceView : MonoBehaviour
{
    public Sprite[] ghostSprites;

    [SerializeField]
    TerrorEventList _terrorData;

    [SerializeField]
    MainManageController _mmc;

    [SerializeField]
    UIManageView _umView;

    [SerializeField]
    GameObject _terrorFace;

    [SerializeField]
    GameObject _tapImage;

    [SerializeField]
    Animator _playerAnim;

    [SerializeField]
    Animator _faceAnim;

    [SerializeField]
    GameObject _powerSlider;

    [SerializeField]
    GameObject _blackImage;


    [SerializeField]
    private bool _isStart = false;

    /// <summary>
    /// Taps still needed to beat the face; TapGhost counts it down to zero.
    /// </summary>
    [SerializeField]
    private int _tapCount = Define.GHOST_TAP_COUNT;

    /// <summary>
    /// Drain ticks left before the event ends by itself. At 1.2 seconds per tick, 5 ticks end it
    /// about 6 seconds after the drain starts.
    /// </summary>
    [SerializeField]
    private float _aliveCount = 5.0f;

    void Awake () {
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// ghost is not read. The player animator comes from the FirstPersonCharacter child of
    /// _mmc.player, so that child must exist. The block layer is removed one second later through
    /// Invoke.
    /// </summary>
    public void InitDisp(string ghost,TerrorEventList tData)
    {
        _terrorData = tData;
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        Debug.Log("name:" + _mmc.player.transform.FindChild("FirstPersonCharacter").gameObject.name);
        _playerAnim = _mmc.player.transform.FindChild("FirstPersonCharacter").gameObject.GetComponent<Animator>();
        _faceAnim = _terrorFace.GetComponent<Animator>();

        AudioManager.Instance.FadeOutBGM(1.0f);

        _mmc.canvasUI.SetActive(false);

        _playerAnim.enabled = true;
        _faceAnim.enabled = true;

        InitDispPower();
        InitTerrorFace();
        Invoke("InvokeDestroyBlockLayer", 1.0f);

        // Event 802 starts at once only if its terror effect data or the ghost tutorial flag is
        // already set. Otherwise the tutorial popup is shown one second later, and the attack is
        // not started here.
        if(_terrorData.eventId == 802)
        {
            if(PlayerDataController.GetInstance().GetTerrorEffectData(802))
            {
                _isStart = true;
                ChgAttackStatus(_isStart);
            }else{
                if (PlayerDataController.GetInstance().GetTutorialData(Define.TYPE_TUTORIAL_GHOST))
                {
                    _isStart = true;
                    ChgAttackStatus(_isStart);
                }
                else
                {
                    Invoke("InvokeCreateTutorialGhost", 1.0f);
                }
            }
        }else{
            _isStart = true;
            ChgAttackStatus(_isStart);
        }


        // With guard false, the face takes no taps and the tap hint is hidden, because that branch
        // ends on its own timer.
        if(!_terrorData.guard)
        {
            _terrorFace.GetComponent<Image>().raycastTarget = false;
           _tapImage.SetActive(false);
        }

        AudioManager.Instance.PlaySE("common_14");

    }

    public void InvokeDestroyBlockLayer()
    {
        _mmc.umView.DestroyBlockLayer();
    }

    /// <summary>
    /// Records the tutorial through SetTutorialData, under the same key that InitDisp checks with
    /// GetTutorialData, and then passes this view's object to the popup.
    /// </summary>
    public void InvokeCreateTutorialGhost()
    {
        GameObject obj = _mmc.GetPopupFactory().CreatePopupTutorial(Define.TYPE_TUTORIAL_GHOST);
        obj.transform.SetParent(_mmc.canvasMainPopup.transform,false);
        obj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
        PlayerDataController.GetInstance().SetTutorialData(Define.TYPE_TUTORIAL_GHOST);
        obj.GetComponent<PopupTutorialGhostView>().InitDisp(Define.TYPE_TUTORIAL_GHOST,this.gameObject);

    }

    /// <summary>
    /// With st false, only the flag is stored. With guard false, it deals one hit of damege, starts
    /// game over if power is 0 or below, and calls DestroyThis 1000 ms later through a delayed
    /// UniRx observable. With guard true, it starts the drain at 1.2 s per tick and the heartbeat
    /// at 0.3 s.
    /// </summary>
    public void ChgAttackStatus(bool st)
    {
        _isStart = st;
        if(_isStart)
        {
            if(!_terrorData.guard)
            {
                PlayerDataController.GetInstance().SubPower(_terrorData.damege);
                InitDispPower();
                if(PlayerDataController.GetInstance().power <= 0)
                {
                    _powerSlider.transform.parent.gameObject.SetActive(false);
                    _mmc.CreateSceneGameOver();
                }

                Observable.Return(transform.position)
                .Delay(TimeSpan.FromMilliseconds(1000))
                .Subscribe(_ => {
                    DestroyThis();
                });

            }else{
               StartCoroutine("CoroutineReducePower",1.2f);
                StartCoroutine("CoroutineHeartBeat",0.3f);

            }

        }
    }

    public void InitDispPower()
    {
        // For example, if power were 30 and MAX_POWER 100, the slider would be set to 0.3.
        float fillRate = PlayerDataController.GetInstance().power / Define.MAX_POWER;

        _powerSlider.GetComponent<Slider>().value = fillRate;
    }

    /// <summary>
    /// ChoiceAtlas must run first so that ghostSprites holds the atlas containing "face_" plus the
    /// lower-cased parameter; a parameter "A1" looks for "face_a1". If no atlas has it, the sprite
    /// is set to null.
    /// </summary>
    public void InitTerrorFace()
    {
        ChoiceAtlas();
        _terrorFace.GetComponent<Image>().sprite =Array.Find(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower()));
    }

    /// <summary>
    /// The player animator is stopped and the camera and terror event are reset only while an
    /// object named SceneTitle exists.
    /// </summary>
    void OnDestroy () {
        Debug.Log("face destroy");
        if(null != GameObject.Find("SceneTitle"))
        {
            _playerAnim.enabled = false;
            _mmc.emc.CameraEndForce ();
             _mmc.emc.ResetTerrorEvent();
         }
     }

    /// <summary>
    /// Events 110 and 2 submit achievements 7 and 9. Only the heartbeat is stopped here; TapGhost
    /// and the drain loop stop the drain before calling this. The black fade animation starts, and
    /// the music and sound play only if power is left.
    /// </summary>
    public void DestroyThis()
    {
        if(_terrorData.eventId == 110)
        {
            AchieveManageController.GetInstance().SubmitAchievement(7);
        }else if(_terrorData.eventId == 2){
            AchieveManageController.GetInstance().SubmitAchievement(9);
        }

        _mmc.canvasUI.SetActive(true);
        _playerAnim.enabled = false;
        _faceAnim.enabled = false;
        _mmc.umView.InitDispPower();
        _mmc.emc.NextTerrorEvent ();
        StopCoroutine("CoroutineHeartBeat");
        _blackImage.SetActive(true);
        _blackImage.GetComponent<Animator>().SetBool("start",true);


        if(0 < PlayerDataController.GetInstance().power)
        {
            AudioManager.Instance.PlayBGM("common_16_1");
            AudioManager.Instance.PlaySE("common_17");
        }
    }

    /// <summary>
    /// Destroys the whole view; obj is not read.
    /// </summary>
    public void FinishAnimCallBack(GameObject obj)
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Runs on each tap. After GHOST_TAP_COUNT taps, tapping is turned off, the drain stops and the
    /// event ends.
    /// </summary>
    public void TapGhost()
    {
        _tapCount--;
        Debug.Log("tap count:" + _tapCount);
        if(0 >= _tapCount)
        {
            _terrorFace.GetComponent<Image>().raycastTarget = false;
            StopCoroutine("CoroutineReducePower");
            DestroyThis();
        }
    }

    /// <summary>
    /// Loads atlases 1, 2 and 3 in that order and stops at the first one that has "face_" plus the
    /// lower-cased parameter. If none match, ghostSprites is left holding atlas 3.
    /// </summary>
    private void ChoiceAtlas()
    {
        this.ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_1");
        if(null != Array.Find(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))
        {
            return;
        }else{
            this.ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_2");
            if(null != Array.Find(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))
            {
                return;
            }else{
                this.ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_3");
                if(null != Array.Find(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))
                {
                    return;
                }
            }
        }

    }

    /// <summary>
    /// Each tick of t seconds lowers _aliveCount by one and power by damege. Power at or below 0
    /// starts game over, and _aliveCount reaching 0 ends the event; with the defaults, that is 5
    /// ticks of 1.2 s.
    /// </summary>
    private IEnumerator CoroutineReducePower(float t)
    {
        while(true)
        {
            yield return new WaitForSeconds(t);

            _aliveCount--;
            PlayerDataController.GetInstance().SubPower(_terrorData.damege);
            InitDispPower();
            if(PlayerDataController.GetInstance().power <= 0)
            {
                StopCoroutine("CoroutineReducePower");

                _powerSlider.transform.parent.gameObject.SetActive(false);
                _mmc.CreateSceneGameOver();
            }
            if(0.0f >= _aliveCount)
            {
                StopCoroutine("CoroutineReducePower");
                DestroyThis();
            }
       }

    }

    /// <summary>
    /// Plays the heartbeat sound every t seconds while power is above 0, until DestroyThis stops
    /// it.
    /// </summary>
    private IEnumerator CoroutineHeartBeat(float t)
    {
        while(true)
        {
            yield return new WaitForSeconds(t);
            if(0 < PlayerDataController.GetInstance().power)
            {
                AudioManager.Instance.PlaySE("day3_3");
            }

        }
    }

}
