/*
 * Detail popup for one archive file. InitDisp looks up the file record and its detail entry 1 by
 * file id and shows the name and description. For the file whose id equals
 * Define.FILE_FAMILY_PHOTO, it also turns on the photo view, whose marks depend on the current
 * day. When the close animation finishes, FinishedClosePopupAnimation asks the archive list popup
 * to redisplay its list and destroys this popup.
 */
using UnityEngine;

using UnityEngine.UI;

public class PopupDetailFileView : PopupFadeBaseView
{
    private ExcelGameData.FileInfo _fileInfo;
    private ExcelGameData.FileDetailInfo _detailInfo;

    // タイトル
    [SerializeField] GameObject _title;
    // 表示するファイル一覧画面のオブジェクト
    [SerializeField] GameObject _fileListObj;
    // ファイル説明文
    [SerializeField] GameObject _archiveText;
    // 写真用のオブジェクト
    [SerializeField] GameObject _photoObj;
    // 写真用のスプライトたち
    private Sprite[] _photoSprites;

    // Awake
    // Awakeは初期化処理用に使います。
    protected override void Awake()
    {
        base.Awake();
    }

	protected override void Start ()
    {
        base.Start();
    }


    // 写真表示（一発ネタ）
    private void DispPhotoBg()
    {
        _photoObj.SetActive(true);
        // The atlas sprites are loaded on every call but are used only in the day-7 case.
        _photoSprites = Resources.LoadAll<Sprite>("Atlas/PhotoAtlas");
        // On days 1 to 4, day N enables children Batsu1 through BatsuN; day 3, for example, shows
        // Batsu1 to Batsu3. Day 5 shows the same four as day 4, day 6 activates every child of the
        // photo, and day 7 swaps the sprite instead. Any other day leaves only the photo itself
        // active.
        switch (PlayerDataController.GetInstance().daysData) {
            case 1:
                _photoObj.transform.FindChild("Batsu1").gameObject.SetActive(true);
                break;
            case 2:
                _photoObj.transform.FindChild("Batsu1").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu2").gameObject.SetActive(true);
                break;
            case 3:
                _photoObj.transform.FindChild("Batsu1").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu2").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu3").gameObject.SetActive(true);
                break;
            case 4:
                _photoObj.transform.FindChild("Batsu1").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu2").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu3").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu4").gameObject.SetActive(true);
                break;
            case 5:
                _photoObj.transform.FindChild("Batsu1").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu2").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu3").gameObject.SetActive(true);
                _photoObj.transform.FindChild("Batsu4").gameObject.SetActive(true);
                break;
            case 6:
                foreach (Transform n in _photoObj.transform) {
                    n.gameObject.SetActive(true);
                }
                break;
            case 7:
                // 血まみれの写真
                _photoObj.GetComponent<Image>().sprite = System.Array.Find(_photoSprites, sprite => sprite.name.Equals("family_photo_break"));
                string archiveTxt = "写真が血まみれで破かれている・・！";
                _archiveText.GetComponent<Text>().text = "\n\n" + archiveTxt + "\n\n";
                // This runs every time the file is opened on day 7, together with replacing the
                // description.
                AchieveManageController.GetInstance().SubmitAchievement(19);
                break;
            default:
                break;
        }
    }


    // 自分自身のフェードレイヤーを押しても何もおこらない
    public void OnClick ()
    {
    }


    // 初期表示
    public void InitDisp (int fId, GameObject beforePopup)
    {
        _fileListObj = beforePopup;
        // Both lookups use the same id, and detail index 1 is always requested, so only that one
        // detail entry is shown.
        _fileInfo = ExcelDataController.GetInstance().GetFileByFileId(fId);
        _detailInfo = ExcelDataController.GetInstance().GetFileDetailByFileId(fId, 1);
        _title.GetComponent<Text>().text = _fileInfo.name;
        // The description is padded with two blank lines above and below. DispPhotoBg runs after
        // this, so on day 7 its text replaces this description.
        _archiveText.GetComponent<Text>().text = "\n\n" + _detailInfo.description + "\n\n";

        if (_fileInfo.fileId == Define.FILE_FAMILY_PHOTO) {
            DispPhotoBg();
        }
    }


    ///---------------------------------------------------------
    /// 以下はアニメーション終了後のコールバック

    // animation
    public void FinishedClosePopupAnimation()
    {
        // _fileListObj must hold a PopupMenuArchiveView. The list is refreshed before this popup
        // is destroyed.
        _fileListObj.GetComponent<PopupMenuArchiveView>().DispArchiveList();
        Destroy(gameObject);
    }
}
