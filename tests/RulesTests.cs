/*
 * Calls the scripts of a started level directly, alongside the host commands. It checks drink
 * counting by difficulty, the forbidden areas for beer, achievements and records at game over,
 * throttle and steering input, oil skids and trigger contacts. Press and EndWith set input and
 * game state by hand. Printed captures only what one call prints, so each check sees just that
 * call's output.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, through the scripts of a running game level.
public class RulesTests : Play
{
    /// <summary>
    /// Looked up afresh on each use, so it finds the car of whichever level is loaded at the time.
    /// </summary>
    private static car Car { get { return Get<car>("car"); } }

    // the mouse held on the UI object NAME, or on nothing, as GameController reads it this frame
    private static void Press(string name)
    {
        // The fake mouse is held over the object's screen point, found through the UI camera, and
        // GameController reads it once. A null name leaves the mouse up at the origin.
        Input.mouseHeld = name != null;
        Input.mousePosition = name == null ? Vector3.zero : Get<Camera>("ui_camera").WorldToScreenPoint(At(name));
        Controller.GetTouch();
        // The mouse is released right after the read, so the press does not carry over into later
        // frames.
        Input.mouseHeld = false;
    }

    [Fact]
    public void DrinksCountOnceThreeOrFiveTimes()
    {
        StartGame("wine");
        // Wine counts each drink once, beer three times and vodka five times. The one drink taken
        // is kept across startGame, so it reads as 1, then 3, then 5.
        Assert.Equal(0, Controller.getBeerWithDifficulty());
        Controller.increaseBeer();
        Assert.Equal(1, Controller.getBeerWithDifficulty());
        Controller.startGame("beer");
        Assert.Equal(3, Controller.getBeerWithDifficulty());
        Controller.startGame("vodka");
        Assert.Equal(5, Controller.getBeerWithDifficulty());
    }

    [Fact]
    public void BeerIsAllowedOnlyOutsideEveryForbiddenArea()
    {
        Run("tap button_play");
        // Cleared first, so only the two areas set here apply.
        Controller.clearForbiddenArea();
        // Areas are given as x from, x to, y from, y to, and their edges count as inside. So (2,
        // 1), the corner of the first area, is refused, while points 0.1 outside any edge are
        // allowed.
        Controller.setForbiddenArea(0, 2, 0, 1);
        Controller.setForbiddenArea(5, 6, 5, 6);
        Assert.False(Controller.isBeerAllowed(1, 0.5f));
        Assert.False(Controller.isBeerAllowed(2, 1));
        Assert.False(Controller.isBeerAllowed(5.5f, 5.5f));
        Assert.True(Controller.isBeerAllowed(-0.1f, 0.5f));
        Assert.True(Controller.isBeerAllowed(2.1f, 0.5f));
        Assert.True(Controller.isBeerAllowed(1, -0.1f));
        Assert.True(Controller.isBeerAllowed(1, 1.1f));
    }

    // a new game with that drink, drinks taken, ended for the reason
    private string EndWith(string drink, int drinks, string reason)
    {
        // Resetting before each start drops the earlier game's drinks, so the game ends with
        // exactly the given count.
        Controller.reset();
        Controller.startGame(drink);
        for (var i = 0; i < drinks; i++)
        {
            Controller.increaseBeer();
        }
        // Only gameOver's output is captured, so the result holds just the achievements of this
        // ending.
        return Printed(() => Controller.gameOver(reason));
    }

    [Fact]
    public void AchievementsAndRecordsComeAtTheirThresholds()
    {
        StartGame("wine");
        // The thresholds are 15 wine for wine_1, 10 beer for beer_1 and 5 vodka for vodka_1; 4
        // vodka is not enough. A car ending with no drinks gives sober.
        var earned = EndWith("wine", 15, "timeout");
        Assert.Contains("achievement wine_1", earned);
        Assert.DoesNotContain("wine_2", earned);
        Assert.DoesNotContain("sober", earned);
        earned = EndWith("beer", 10, "timeout");
        Assert.Contains("achievement beer_1", earned);
        Assert.DoesNotContain("beer_2", earned);
        Assert.Contains("achievement vodka_1", EndWith("vodka", 5, "timeout"));
        Assert.DoesNotContain("vodka_1", EndWith("vodka", 4, "timeout"));
        Assert.Contains("achievement sober", EndWith("wine", 0, "car"));
        // Records keep each drink's best count, so the last wine game, with 0 drinks, leaves the
        // wine record at 15.
        Assert.Equal("Your record is 15 wine.", Get<TextMesh>("highscore_text").text);
        Assert.Equal("15", Get<TextMesh>("record_text_wine").text);
        Assert.Equal("10", Get<TextMesh>("record_text_beer").text);
        Assert.Equal("5", Get<TextMesh>("record_text_vodka").text);
    }

    [Fact]
    public void ThrottleRampsStaysWithinOneAndEasesBack()
    {
        StartGame("wine");
        Press("button_forward");
        // Each getThrottle call steps toward the pressed direction by deltaTime times 1.5 and
        // stops at 1 or -1. Fifty more calls are enough to reach the limit.
        Assert.Equal(Time.deltaTime * 1.5f, Car.getThrottle(), 5);
        for (var i = 0; i < 50; i++)
        {
            Car.getThrottle();
        }
        Assert.Equal(1, Car.getThrottle());
        Press(null);
        // Once released, the throttle eases back toward 0 by the same step, so the first call
        // gives 1 minus one step.
        Assert.Equal(1 - Time.deltaTime * 1.5f, Car.getThrottle(), 5);
        for (var i = 0; i < 50; i++)
        {
            Car.getThrottle();
        }
        Assert.Equal(0, Car.getThrottle());
        Press("button_backward");
        for (var i = 0; i < 50; i++)
        {
            Car.getThrottle();
        }
        Assert.Equal(-1, Car.getThrottle());
    }

    [Fact]
    public void SteeringComesFromButtonsKeysAndTiltOnlyWhenOn()
    {
        StartGame("wine");
        Press("button_left");
        Assert.Equal(-1, Car.getSteering());
        Press(null);
        // Arrow keys are read by the car itself, not through Press.
        Input.keys.Add(KeyCode.RightArrow);
        Assert.Equal(1, Car.getSteering());
        Input.keys.Clear();
        // Steering by rotation was never turned on in this test, so tilting around
        // setDeviceRotation must leave steering at 0.
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Car.setDeviceRotation();
        Input.acceleration = Vector3.zero;
        Assert.Equal(0, Car.getSteering());
    }

    [Fact]
    public void OilIsIgnoredWhileASkidRuns()
    {
        StartGame("wine");
        Assert.Contains("sound oil1", Printed(() => Car.triggerOil("oil1")));
        // The skid is still running after the wait, so a second oil prints nothing and leaves the
        // timer unchanged.
        Run("wait 10");
        var timer = Car.getOilTimer();
        Assert.Equal("", Printed(() => Car.triggerOil("oil3")));
        Assert.Equal(timer, Car.getOilTimer());
    }

    [Fact]
    public void EachContactDoesItsOwnThingAndNothingElse()
    {
        StartGame("wine");
        var contact = Get<collider>("car");
        // Contacts are sent straight to the trigger handler. Oil sets the timer to 1, and beer
        // counts one drink without ending the game.
        Assert.Equal("sound oil2, volume 1", Printed(() => contact.OnTriggerEnter2D(Get<Collider2D>("oil2"))).Trim());
        Assert.Equal(1, Car.getOilTimer());
        Assert.Equal("sound beer, volume 1", Printed(() => contact.OnTriggerEnter2D(Get<Collider2D>("beer"))).Trim());
        Assert.Equal(1, Controller.getBeer());
        Assert.Equal("running", Controller.getGameState());
        // A crash into another car ends the game with its reason. It prints that car's sound but
        // no game over sound, and it adds no drink.
        var crash = Printed(() => contact.OnTriggerEnter2D(Get<Collider2D>("car5")));
        Assert.Contains("sound car5", crash);
        Assert.DoesNotContain("sound game_over", crash);
        Assert.Equal("You crashed into a car!", Get<TextMesh>("game_over_reason").text);
        Assert.Equal(1, Controller.getBeer());
    }
}
