/*
 * Instantiates the file prefab for an ID at (1,1,1) and names it the same; for example, 7 loads
 * Prefabs/File/file_7 and names it file_7.
 */
using UnityEngine;

public class FileFactory : MonoBehaviour {

    private string prePath = "Prefabs/File/";

    /*
     * File
     */
    public GameObject CreateFileObject(int fileId) {
        string prefabName = "file_" + fileId;
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }
}
