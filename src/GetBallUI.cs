/*
 * Shows the current number of lives in this object's Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetBallUI : MonoBehaviour
{
    public void AddBall()
    {
        GetComponent<Text>().text = Singleton<DataPool>.me.LifeNumber.ToString();
    }
}
