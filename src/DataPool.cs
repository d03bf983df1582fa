using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's data: the current level, lives and their timed refill, the music picked for the
/// levels above 8 and the stars picked.
/// </summary>
public class DataPool
{
    public int currentLevelId;
    public int LevelCount = 12;
    public int AutoLifeNumber = 5;
    public int AutoLifeSecond = 600;
    public bool IsMaxLife;
    public int StarNumber;
    public System.DateTime LastClearBall;
    private int lifeNumber;
    private int[] levelBGMID;
    private HashSet<(int, int)> stars = new HashSet<(int, int)>();

    public DataPool()
    {
        lifeNumber = AutoLifeNumber;
    }

    /// <summary>
    /// Running out of lives records the moment in LastClearBall, which the timed refill counts from.
    /// </summary>
    public int LifeNumber
    {
        get { return lifeNumber; }
        set
        {
            lifeNumber = value;
            if (lifeNumber <= 0)
            {
                LastClearBall = System.DateTime.Now;
            }
        }
    }

    public void SetAfter8LevelBGMID()
    {
        levelBGMID = new int[LevelCount];
        for (int i = 9; i < LevelCount; i++)
        {
            levelBGMID[i] = Random.Range(0, 9);
        }
    }

    public int GetBGMID(int level)
    {
        return levelBGMID[level];
    }

    public void AddStar(int level, int id)
    {
        stars.Add((level, id));
    }

    public void UpdateStarNumber()
    {
        StarNumber = stars.Count;
    }
}
