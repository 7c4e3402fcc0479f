/*
 * Builds each scene author's script on a bare object with no scene loaded and checks what that
 * script does over a count of held frames. Play.Fresh resets the engine and the trace first. Input
 * lines then move time on a frame at a time, and the assertions read back transforms, fields and
 * the trace.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scripts that a scene author puts on an object of their own: each on a fresh object, stepped
/// frame by frame.
/// </summary>
public class ComponentTests
{
    [Fact]
    public void CharacterMovementWalksWalkSpeedUnitsASecondAndFacesItsHeading()
    {
        // Fresh has no camera and no level, so the walker is the only scripted object.
        Play.Fresh();
        GameObject walker = new GameObject("Walker");
        walker.AddComponent<Rigidbody>();
        walker.AddComponent<CharacterMovement>().walkSpeed = 5;
        // Fifty frames of 0.02 s make one second. A walkSpeed of 5 should then give 5 units on x
        // and -5 on z, so each axis moves at full speed and the diagonal is not scaled down.
        Play.Lines("Horizontal=1 Vertical=-1 *50");
        Assert.Equal(5, walker.transform.position.x, 3);
        Assert.Equal(-5, walker.transform.position.z, 3);
        // Heading (1, -1) faces (0.707, 0, -0.707), so forward.z equals minus forward.x.
        Assert.Equal(-walker.transform.forward.x, walker.transform.forward.z, 3);
    }

    [Fact]
    public void PlaySoundPlaysTheClipWhoseNameStartsWithTheGivenName()
    {
        Play.Level();
        AudioManager audioManager = Object.FindObjectOfType<AudioManager>();
        audioManager.PlaySound("Char");
        Assert.Equal("Charge", audioManager.source.clip.name);
        audioManager.PlaySound("Music");
        // Asking for Music leaves the clip as Charge, and the trace still ends with Charge's play.
        // So that call neither switches the clip nor plays another one.
        Assert.Equal("Charge", audioManager.source.clip.name);
        // The carriage returns are stripped so the match holds under either newline convention.
        Assert.EndsWith("play Charge\n", Play.trace.ToString().Replace("\r", ""));
    }

    [Fact]
    public void LookAtTurnsTheObjectToTheMainCamera()
    {
        Play.Level();
        Transform bar = Play.Find("StaminaBarPlayerOne").transform;
        Vector3 toCamera = (Camera.main.transform.position - bar.position).normalized;
        // Both vectors are compared as their two-decimal strings, so float rounding below 0.005
        // cannot fail the check.
        Assert.Equal(toCamera.ToString(), bar.forward.ToString());
    }

    [Fact]
    public void HoldingSpaceFillsTheBarAndLogsHarvestedEachMaxHarvestTime()
    {
        Play.Fresh();
        Testing testing = new GameObject("Trial").AddComponent<Testing>();
        testing.harvestBar = testing.gameObject.AddComponent<Image>();
        testing.maxHarvestTime = 1;
        Play.Lines("Space *25");
        // 0.48 is 24 counted frames of 0.02 s over a maxHarvestTime of 1, which is one frame fewer
        // than the 25 held.
        Assert.Equal(0.48f, testing.harvestBar.fillAmount, 2);
        Play.Lines("Space *26");
        Assert.Contains("] Harvested", Play.trace.ToString());
        // One frame with Space released must set the timer back to 0.
        Play.Lines("");
        Assert.Equal(0, testing.currentHarvestTimer);
    }

    [Fact]
    public void EachInputActionMessageLogsItsLine()
    {
        Play.Fresh();
        GameObject player = new GameObject("Player");
        player.AddComponent<TestMovement>();
        player.SendMessage("OnMove");
        player.SendMessage("OnHarvest");
        player.SendMessage("OnPickup");
        // No frame has been played yet, so each logged line carries the prefix [0]. The lines must
        // match exactly and in the order the messages were sent.
        Assert.Equal("[0] Mofds\n[0] Moffdsds\n[0] Moffdsafdsds\n", Play.trace.ToString().Replace("\r", ""));
    }
}
