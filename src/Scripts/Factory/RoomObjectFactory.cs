/*
 * Instantiates room-object and sensor prefabs from "Prefabs/RoomObject/", naming each instance
 * after its asset; ids become suffixes, so oId 5 loads "RoomObject_5".
 */
using UnityEngine;

public class RoomObjectFactory : MonoBehaviour {

    private string prePath = "Prefabs/RoomObject/";

    /*
     * RoomObject
     */
    public GameObject CreateRoomObject(int oId) {
        string prefabName = "RoomObject_" + oId;
        GameObject prefab = Resources.Load<GameObject>(prePath + prefabName);

        // Keeps the prefab's authored position and rotation, unlike the string overload, which
        // places the copy at (1,1,1).
        GameObject obj = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateRoomObject(string objName) {
        string prefabName = objName;
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    /*
     * TerrorSensor
     */
    public GameObject CreateSensorObject(int sId) {
        // Sensors share the room-object folder; sId 2 loads "TerrorSensor_2".
        string prefabName = "TerrorSensor_" + sId;
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }
}
