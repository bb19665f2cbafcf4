/*
 * Instantiates a room prefab from "Prefabs/Rooms/" by name at world (1,1,1) and names the instance
 * after it.
 */
using UnityEngine;

public class RoomFactory : MonoBehaviour {

    private string prePath = "Prefabs/Rooms/";

    /*
     * RoomObject
     */
    public GameObject CreateRoomObject(string rName) {
        string prefabName = rName;
        // "none" is a sentinel: callers get null and must check for it.
        if (rName.Equals("none")) return null;
        
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }
}
