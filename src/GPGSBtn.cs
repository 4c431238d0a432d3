/*
 * Button handlers that forward to GPGMNG to show the leaderboard or the achievements screen.
 */
using UnityEngine;

public class GPGSBtn : MonoBehaviour
{
    public void openLeaderBoard()
    {
        GPGMNG.Instance().showLeaderBoard();
    }

    public void openAchievement()
    {
        GPGMNG.Instance().showAchievement();
    }
}
