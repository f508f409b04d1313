/*
 * CreateHelicopter loads the ArmedHelicopter prefab from Resources and instantiates it at the
 * prefab's own position.
 */
using UnityEngine;

public class HelicopterFactory : MonoBehaviour {

	void Start () {
	
	}
	
    public static void CreateHelicopter() {
        Instantiate(Resources.Load<GameObject>("ArmedHelicopter"));
    }

	void Update () {
	
	} 
}
