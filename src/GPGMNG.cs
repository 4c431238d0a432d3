using UnityEngine;
using PlayGames;

/// <summary>
/// Play Games: sign-in, the final-wave leaderboard, achievements, and saving or loading the
/// progress through the saved-game select screen.
/// </summary>
public class GPGMNG : MonoBehaviour
{
    private static GPGMNG instance = null;
    public bool isSaving;

    public string strLeaderBoard = "leaderboard_final_wave";
    public int[] arrWaveAchieve = { 10, 50, 100, 200, 300 };
    public int[] arrAdAchieve = { 1, 10, 50, 100 };

    public static GPGMNG Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<GPGMNG>();
        }
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Called each time Main opens; signs in only once.
    /// </summary>
    public void login()
    {
        if (PlayGamesService.bSignedIn)
        {
            return;
        }
        PlayGamesService.SignIn(onSignIn);
    }

    void onSignIn(bool bSuccess)
    {
        Debug.Log("login : " + bSuccess);
    }

    /// <summary>
    /// Set isSaving first. The loading panel shows until the save is written or the load is done;
    /// a load's loadFromCloud closes the panel itself.
    /// </summary>
    public void ShowSelectUI()
    {
        MainSceneMNG.getInstance().cloudProcessStart();
        PlayGamesService.ShowSavedGameSelect(onSavedGameSelected);
    }

    void onSavedGameSelected(string strName, byte[] arrData)
    {
        if (isSaving)
        {
            PlayGamesService.WriteSavedGame(strName, ProgramDataMNG.getInstance().ToCloudStringByte());
        }
        else if (arrData != null && arrData.Length > 0)
        {
            ProgramDataMNG.getInstance().loadFromCloud(arrData);
            return;
        }

        MainSceneMNG.getInstance().cloudProcessDone();
    }

    public void showLeaderBoard()
    {
        PlayGamesService.ShowLeaderboard();
    }

    public void showAchievement()
    {
        PlayGamesService.ShowAchievements();
    }

    public void reportScore(int nScore)
    {
        PlayGamesService.ReportScore(strLeaderBoard, nScore);
    }

    /// <summary>
    /// Unlocks every wave achievement up to the final wave of the run just ended.
    /// </summary>
    public void unlockAchievement()
    {
        int nWave = ProgramDataMNG.getInstance().nFinalWave;
        for (int i = 0; i < arrWaveAchieve.Length; i++)
        {
            if (nWave >= arrWaveAchieve[i])
            {
                PlayGamesService.UnlockAchievement("achievement_wave_" + arrWaveAchieve[i]);
            }
        }
    }

    /// <summary>
    /// Ads watched are counted in quest slot 7.
    /// </summary>
    public void unlockAdAchievement()
    {
        int nAd = ProgramDataMNG.getInstance().listQuestCount[7];
        for (int i = 0; i < arrAdAchieve.Length; i++)
        {
            if (nAd >= arrAdAchieve[i])
            {
                PlayGamesService.UnlockAchievement("achievement_ad_" + arrAdAchieve[i]);
            }
        }
    }
}
