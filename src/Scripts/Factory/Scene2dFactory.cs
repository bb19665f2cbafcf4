using UnityEngine;

public class Scene2dFactory : MonoBehaviour {

    private string prePath = "Prefabs/2Dmode/";

    /*
     * ２Ｄシーンの生成
     */
    public GameObject CreateScene2d(string prefabName, int days) {
        string v_name = prefabName + "_" + days;
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + v_name),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = v_name;
        return obj;
    }
}
