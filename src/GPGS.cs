/*
 * Signs the player in to Google Play Games and wraps the achievement and leaderboard calls. Start
 * configures and activates the platform, then tries SignIn. A successful sign-in stores the server
 * auth code and passes it to EventManager.SetGPGSLogined. The show methods authenticate first when
 * needed and open the UI only after success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGS : Singleton<GPGS> {

	public string _authCode;
    
    public bool Authenticated 
    {
        get { return Social.Active.localUser.authenticated; }
    }
	void Start () 
    {
        //구성.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .RequestServerAuthCode(false)
            .Build();

        // The configuration must be set before Activate, which makes Play Games the active Social
        // platform that Authenticated and Social.localUser read.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.Activate();
        SignIn();
	}

    public void SignIn()
    {
        if (Authenticated)
            return;

        // When offline or already signed in, SignIn returns without trying. A failed attempt is
        // dropped silently.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;
        
        Social.localUser.Authenticate((bool success, string errormessage) =>
        {
            if (success)
            {
                _authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
                EventManager.SetGPGSLogined(_authCode);
            }
            else
            {

            }
        });
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }
    public void UnlockAchievement(int score)
    {
        // Scores below 100 report nothing. A score of 100 or more reports the achievement as fully
        // complete.
        if(score >= 100)
        {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, null);
        }
    }


    public void ShowAchievementUI()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
            return;
        }

        Social.ShowAchievementsUI();
    }

    public void ReportScore(int score)
    {
            // The result is ignored in both branches.
            PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", 
        (bool success)=> 
        {
            if(success)
            {
            }
            else
            {
            }
        });
        
    }

    public void ShowLeaderboardUI()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
            return;
        }
        
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

}
