/*
 * Puts the LanguageMap text with a given number into this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyLoading : MonoBehaviour
{
    public void SetText(int id)
    {
        GetComponent<Text>().text = Singleton<LanguageMap>.me.GetText(id);
    }
}
