/*
 * Tests play the game through host commands and check positions, components and printed output
 * after each step. Most start with StartGame for a drink, then hold the forward or backward button
 * for a number of frames. At the fixed step of 1/60 s, 60 frames make one second, which is why the
 * clock tests wait in multiples of 60. Holding backward for 70 frames from the start hits the
 * fence, so several tests use it to reach the game over page quickly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 8 to 22: the game level.
public class GameTests : Play
{
    [Fact]
    public void FirstVisitShowsTheTutorialThenTheDifficultyPage()
    {
        Run("tap button_play");
        // A page at y 0 is the one in view and one at y 200 is out of the way, so a first play
        // shows the tutorial and OK swaps the two.
        Assert.Equal(0, At("tutorial").y);
        Assert.Equal(200, At("difficulty").y);
        Run("tap button_ok");
        Assert.Equal(200, At("tutorial").y);
        Assert.Equal(0, At("difficulty").y);
        // A full round, back to the menu and play again, must skip the tutorial this time.
        Run("tap difficulty_wine", "hold button_backward 70", "tap button_back_to_menu", "tap button_play");
        Assert.Equal(200, At("tutorial").y);
        Assert.Equal(0, At("difficulty").y);
    }

    [Fact]
    public void ChoosingADrinkShowsItAndStartsTheGame()
    {
        StartGame("vodka");
        Assert.Equal("vodka", Get<SpriteRenderer>("beer_sprite").sprite.name);
        Assert.Equal("top_bar_vodka", Get<SpriteRenderer>("top_bar_sprite").sprite.name);
        // These are the driving buttons' places once a game runs; at game over button_forward goes
        // to x -200, as checked further down.
        Assert.Equal(-6.45f, At("button_forward").x, 3);
        Assert.Equal(-3.95f, At("button_backward").y, 3);
        Assert.Equal("running", Controller.getGameState());
    }

    [Fact]
    public void DrivingMovesTheCarAlongItsAngleAndRaisesTheEnginePitch()
    {
        StartGame("wine");
        Run("hold button_forward 20");
        // The car starts at (-9.959678, 7.022499), so 20 frames forward raise x while y stays put;
        // 60 frames of the down arrow bring it back past its starting x.
        Assert.True(At("car").x > -9.9f);
        Assert.Equal(7.022499f, At("car").y, 4);
        Assert.True(Get<AudioSource>("car").pitch > 1.5f);
        Run("key down 60");
        Assert.True(At("car").x < -9.96f);
    }

    [Fact]
    public void TheCarWobblesOnlyWithDrinksTaken()
    {
        StartGame("vodka");
        Run("hold button_forward 60");
        // With no drink yet the sprite points at exactly -180 degrees; once the top bar reads 1,
        // it has wobbled past -181.
        Assert.Equal(-180, Heading(), 3);
        Run("hold button_forward 60");
        Assert.Equal("1", Get<TextMesh>("top_bar_text").text);
        Assert.True(Heading() < -181);
    }

    // the car sprite's turn about z, in degrees
    private static double Heading()
    {
        // For a turn about z alone, z is sin(θ/2) and w is cos(θ/2), so a turn of -180 degrees
        // gives z -1, w 0 and 2 × -90 = -180.
        var turn = Get<Transform>("car_sprite").rotation;
        return 2 * System.Math.Atan2(turn.z, turn.w) * 180 / System.Math.PI;
    }

    [Fact]
    public void CameraFollowsTheCar()
    {
        StartGame("wine");
        Run("hold button_forward 30");
        // The camera keeps an offset of +2 in x and -1 in y from the car.
        Assert.Equal(At("car").x + 2, At("camera").x, 4);
        Assert.Equal(At("car").y - 1, At("camera").y, 4);
    }

    [Fact]
    public void ArrowTurnsTowardTheBeerAndFadesNearIt()
    {
        StartGame("wine");
        // This puts the beer 5 units straight above the car at its start, so the arrow turns to 90
        // degrees about z and, at that distance, its alpha is 0.4.
        Put("beer", -9.959678f, 12.022499f);
        Run("wait 1");
        Assert.Equal(Quaternion.Euler(new Vector3(0, 0, 90)).z, Get<Transform>("arrow_container").localRotation.z, 4);
        Assert.Equal(0.4f, Get<SpriteRenderer>("arrow").color.a, 3);
    }

    [Fact]
    public void CollectingADrinkCountsItRefillsTheClockAndMovesIt()
    {
        StartGame("beer");
        // Two seconds pass first so the clock has dropped; the beer starts 5.23 units ahead at x
        // -4.729897, within 70 frames of driving, and hitting it refills the clock to time_10.
        Run("wait 120");
        Assert.Contains("sound beer, volume 1", Run("hold button_forward 70"));
        Assert.Equal("1", Get<TextMesh>("top_bar_text").text);
        Assert.Equal("time_10", Get<SpriteRenderer>("top_bar").sprite.name);
        var beer = At("beer");
        Assert.InRange(beer.x, -4.7f, 4.3f);
        Assert.InRange(beer.y, -4.8f, 4.9f);
        Assert.True(Controller.isBeerAllowed(beer.x, beer.y));
    }

    [Fact]
    public void TheClockCountsDownAndRunsOut()
    {
        StartGame("wine");
        Assert.Equal("time_10", Get<SpriteRenderer>("top_bar").sprite.name);
        // 60 frames take one tick off the clock; 545 more make 605 frames, just past ten seconds.
        Run("wait 60");
        Assert.Equal("time_9", Get<SpriteRenderer>("top_bar").sprite.name);
        Run("wait 545");
        Assert.Equal("You ran out of time!", Get<TextMesh>("game_over_reason").text);
    }

    [Fact]
    public void CrashingIntoTheFenceOrACarEndsTheGame()
    {
        StartGame("wine");
        // Try again resets the car, and car4 is then placed 2.96 units ahead in its row.
        Assert.Contains("sound game_over", Run("hold button_backward 70"));
        Assert.Equal("You crashed into a fence!", Get<TextMesh>("game_over_reason").text);
        Run("tap button_try_again");
        Put("car4", -7, 7.022499f);
        Assert.Contains("sound car4", Run("hold button_forward 60"));
        Assert.Equal("You crashed into a car!", Get<TextMesh>("game_over_reason").text);
    }

    [Fact]
    public void OilPlaysItsSoundSkidsAndLeavesTracks()
    {
        StartGame("wine");
        Run("hold button_forward 30");
        // No track is left before the car reaches oil; print lists one line per object, so the
        // line count after the skid is the number of tracks.
        Assert.Contains("no object oil_track(Clone)", Run("print oil_track(Clone)"));
        Put("oil2", -6, 7.022499f);
        Assert.Contains("sound oil2", Run("hold button_forward 30"));
        Run("wait 60");
        Assert.True(Get<car>("car").getOilTimer() > 0);
        var tracks = Run("print oil_track(Clone)").Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.InRange(tracks.Length, 5, 10);
    }

    [Fact]
    public void GameOverPageReportsTheScoreRecordAndAchievements()
    {
        StartGame("beer");
        // car1 sits beyond the beer at x -4.73, so 90 frames forward take one drink and then
        // crash.
        Put("car1", -3, 7.022499f);
        var over = Run("hold button_forward 90");
        Assert.Equal("You drank 1 beer!", Get<TextMesh>("game_over_text").text);
        Assert.Equal("That's your new record!", Get<TextMesh>("highscore_text").text);
        Assert.Equal("1", Get<TextMesh>("record_text_beer").text);
        Assert.Equal(-200, At("button_forward").x);
        Assert.Contains("banner shown", over);
        Assert.Contains("games service: score 1 reported to leaderboard beer", over);
        Assert.Contains("games service: achievement car at 100%", over);
        // This run took a drink, so it earns no sober achievement; the second run crashes with
        // none and does.
        Assert.DoesNotContain("sober", over);
        over = Run("tap button_try_again", "hold button_backward 70");
        Assert.Equal("Your record is 1 beer.", Get<TextMesh>("highscore_text").text);
        Assert.Contains("achievement sober", over);
        Assert.Contains("games service: leaderboards beer 1", Run("tap button_highscore"));
    }

    [Fact]
    public void TryAgainStartsOver()
    {
        StartGame("beer");
        Run("hold button_forward 70", "wait 30");
        // A car placed next to the wrecked one must not survive try again, which puts car, beer,
        // count and state back as at the start; the clock shows time_10 again one frame later.
        Put("car1", At("car").x + 1.2f, At("car").y);
        Run("wait 1");
        Assert.Contains("banner hidden", Run("tap button_try_again"));
        Assert.Equal(200, At("game_over").y);
        Assert.Equal(new Vector3(-9.959678f, 7.022499f, 0).ToString(), At("car").ToString());
        Assert.Equal(new Vector3(-4.729897f, 7.069278f, -2).ToString(), At("beer").ToString());
        Assert.Equal("0", Get<TextMesh>("top_bar_text").text);
        Assert.Equal("running", Controller.getGameState());
        Run("wait 1");
        Assert.Equal("time_10", Get<SpriteRenderer>("top_bar").sprite.name);
    }

    [Fact]
    public void ChangingTheDrinkGoesBackToTheDifficultyPage()
    {
        StartGame("wine");
        Run("hold button_backward 70", "tap button_choose_difficulty");
        Assert.Equal(0, At("difficulty").y);
        Assert.Equal("stopped", Controller.getGameState());
        // The driving buttons are now off screen, so the host refuses the tap.
        Assert.Contains("is not on screen", Run("tap button_forward"));
    }

    [Fact]
    public void CarsAndOilAreLaidOutInLanesSlotsAndFreePlaces()
    {
        Run("tap button_play");
        var before = Places();
        // Cars and oil are placed again on try again, so the layout after it differs from the one
        // seen on the first play.
        Run("tap button_ok", "tap difficulty_wine", "hold button_backward 70", "tap button_try_again");
        Assert.NotEqual(before, Places());
        float[] lanes = { 3.647779f, 7.892694f, 12.29291f, 16.51194f };
        for (var i = 1; i <= 6; i++)
        {
            var at = At("car" + i);
            Assert.Contains(lanes, lane => new[] { lane, lane - 0.55f, lane + 0.55f }.Any(x => System.Math.Abs(at.x - x) < 0.001f));
            // A car's y is -0.7110262 less a whole number of 0.745 steps, 0 to 19; slot 2, for
            // example, gives -2.2010262.
            var slot = (-0.7110262f - at.y) / 0.745f;
            Assert.InRange(slot, -0.001f, 19.001f);
            Assert.Equal(System.Math.Round(slot), slot, 3);
        }
        for (var i = 1; i <= 3; i++)
        {
            var oil = At("oil" + i);
            foreach (var other in Enumerable.Range(1, 6).Select(n => "car" + n).Concat(Enumerable.Range(1, i - 1).Select(n => "oil" + n)))
            {
                var at = At(other);
                // Each oil keeps more than 0.8 in x or 0.6 in y away from every car and every
                // earlier oil.
                Assert.False(System.Math.Abs(oil.x - at.x) <= 0.8f && System.Math.Abs(oil.y - at.y) <= 0.6f, "oil" + i + " inside " + other);
            }
        }
    }

    private static string Places()
    {
        // Joining the nine places into one string lets a single assertion compare two layouts.
        return string.Join(" ", new[] { "car1", "car2", "car3", "car4", "car5", "car6", "oil1", "oil2", "oil3" }.Select(name => At(name)));
    }

    [Fact]
    public void BackgroundSlidesWhileRunningAndReturnsAtGameOver()
    {
        StartGame("vodka");
        // The background stays at x 0 for these 466 frames and then starts sliding, until the
        // clock runs out 200 frames later.
        Run("hold button_forward 66", "wait 400");
        Assert.Equal(0, At("background_over1").x);
        Run("wait 30");
        Assert.NotEqual(0, At("background_over1").x);
        Run("wait 200");
        Assert.Equal("You ran out of time!", Get<TextMesh>("game_over_reason").text);
        Assert.Equal(0, At("background_over1").x);
    }
}
