/*
 * Loads a prefab from Resources and places one copy at a position, unrotated.
 */
using UnityEngine;

public class GUtil
{
    public static GameObject InstancePrefab(string path, Vector3 position)
    {
        return Object.Instantiate(Resources.Load<GameObject>(path), position, Quaternion.identity);
    }
}
