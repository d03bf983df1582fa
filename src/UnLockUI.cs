using UnityEngine;

public class UnLockUI : MonoBehaviour
{
    /// <summary>
    /// The unlock ad was watched: the screen closes and the current level is entered.
    /// </summary>
    public void AdUnlockCallBack()
    {
        gameObject.SetActive(false);
        StartUp.Me.EnterGame();
    }
}
