/*
 * CreateElk loads the Elk prefab from Resources and instantiates it at the prefab's own position.
 */
using UnityEngine;

public class ElkFactory : MonoBehaviour {

	void Start () {
	
	}
	
    public static void CreateElk() {
        Instantiate(Resources.Load<GameObject>("Elk"));
    }

	void Update () {
	
	} 
}
