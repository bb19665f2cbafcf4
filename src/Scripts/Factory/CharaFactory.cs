/*
 * Instantiates character prefabs from the Resources path Prefabs/Chara/ at (1,1,1) with no
 * rotation.
 */
using UnityEngine;

public class CharaFactory : MonoBehaviour {

    private string prePath = "Prefabs/Chara/";

    /*
     * JapanDoll
     */
    public GameObject CreateJapanDollObj() {
        return CreateGhostObj("JapanDoll");
    }

    /*
     * Ghost
     */
    public GameObject CreateGhostObj(string prefabName) {
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        // Renaming drops the "(Clone)" suffix that Instantiate adds, so the object carries the
        // prefab name.
        obj.name = prefabName;
        return obj;
    }
}
