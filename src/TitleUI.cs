using UnityEngine;

/// <summary>
/// Show and Close arrive by SendMessage, so this object stays active and only its view is hidden.
/// </summary>
public class TitleUI : MonoBehaviour
{
    public GameObject view;

    public void Show()
    {
        view.SetActive(true);
    }

    public void Close()
    {
        view.SetActive(false);
    }
}
