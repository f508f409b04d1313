// Small working replacement for iTween's iTweenPath: a named list of nodes in the scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    /// <summary>The nodes, as they are at this call, of the scene's path of that name.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        foreach (iTweenPath path in FindObjectsOfType<iTweenPath>())
            if (path.pathName == requestedName) return path.nodes.ToArray();
        return null;
    }
}
