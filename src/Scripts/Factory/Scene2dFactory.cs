/*
 * Instantiates a per-day 2D prefab: CreateScene2d("Room", 3) loads "Prefabs/2Dmode/Room_3" at
 * world (1,1,1) and names the instance "Room_3".
 */
using UnityEngine;

public class Scene2dFactory : MonoBehaviour {

    private string prePath = "Prefabs/2Dmode/";

    /*
     * ２Ｄシーンの生成
     */
    public GameObject CreateScene2d(string prefabName, int days) {
        string dayPrefabName = prefabName + "_" + days;
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + dayPrefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = dayPrefabName;
        return obj;
    }
}
