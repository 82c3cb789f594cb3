using System.Linq;
using UnityEngine;
using Xunit;

// Level 1, the game, reached from the start's menu.
public class GameTests : HostTest
{
    /// <summary>
    /// The CameraController on the object named CamPos; Get throws a NullReferenceException when no
    /// object has that name, so this is read only once level 1 is loaded.
    /// </summary>
    static CameraController Controller => Get<CameraController>("CamPos");

    static Rigidbody Body(string name) => Get<Rigidbody>(name);

    /// <summary>
    /// Each game test starts here: it loads level 0, clicks the named menu button, then waits one
    /// short step, after which the test expects level 1 to be loaded.
    /// </summary>
    static void Play(string button)
    {
        Host.LoadLevel(0);
        Run("click " + button + "\nwait 0.02");
    }

    [Fact]
    public void PlayButtonsStoreWithPCAndTheGameReadsTheNames()
    {
        PlayerPrefs.SetString("Player1Name", "Ann");
        PlayerPrefs.SetString("Player2Name", "Bob");
        // Language 1 is Russian, so the computer's name below is "Компьютер"; with no language
        // set, the later test reads "Computer".
        PlayerPrefs.SetInt("Language", 1);
        Play("Button With Computer");
        Assert.Equal(1, PlayerPrefs.GetInt("WithPC"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Controller.WithPC);
        Assert.Equal("Ann", Controller.Player1Name);
        Assert.Equal("Компьютер", Controller.Player2Name);

        // Escape leaves the game for the menu, and the second menu button then rewrites WithPC to
        // 0, so the second name comes from the stored "Bob" instead.
        Run("key Escape");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("Button Two Players"));

        Run("click Button Two Players\nwait 0.02");
        Assert.Equal(0, PlayerPrefs.GetInt("WithPC"));
        Assert.False(Controller.WithPC);
        Assert.Equal("Bob", Controller.Player2Name);
    }

    [Fact]
    public void InterfaceShowsNamesScoresTurnAndPower()
    {
        Play("Button Two Players");
        Run("scroll -0.5\nwait 1");

        string listing = Host.Listing();
        Assert.Contains("text \"Player 1\" at (355, 560) MiddleRight", listing);
        Assert.Contains("text \"Player 2\" at (445, 560) MiddleLeft", listing);
        Assert.Contains("text \"0\" at (360, 528) MiddleCenter", listing);
        Assert.Contains("texture MoveTexture at (357, 556, 10, 10) RGBA(1, 1, 1, 1)", listing);
        Assert.Contains("texture ForceFG at (263, 37, 136, 16)", listing);
    }

