using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class external : MonoBehaviour
{
    private AdBanner banner;

    public virtual void Start()
    {
        // the banner stays hidden until the game is over
        banner = new AdBanner();
    }

    public virtual void showBanner()
    {
        banner.Show();
    }

    public virtual void hideBanner()
    {
        banner.Hide();
    }

    // one leaderboard per drink
    public virtual void ReportScore(string difficulty, int beer_count)
    {
        Social.ReportScore(beer_count, difficulty, success => {});
    }

    // an achievement is reported complete
    public virtual void reportAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, success => {});
    }

    public virtual IEnumerator showHighscore()
    {
        return signInAndShow(Social.ShowLeaderboardUI);
    }

    public virtual IEnumerator showAchievements()
    {
        return signInAndShow(Social.ShowAchievementsUI);
    }

    // Signs the player in where not yet signed in, waits for it, then shows the screen.
    public virtual IEnumerator signInAndShow(Action show)
    {
        var done = Social.localUser.authenticated;
        if (!done)
        {
            Social.localUser.Authenticate(success => done = true);
        }
        while (!done)
        {
            yield return null;
        }
        if (Social.localUser.authenticated)
        {
            show();
        }
    }
}
