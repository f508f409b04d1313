using UnityEngine;

public class BearFactory : MonoBehaviour {

    /// <summary>
    /// Spawns one Bear prefab instance. The reference is not kept.
    /// </summary>
    public static void CreateBear() {
        Instantiate(Resources.Load<GameObject>("Bear"));
    }
}