    [Fact]
    public void MouseAimsTheCueAndTheLeftButtonStrikes()
    {
        Play("Button Two Players");
        Run("move 1 0");
        // One unit of horizontal mouse movement turns CamPos about y; the angle is compared to two
        // decimal places.
        Assert.Equal(105f, GameObject.Find("CamPos").transform.localEulerAngles.y, 2);

        Run("drag 1 0\nscroll -1\nwait 1");
        var cue = GameObject.Find("Cue").transform;
        Assert.Equal(new Vector3(0.1f, 0, 1.4f).ToString(), cue.localPosition.ToString());
        // The aim is read before the stroke because the stroke destroys the cue, as the assertions
        // below check.
        var aim = cue.right;

        Run("press 0");
        var velocity = Body("Ball Main").velocity;
        // Speed is compared to three decimals, and the direction only has to lie within a dot
        // product of 0.9 of the cue's right axis.
        Assert.Equal(8.4f * 0.96f, velocity.magnitude, 3);
        Assert.True(Vector3.Dot(velocity.normalized, aim) > 0.9f);
        Assert.Null(GameObject.Find("Cue"));
        Assert.False(Controller.Textures[1].enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Turns"));
    }

    [Fact]
    public void PocketedBallScoresAndKeepsTheTurnElseTheTurnPasses()
    {
        Play("Button Two Players");
        // The trigger command stands for the ball entering the pocket; the pocketed ball scores
        // and is removed, and WhoseTurn stays false, so the first player keeps the turn and gets
        // the cue back.
        Run("press 0\ntrigger Pocket 2, Ball 3\nwait 2");
        Assert.Equal(1, Controller.Player1Score);
        Assert.Null(GameObject.Find("Ball 3"));
        Assert.Equal(1, PlayerPrefs.GetInt("BallsInPocket"));
        Assert.False(Controller.WhoseTurn);
        Assert.NotNull(GameObject.Find("Cue"));

        // A stroke that pockets nothing passes the turn some time between one and two seconds
        // later, and the turn marker moves from x 357 to 433.
        Run("press 0\nwait 1");
        Assert.False(Controller.WhoseTurn);
        Run("wait 1");
        Assert.True(Controller.WhoseTurn);
        Assert.Contains("texture MoveTexture at (433, 556, 10, 10) RGBA(1, 1, 1, 1)", Host.Listing());
    }

    [Fact]
    public void CueBallInAPocketIsPlacedOnFreeCloth()
    {
        Play("Button Two Players");
        // Pocketing the cue ball opens placement, with a table camera and a placement marker whose
        // light starts orange and turns green after two seconds.
        Run("point 400 300\npress 0\ntrigger Pocket 1, Ball Main");
        Assert.NotNull(GameObject.Find("TableCamera"));
        Assert.Null(GameObject.Find("Cue"));
        var light = GameObject.Find("PlaceTarget(Clone)").transform.FindChild("Graphics").GetComponent<Light>();
        Assert.Equal(new Color(1, 0.5f, 0, 1), light.color);

        Run("wait 2");
        Assert.Equal(Color.green, light.color);
        // Red marks a spot where the ball may not go, and a press there leaves placement open;
        // back at the centre, a press puts the ball at (0, 0.3, 0) and ends placement.
        Run("point 600 339\nwait 0.02");
        Assert.Equal(Color.red, light.color);
        Run("point 400 300\nwait 0.02\npoint 400 140\nwait 0.02");
        Assert.Equal(Color.red, light.color);
        Run("press 0");
        Assert.NotNull(GameObject.Find("TableCamera"));

        Run("point 400 300\nwait 0.02\npress 0");
        Assert.Equal(new Vector3(0, 0.3f, 0).ToString(), GameObject.Find("Ball Main").transform.position.ToString());
        Assert.Null(GameObject.Find("TableCamera"));
        Assert.Null(GameObject.Find("PlaceTarget(Clone)"));
        Assert.NotNull(GameObject.Find("Cue"));
    }

    [Fact]
    public void ComputerPlacesTheCueBallThenStrikesAtARandomBall()
    {
        Play("Button With Computer");
        Assert.Equal("Computer", Controller.Player2Name);
        Run("press 0\ntrigger Pocket 1, Ball Main\nwait 2");
        Assert.True(Controller.WhoseTurn);

        // Frames are stepped one at a time, at most 100 of them, so the test fails instead of
        // hanging if the computer never strikes.
        for (int frame = 0; frame < 100 && !Controller._ballPushed; frame++)
            Host.Frame();
        Assert.Null(GameObject.Find("TableCamera"));
        Assert.Null(GameObject.Find("Cue"));
        // The ball the computer picked is taken from the last console line starting with "Ball ",
        // and the stroke must head towards it.
        string picked = Output.Split('\n').Select(l => l.Trim()).Last(l => l.StartsWith("Ball "));
        var ball = GameObject.Find("Ball Main").transform.position;
        Assert.Equal(-6f, ball.x, 0);
        var towards = (GameObject.Find(picked).transform.position - ball).normalized;
        Assert.True(Vector3.Dot(Body("Ball Main").velocity.normalized, towards) > 0.9f);
    }

    [Fact]
    public void MatchEndsWhenTheLeadCannotBeCaughtAndShowsTheResults()
    {
        Play("Button Two Players");
        // Seven balls leave the match open; the eighth of the fifteen leaves only seven for the
        // other player, so the lead can no longer be caught.
        for (int ball = 1; ball <= 7; ball++)
            Run("trigger Pocket 1, Ball " + ball);
        Assert.False(Controller.GameEnded);
        Run("trigger Pocket 1, Ball 8\nwait 0.02");
        Assert.True(Controller.GameEnded);
        string listing = Host.Listing();
        Assert.Contains("text \"Player 1 win!\"", listing);
        // The expected text contains a backslash and an n, not a line break, so it matches the
        // results text only as the listing writes it.
        Assert.Contains("text \"Player 1 score: 8\\nPlayer 2 score: 0\"", listing);
        Assert.Equal(1, PlayerPrefs.GetInt("Wins"));

        // Replay reloads level 1 with the scores reset and all balls back.
        Run("click Button Replay(Clone)\nwait 0.02");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, Controller.Player1Score);
        Assert.NotNull(GameObject.Find("Ball 8"));

        PlayerPrefs.SetInt("Language", 1);
        // Holding C and pressing 2 makes the second player win with all 15 balls; the language set
        // just before gives Russian results, and the first player's Loses count goes to 1.
        Run("key C 2\nwait 0.02");
        Assert.Contains("text \"Player 2 победил!\"", Host.Listing());
        Assert.Contains("Счёт Player 2: 15", Host.Listing());
        Assert.Equal(1, PlayerPrefs.GetInt("Loses"));
        Run("click Button Menu(Clone)");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void AchievementsOpenAtTheirCountsAndShowInTheMenu()
    {
        // Both counters start one short of their thresholds, and Ach1 is already earned, so its
        // popup does not appear; a single stroke and pocket then earn Ach2 (10 strokes) and Ach11,
        // but not Ach3 or Ach12.
        PlayerPrefs.SetInt("Turns", 9);
        PlayerPrefs.SetInt("BallsInPocket", 49);
        PlayerPrefs.SetInt("Ach1", 1);
        Play("Button Two Players");
        Assert.Null(GameObject.Find("Achievement 1"));
        Run("press 0\ntrigger Pocket 1, Ball 1\nwait 0.02");
        Assert.Equal(1, PlayerPrefs.GetInt("Ach2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ach3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ach11"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ach12"));
        Assert.Contains("text \"Achievement: 10 strokes\"", Host.Listing());
        Assert.Null(GameObject.Find("Achievement 3"));

        // Back in the menu, each earned achievement is drawn in its slot, and the third slot of
        // the first row stays closed.
        Run("key Escape\nwait 0.02");
        string listing = Host.Listing();
        Assert.Contains("draw Achievement 2 at (630, 150, 64, 64)", listing);
        Assert.Contains("draw Achievement 11 at (630, 390, 64, 64)", listing);
        Assert.Contains("draw Closed at (710, 150, 64, 64)", listing);
    }

    [Fact]
    public void CheatsWithCHeld()
    {
        Play("Button Two Players");
        Run("scroll -1\nwait 1\npress 0\nkey C S");
        Assert.Equal(0f, Body("Ball Main").velocity.magnitude);

        Run("key C I");
        Assert.Equal(0.01f, Controller._cueZ);
        Run("key C I");
        Assert.Equal(1.4f, Controller._cueZ);

        Run("key C O");
        Assert.Equal(GameObject.Find("MarkerForPlaceTarget").transform.position.ToString(), GameObject.Find("Ball 1").transform.position.ToString());
        Run("key C P");
        Assert.NotNull(GameObject.Find("TableCamera"));

        Run("key C 1");
        Assert.True(Controller.GameEnded);
        Assert.Equal(15, Controller.Player1Score);
        Assert.Null(GameObject.Find("Ball 15"));
    }

    [Fact]
    public void BallsPlayTheirImpactOnlyAgainstBalls()
    {
        Play("Button Two Players");
        // Hitting the cloth plays no ball sound; between balls, the reported values follow the
        // velocity set on Ball 1 before each collision.
        Run("collide Ball 1, Cloth");
        Assert.DoesNotContain("sound: Ball 1", Output);

        Body("Ball 1").velocity = new Vector3(30, 0, 10);
        Run("collide Ball 1, Ball 2");
        Assert.Contains("sound: Ball 1 0.3", Output);
        Assert.Contains("sound: Ball 2 0", Output);

        Body("Ball 1").velocity = new Vector3(-20, 0, -5);
        Run("collide Ball 1, Ball 2");
        Assert.Contains("sound: Ball 1 0.2", Output);
    }
}
