using UnityEngine;

/// <summary>
/// The arrow buttons of the level select: they change currentLevelId, then move the cat to it.
/// </summary>
public class SelectLevelUI : MonoBehaviour
{
    public Select_Cat cat;

    public void Left()
    {
        if (cat.CanChange && Singleton<DataPool>.me.currentLevelId > 0)
        {
            Singleton<DataPool>.me.currentLevelId--;
            cat.Left();
        }
    }

    public void Right()
    {
        if (cat.CanChange && Singleton<DataPool>.me.currentLevelId < cat.PosList.Length - 1)
        {
            Singleton<DataPool>.me.currentLevelId++;
            cat.Right();
        }
    }
}
