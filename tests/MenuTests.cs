/*
 * Drives the example host through taps and holds on the menu, settings and about levels, then
 * checks what it prints, which loader and inactive sprites it enables, the preferences it saves
 * and the volumes its audio sources get. Each test inherits Play, so it starts from a fresh host
 * with no saved settings and nobody signed in. Most tests reach their level by tapping through the
 * menu first, as a user would.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 7, 23 and 24: the menu, settings and about levels.
public class MenuTests : Play
{
    [Fact]
    public void PlayShowsItsLoaderAndLoadsTheGame()
    {
        // Both sprites are looked up while the menu is still loaded. They are checked only after
        // the tap has printed that the game level loaded.
        var inactive = Get<SpriteRenderer>("button_play_inactive");
        var loader = Get<SpriteRenderer>("play_loader");
        Assert.Contains("level game loaded", Run("tap button_play"));
        Assert.True(inactive.enabled && loader.enabled);
    }

    [Fact]
    public void SettingsAndAboutShowTheirLoadersAndLoadTheirLevels()
    {
        var loader = Get<SpriteRenderer>("settings_loader");
        Assert.Contains("level settings loaded", Run("tap button_settings"));
        Assert.True(loader.enabled);
        // Returning to the menu is what makes the about button tappable next. The about loader is
        // then looked up afresh.
        Run("tap button_back_to_menu");
        loader = Get<SpriteRenderer>("about_loader");
        Assert.Contains("level about loaded", Run("tap button_about"));
        Assert.True(loader.enabled && Application.loadedLevelName == "about");
    }

    [Fact]
    public void BackToMenuFromSettingsAndFromTheGameOverPage()
    {
        Run("tap button_settings");
        var inactive = Get<SpriteRenderer>("button_back_inactive");
        Assert.Contains("level menu loaded", Run("tap button_back_to_menu"));
        Assert.True(inactive.enabled);
        StartGame("wine");
        // Holding backward in the wine game is the route to the game over page, so the back button
        // tapped next is the one on that page.
        Run("hold button_backward 70");
        Assert.Contains("level menu loaded", Run("tap button_back_to_menu"));
    }

    [Fact]
    public void MusicVolumeIsSavedShownAndPlayedInEveryLevel()
    {
        Run("tap button_settings", "tap button_music_40");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("music_volume"));
        // Music buttons are named by percent in steps of 20, from 0 to 100. Index 2, the 40
        // button, must be the only fully opaque one, so a tap marks just its own level.
        var opaque = Enumerable.Range(0, 6).Where(i => Get<SpriteRenderer>("button_music_" + i * 20).color.a == 1);
        Assert.Equal(new[] { 2 }, opaque);
        // The 0.4 must be on the external source at once and again after the menu loads, so each
        // level applies the saved value.
        Assert.Equal(0.4f, Get<AudioSource>("external").volume);
        Run("tap button_back_to_menu");
        Assert.Equal(0.4f, Get<AudioSource>("external").volume);
    }

    [Fact]
    public void SoundVolumeIsTheCarsAndNoneAtZero()
    {
        Run("tap button_settings", "tap button_sound_40");
        Assert.Equal(1, Get<SpriteRenderer>("button_sound_40").color.a);
        Assert.Equal(0, Get<SpriteRenderer>("button_sound_100").color.a);
        Run("tap button_back_to_menu");
        // With sound at 0.4, the beer pickup prints at that volume. At zero nothing with sound is
        // printed, and the top bar's 1 shows the beer was still picked up.
        Assert.Contains("sound beer, volume 0.4", StartGame("beer") + Run("hold button_forward 70"));
        Run("tap button_back_to_menu", "tap button_settings", "tap button_sound_0", "tap button_back_to_menu");
        Assert.DoesNotContain("sound", StartGame("beer") + Run("hold button_forward 70"));
        Assert.Equal("1", Get<TextMesh>("top_bar_text").text);
    }

    [Fact]
    public void SteeringByRotationHidesTheSteeringButtonsAndSteersByTilt()
    {
        Run("tap button_settings", "tap button_rotation_on");
        Assert.Equal(1, PlayerPrefs.GetInt("steer_by_rotation"));
        Assert.Equal(0, Get<SpriteRenderer>("button_rotation_off").color.a);
        Assert.Equal(1, Get<SpriteRenderer>("button_rotation_on").color.a);
        Run("tap button_back_to_menu");
        StartGame("wine");
        // With tilt steering on, both steering buttons are moved to y -200, which is how they are
        // hidden.
        Assert.Equal(-200, At("button_left").y);
        Assert.Equal(-200, At("button_right").y);
        Run("hold button_forward 30", "tilt 0.5 0 10");
        Assert.NotEqual(7.022499f, At("car").y, 2);
    }

    [Fact]
    public void CreditLinksOpenTheirAddresses()
    {
        Run("tap button_settings");
        Assert.Contains("open http://www.freesfx.co.uk", Run("tap link_freesfx"));
        Assert.Contains("open http://www.freesound.org", Run("tap link_freesound"));
        Assert.Contains("open http://creativecommons.org/licenses/by/3.0/", Run("tap link_freesound_license"));
        Assert.Contains("open https://www.assetstore.unity3d.com", Run("tap link_assetstore"));
        Assert.Contains("open http://unity3d.com/legal/as_terms", Run("tap link_assetstore_license"));
    }

    [Fact]
    public void LeaderboardAndAchievementsSignInOnceAndShow()
    {
        // Play gives every test a new local user, so only the first games-service call signs in.
        // The second tap must show achievements without signing in again.
        var shown = Run("tap button_highscore");
        Assert.Contains("games service: signed in", shown);
        Assert.Contains("games service: leaderboards", shown);
        shown = Run("tap button_achievements");
        Assert.DoesNotContain("signed in", shown);
        Assert.Contains("games service: achievements", shown);
    }

    [Fact]
    public void TouchesPressLikeTheMouse()
    {
        // A hold of one step goes through the touch path, and it must load, confirm and start the
        // game just as taps do.
        Assert.Contains("level game loaded", Run("hold button_play 1"));
        Assert.Contains("banner hidden", Run("hold button_ok 1", "hold difficulty_beer 2"));
        Assert.Equal("running", Controller.getGameState());
    }
}
