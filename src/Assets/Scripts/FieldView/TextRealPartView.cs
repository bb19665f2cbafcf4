/*
 * Label whose InitDisp writes the string to a child named Text and stores the parent as _rootObj;
 * the animation-finished callback does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRealPartView : MonoBehaviour {

    [SerializeField]
    GameObject _contents;

    [SerializeField]
    GameObject _rootObj;

    [SerializeField]
    Animator _textAnim;

    // Use this for initialization
    void Start () {
	}

    public void InitDisp(string str)
	{
        gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().text = str;
        _rootObj = this.transform.parent.gameObject;
	}

    public void FinishedDispTextAnimation()
    {

    }



}
