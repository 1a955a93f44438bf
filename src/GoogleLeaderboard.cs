/*
 * Keeps one leaderboard object alive across scene loads, makes Google Play Games the Social
 * backend, and passes score reports and leaderboard display to it; GameController.Success reports
 * scores through the static instance.
 */
using GooglePlayGames;
using UnityEngine;

public class GoogleLeaderboard : MonoBehaviour
{
    public static GoogleLeaderboard instance;
    public string easyLeaderboard = string.Empty;
    public string normalLeaderboard = string.Empty;
    public string hardLeaderboard = string.Empty;
    private void Awake()
    {
        // Later copies, such as one in a reloaded scene, destroy their own game object.
        if (instance== null)
        {
            instance= this;
            DontDestroyOnLoad(this);
        }
        else if(instance!=this)
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void login()
    {
        Social.localUser.Authenticate(success => {

        });
    }
    public void sendScore(string leaderboardId,long score)
    {
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {

        });
    }
    public void showLeaderboard(string leaderboardId=null)
    {
        // A user who is not signed in only gets a sign-in attempt here, and nothing is shown until
        // a later call.
        if (!Social.localUser.authenticated)
        {
            login();
        }
        else
        {
            if(leaderboardId==null)// null gonderilirse tum leaderboarda goster anlamina gelir
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
            }
        }
    }
}
