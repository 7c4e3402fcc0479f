/*
 * Loads the level scene and checks the tutorial gate, how each player walks and spends stamina,
 * the battery refill and the two-stage ending. Play.Level starts past the tutorial: 101 frames,
 * then a Harvest1 press, then a release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The level's tutorial gate, the two players' movement and stamina, and the ending.
/// </summary>
public class LevelTests
{
    [Fact]
    public void TheTutorialHoldsTimeForTwoRealSecondsThenAHarvestPressEndsIt()
    {
        Play.Fresh();
        // Outside a frame, LoadScene builds the scene at once, so Find works on the next line.
        SceneManager.LoadScene(1);
        GameObject screen = Play.Find("TutorialScreen");
        // A press on the second frame is ignored. The tutorial holds timeScale at 0 until two real
        // seconds pass.
        Play.Lines("", "Harvest1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(screen.activeSelf);

        // A hundred frames of 0.02 s real time make two seconds, after which any harvest press
        // closes the screen and restores time.
        Play.Lines("*100", "Harvest2");
        Assert.False(screen.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayerOneWalksTurnsAndDrainsStaminaWhilePlayerTwoStands()
    {
        Play.Level();
        PlayerController one = Play.Find("PlayerOne").GetComponent<PlayerController>();
        Transform two = Play.Find("PlayerTwo").transform;
        float stamina = one.currentStamina;
        Play.Lines("Horizontal=1 *50");
        Assert.Equal(4.5f, one.Movementspeed, 3);
        Assert.True(one.transform.position.x > -2);
        Assert.Equal(1, one.transform.forward.x, 3);
        // One second of walking costs 3 stamina, and the bar shows stamina over 60.
        Assert.Equal(stamina - 3, one.currentStamina, 2);
        Assert.Equal((stamina - 3) / 60, one.staminaBar.fillAmount, 2);
        Assert.Equal(new Vector3(6, 0, 0), two.position);

        Play.Lines("*50");
        Assert.Equal(0, one.Movementspeed);
        // One more second standing costs only 1, so the total loss is 4.
        Assert.Equal(stamina - 4, one.currentStamina, 2);
    }

    [Fact]
    public void PlayerTwoWalksOnItsOwnAxes()
    {
        Play.Level();
        PlayerController2 two = Play.Find("PlayerTwo").GetComponent<PlayerController2>();
        float stamina = two.currentStamina;
        Play.Lines("Vertical2=-1 *50");
        Assert.True(two.transform.position.z < -3);
        Assert.Equal(-1, two.transform.forward.z, 3);
        Assert.Equal(stamina - 3, two.currentStamina, 2);
        Assert.Equal(new Vector3(-6, 0, 0), Play.Find("PlayerOne").transform.position);
    }

    [Fact]
    public void RunningOutHalvesTheSpeedsAndEatingABatteryDoublesThemBack()
    {
        Play.Level();
        PlayerController one = Play.Find("PlayerOne").GetComponent<PlayerController>();
        one.currentStamina = 0.5f;
        // Ten frames are 0.2 s, which costs 0.6 at 3 a second. That is more than the 0.5 left, so
        // the speeds are halved to 2 and 3.
        Play.Lines("Vertical=1 *10");
        Assert.Equal(2, one.movementStart);
        Assert.Equal(3, one.MovementspeedMax);

        Play.Until("Vertical=1", () => one.transform.position.z > 2.5f);
        Play.Lines("Fire1", "");
        Assert.Null(Play.Find("Battery"));
        Assert.Equal(60, one.currentStamina, 1);
        // The battery sets stamina to 60 and doubles the speeds back, to 4 and 6.
        Assert.Equal(4, one.movementStart);
        Assert.Equal(6, one.MovementspeedMax);
        Assert.Contains("play Charge", Play.trace.ToString());
    }

    [Fact]
    public void BothPlayersInTheirGoalsShowHeartsThenTheEndAndOptionsGoesBackToTheMenu()
    {
        Play.Level();
        CheckEnd end = Play.Find("Ending").GetComponent<CheckEnd>();
        Play.Until("Vertical=1 Vertical2=1", () => Play.Find("PlayerOne").transform.position.z > 29.5f);
        Play.Lines("");
        Assert.True(end.hearts.activeSelf);
        Assert.False(end.endImage.activeSelf);

        // The first options press does not leave the Ending, and the end image is still hidden 140
        // frames later.
        Play.Lines("options", "*140");
        Assert.NotNull(Play.Find("Ending"));
        Assert.False(end.endImage.activeSelf);
        Play.Lines("*10");
        // The end image appears within the next 10 frames, and a further options press loads the
        // menu.
        Assert.True(end.endImage.activeSelf);
        Play.Lines("options");
        Assert.NotNull(Play.Find("Menu"));
    }
}
