/*
 * Item icon that finds the object named PopupMenuItem in Start and, on click, hands this icon's
 * own GameObject to that popup's ClickItemButton.
 */
using UnityEngine;

// アイテムアイコン押下Script
public class ItemEquipIconView : MonoBehaviour
{
    // アイテムID
    public int itemId;
    // アイテムがセットされているか？
    public bool equip;
    private GameObject popupObj;

	void Start ()
    {
        // Find needs PopupMenuItem to be active when this Start runs, or the .gameObject access
        // throws.
        popupObj = GameObject.Find("PopupMenuItem").gameObject;
    }


    // クリック押下時
    public void ClickThis()
    {
        popupObj.GetComponent<PopupMenuItemView>().ClickItemButton(gameObject);
    }
}
