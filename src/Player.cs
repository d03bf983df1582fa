using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player me;

    void Awake()
    {
        me = this;
    }

    /// <summary>
    /// Each star of each level counts once, however often it is picked.
    /// </summary>
    public void OnStarEnter(Star star)
    {
        Singleton<DataPool>.me.AddStar(Singleton<DataPool>.me.currentLevelId, star.Id);
        Singleton<DataPool>.me.UpdateStarNumber();
    }
}
