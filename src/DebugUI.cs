/*
 * Appends each given string as a new line to this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour
{
    public void Add(string str)
    {
        Text label = GetComponent<Text>();
        label.text = label.text + str + "\n";
    }
}
