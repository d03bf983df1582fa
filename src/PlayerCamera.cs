/*
 * Keeps the most recently awoken PlayerCamera in a static field.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public static PlayerCamera me;

    void Awake()
    {
        me = this;
    }
}
