/*
 * Tile button of a slide puzzle. A press goes to the Scene2DMode303View manager with puzzleId and
 * posIdx, and the manager can call MoveBtn with a target. Update then slides the tile there and
 * reports FinishBtnMove. Presses are ignored while the tile is moving.
 */
using UnityEngine;
using ExcelGameData;
public class SlidePuzzleBtnView : MonoBehaviour
{
    [SerializeField]
    public int puzzleId;

    [SerializeField]
    public int posIdx;

    [SerializeField]
    private Scene2DMode303View slideMng;

    [SerializeField]
    private bool _isMoved;

    [SerializeField]
    Vector2 endPosition;

    [SerializeField]
    Vector2 startPosition;

    void Start()
    {
        startPosition = this.transform.localPosition;
    }

    void Update ()
    {
        if(_isMoved)
        {
            // Each frame the tile covers deltaTime times 18 of the remaining distance, so it slows
            // near the target; at 60 fps that is about 0.3 of the distance.
            float speed = Time.deltaTime * 18.0f;

            startPosition = this.transform.localPosition;

            this.transform.localPosition = Vector2.Lerp(startPosition, endPosition, speed);

            // Movement stops within 1 unit of the target, leaving the tile where its last step put
            // it.
            if(1.0f >= Vector2.Distance(startPosition , endPosition))
            {
                _isMoved = false;
                slideMng.FinishBtnMove(this.gameObject);
            }
        }
    }

    public void PressThisBtn()
    {
        if(false == _isMoved)
        {
            slideMng.PressPuzzleBtn(puzzleId,posIdx,this.gameObject);
        }
    }

    public void MoveBtn(Vector2 targetPos)
    {
        _isMoved = true;
        endPosition = targetPos;
    }

}
