/*
 * Relays pointer clicks that the EventSystem reports on this object to a serializable UnityEvent
 * whose listeners receive this GameObject; AddClickHandler adds runtime listeners alongside any
 * set in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System;

public class ClickHandler : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    private ClickEvent clickHandler;

    public void OnPointerClick(PointerEventData eventData) {
        clickHandler.Invoke(this.gameObject);
    }

    //外部からクリック時の処理を設定するためのメソッドを用意
    public void AddClickHandler(UnityAction<GameObject> handler) {
        clickHandler.AddListener(handler);
    }

    [Serializable]
    public class ClickEvent : UnityEvent<GameObject> { }
}
