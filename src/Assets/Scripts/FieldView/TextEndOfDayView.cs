/*
 * Text label for the end-of-day screen. InitDisp sets the text and stores the parent as _rootObj.
 * FinishedDispTextAnimation then looks up SceneEndOfDayView on that parent's parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextEndOfDayView : MonoBehaviour {

    [SerializeField]
    GameObject _contents;

    [SerializeField]
    GameObject _rootObj;

    [SerializeField]
    Animator _textAnim;

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Must run before FinishedDispTextAnimation, which reads _rootObj.
    /// </summary>
    public void InitDisp(string str)
	{
        GetComponent<Text>().text = str;
        _rootObj = this.transform.parent.gameObject;

	}

    public void FinishedDispTextAnimation()
    {
        SceneEndOfDayView sview = _rootObj.transform.parent.gameObject.GetComponent<SceneEndOfDayView>();
    }



}
