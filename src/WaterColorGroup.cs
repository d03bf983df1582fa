using UnityEngine;
using DG.Tweening;

/// <summary>
/// Tints the renderers under it with the colour of a level.
/// </summary>
public class WaterColorGroup : MonoBehaviour
{
    public Color[] colors;
    public float TurnTime = 0.5f;

    public void ChangeColor(int level)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material.color = colors[level];
        }
    }

    public void TurnColor(int level)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material.DOColor(colors[level], TurnTime);
        }
    }
}
