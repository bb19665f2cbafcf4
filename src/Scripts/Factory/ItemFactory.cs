/*
 * Loads the prefab "item_" plus itemId from the Resources folder Prefabs/Item/, spawns it
 * unrotated at (1, 1, 1), and names the spawned copy after that prefab.
 */
using UnityEngine;

public class ItemFactory : MonoBehaviour {

    private string prePath = "Prefabs/Item/";

    /*
     * Item
     */
    public GameObject CreateItemObject(int itemId) {
        string prefabName = "item_" + itemId;
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }
}
