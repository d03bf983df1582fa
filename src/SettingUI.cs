/*
 * Only holds one button object, which the scene builder fills in.
 */
using UnityEngine;

public class SettingUI : MonoBehaviour
{
    public GameObject Btn_Max;
}
