/*
 * Only holds two button objects, which the scene builder fills in.
 */
using UnityEngine;

public class ClearUI : MonoBehaviour
{
    public GameObject Btn_Restart;
    public GameObject Btn_GetBall;
}
