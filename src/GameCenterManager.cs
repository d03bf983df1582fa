/*
 * Opens the platform's leaderboard and achievements screens through Unity's Social API.
 */
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
    public void ViewLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ViewAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
