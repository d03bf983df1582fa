using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the objects hidden in the current level; a level load starts it empty.
/// </summary>
public class HideManager
{
    public static readonly HideManager Me = new HideManager();
    public List<GameObject> hideList = new List<GameObject>();

    public void Clear()
    {
        hideList.Clear();
    }
}
