using UnityEngine;

public class CharaFactory : MonoBehaviour {

    private string prePath = "Prefabs/Chara/";

    /*
     * JapanDoll
     */
    public GameObject CreateJapanDollObj() {
        string prefabName = "JapanDoll";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    /*
     * Ghost
     */
    public GameObject CreateGhostObj(string prefabName) {
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }
}
