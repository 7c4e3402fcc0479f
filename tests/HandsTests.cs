/*
 * Plays the level past its tutorial and checks the item chain that the two players' hands take
 * part in. Items are harvested at the Tree and the OreRock, carried and dropped, worked at
 * stations, swapped through tubes, given to bridge builders and laid on the bridge. Play.Give can
 * put a copy of a prefab at a player's hands so that a check can skip the earlier steps.
 * Engine.Step is called directly where a check needs a frame with a chosen number of physics
 * steps, as the test names show.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Harvesting, picking up and eating, and what each player's hands do with the carried item.
/// </summary>
public class HandsTests
{
    [Fact]
    public void HoldingHarvestAtTheTreeFillsTheBarAndSpawnsWood()
    {
        Play.Level();
        Harvesting tree = Play.Find("Tree").GetComponent<Harvesting>();
        // Fifty frames are one second. The bar is checked to one decimal, so any fill from 0.45 to
        // 0.55 passes.
        Play.Lines("Harvest1 *50");
        Assert.Equal(0.5f, tree.harvestBar.fillAmount, 1);
        // Play.Until fails after 1000 frames if the wood never appears.
        Play.Until("Harvest1", () => Play.Find("Wood(Clone)") != null);
        Assert.Equal(new Vector3(-6, 0, -1.5f), Play.Find("Wood(Clone)").transform.position);
    }

    [Fact]
    public void LettingGoOrLeavingTheNodeResetsTheHarvest()
    {
        Play.Level();
        Harvesting rock = Play.Find("OreRock").GetComponent<Harvesting>();
        // Two empty frames after letting go must bring the timer back to 0.
        Play.Lines("Harvest2 *50", "", "");
        Assert.Equal(0, rock.currentHarvestTimer);
        Play.Lines("Harvest2 *50");
        Input.Set(new string[0], null);
        // A release seen on a frame with no physics step must still end the harvest.
        Engine.Step(0);
        Play.Lines("");
        Assert.False(rock.harvesting);

        Play.Lines("Harvest2 *10");
        // Walking away while still holding Harvest2 must stop the harvest, and holding it for 100
        // more frames away from the rock must spawn no metal.
        Play.Until("Harvest2 Vertical2=1", () => !rock.harvesting);
        Play.Lines("Harvest2 *100");
        Assert.Null(Play.Find("Metal(Clone)"));
    }

    [Fact]
    public void FireOnAnItemCarriesItAndTheSamePressDoesNotDropIt()
    {
        Play.Level();
        ResourcePickUp hands = Play.Find("PickUpPlayerOne").GetComponent<ResourcePickUp>();
        Play.Lines("Harvest1 *101", "", "Fire1", "");
        Transform wood = Play.Find("Wood(Clone)").transform;
        Assert.Contains("play Pick", Play.trace.ToString());
        // The wood must follow the hands through 20 frames of walking, with the wood UI shown
        // while it is carried.
        Play.Lines("*13", "Fire1", "*20", "Vertical=1 *20");
        Assert.Equal(hands.transform.position, wood.position);
        Assert.True(hands.woodUI.activeSelf);

        // This press drops the wood. After the walk it lies one unit below the hands' height, more
        // than a unit behind them, and the wood UI is hidden.
        Play.Lines("Fire1", "Vertical=1 *20");
        Assert.Equal(hands.transform.position.y - 1, wood.position.y);
        Assert.True(hands.transform.position.z > wood.position.z + 1);
        Assert.False(hands.woodUI.activeSelf);
    }

    [Fact]
    public void BatteriesNeedEmptyHandsAndCarrotsAreFoodOnlyForPlayerTwo()
    {
        Play.Level();
        PlayerController one = Play.Find("PlayerOne").GetComponent<PlayerController>();
        PlayerController2 two = Play.Find("PlayerTwo").GetComponent<PlayerController2>();
        // The carrot starts at player one's hands, so the first Fire1 picks it up.
        GameObject carrot = Play.Give(Play.Find("Carrot"), "PickUpPlayerOne");
        one.currentStamina = 10;
        two.currentStamina = 10;
        Play.Lines("Fire1", "*20");
        Play.Until("Vertical=1 Vertical2=1", () => one.transform.position.z > 2.5f);
        Assert.Equal(Play.Find("PickUpPlayerOne").transform.position, carrot.transform.position);

        // With the carrot in hand, Fire1 leaves the Battery in place and stamina is not refilled.
        // Fire2 removes the carrot and gives player two 60, the value the stamina bar divides by.
        Play.Lines("Fire1 Fire2", "");
        Assert.NotNull(Play.Find("Battery"));
        Assert.True(one.currentStamina < 10);
        Assert.Null(Play.Find("Carrot"));
        Assert.Equal(60, two.currentStamina, 1);
        Assert.Contains("play Eat", Play.trace.ToString());
    }

    [Fact]
    public void APressIsEatenOnceByTheNextPhysicsStepOfAnyFrame()
    {
        Play.Level();
        Play.Until("Vertical=1 Vertical2=1", () => Play.Find("PlayerOne").transform.position.z > 2.5f);
        Input.Set(new[] { "Fire1" }, null);
        // Fire1 is pressed on a frame with no physics step. The battery must still be gone after
        // the next frame.
        Engine.Step(0);
        Play.Lines("");
        Assert.Null(Play.Find("Battery"));

        Input.Set(new[] { "Fire2" }, null);
        // Fire2 is held through a frame with two physics steps and released over two more. The
        // carrot is eaten, and the single Eat in the trace shows the press acted only once.
        Engine.Step(2);
        Input.Set(new string[0], null);
        Engine.Step(2);
        Assert.Null(Play.Find("Carrot"));
        Assert.Single(Regex.Matches(Play.trace.ToString(), "play Eat"));
    }

    [Fact]
    public void StationsTakeAPressMadeOnAFrameWithoutAPhysicsStep()
    {
        Play.Level();
        Play.Give(Play.Find("Tree").GetComponent<Harvesting>().harvestResource, "PickUpPlayerOne");
        Play.Give(Play.Find("OreRock").GetComponent<Harvesting>().harvestResource, "PickUpPlayerTwo");
        Play.Lines("Fire1 Fire2", "*20");
        Play.Until("Vertical=1 Vertical2=1", () => Play.Find("PlayerOne").transform.position.z > 6);
        Input.Set(new[] { "Fire1", "Fire2" }, null);
        // Both presses land on a frame with no physics step, and each station must still turn its
        // raw item into the worked one on the frame after.
        Engine.Step(0);
        Play.Lines("");
        Assert.Null(Play.Find("Wood(Clone)"));
        Assert.Null(Play.Find("Metal(Clone)"));
        Assert.NotNull(Play.Find("WorkedWood(Clone)"));
        Assert.NotNull(Play.Find("WorkedMetal(Clone)"));
    }

    [Fact]
    public void PlayerOneTurnsWoodIntoAWorkedPieceAtTheWoodStation()
    {
        Play.Level();
        Play.Lines("Harvest1 *101", "", "Fire1", "*20");
        Play.Until("Vertical=1", () => Play.Find("PlayerOne").transform.position.z > 6);
        Play.Lines("Fire1", "");
        Assert.Null(Play.Find("Wood(Clone)"));
        Assert.Equal(new Vector3(-6, 0, 7.5f), Play.Find("WorkedWood(Clone)").transform.position);
    }

    [Fact]
    public void PlayerTwoTurnsOreIntoAnIngotAndSendsItThroughTubeTwo()
    {
        Play.Level();
        Play.Lines("Harvest2 *101", "", "Fire2", "*20");
        Play.Until("Vertical2=1", () => Play.Find("PlayerTwo").transform.position.z > 6);
        // The first Fire2 works the ore, and the second picks up the ingot that comes out.
        Play.Lines("Fire2", "", "Fire2", "*20");
        Assert.Null(Play.Find("Metal(Clone)"));
        Play.Until("Vertical2=1", () => Play.Find("PlayerTwo").transform.position.z > 18);
        Play.Lines("Fire2", "");
        // Sent through tube two, the ingot lands at x = -8 on player one's side, where player one
        // starts at x = -6. This is the mirror of the next test.
        Assert.Equal(new Vector3(-8, 2.3f, 18), Play.Find("WorkedMetal(Clone)").transform.position);
    }

    [Fact]
    public void AnItemSentThroughTubeOneLandsAboveTubeTwo()
    {
        Play.Level();
        Play.Until("Vertical=1", () => Play.Find("PlayerOne").transform.position.z > 18);
        Play.Give(Play.Find("PickUpPlayerOne").GetComponent<ResourcePickUp>().metalIngot, "PickUpPlayerOne");
        Play.Lines("Fire1", "*20", "Fire1", "");
        Assert.Equal(new Vector3(8, 2.3f, 18), Play.Find("WorkedMetal(Clone)").transform.position);
    }

    [Fact]
    public void ABuilderStoresTheFirstMaterialAndTheSecondCompletesAPiece()
    {
        Play.Level();
        ResourcePickUp hands = Play.Find("PickUpPlayerOne").GetComponent<ResourcePickUp>();
        BridgeBuilders builder = Play.Find("BridgeBuilderLeft").GetComponent<BridgeBuilders>();
        Play.Until("Vertical=1", () => hands.transform.position.z > 12);
        Play.Give(hands.woodPlench, "PickUpPlayerOne");
        // The first Fire1 picks up the plank and the second gives it to the builder. The builder
        // keeps the wood and consumes the plank, but no piece appears yet.
        Play.Lines("Fire1", "*20", "Fire1", "");
        Assert.True(builder.hasWood);
        Assert.Null(Play.Find("WorkedWood(Clone)"));
        Assert.Null(Play.Find("BridgePiece(Clone)"));

        Play.Give(hands.metalIngot, "PickUpPlayerOne");
        // Once the metal arrives, both flags clear and a BridgePiece appears.
        Play.Lines("", "Fire1", "*20", "Fire1", "");
        Assert.False(builder.hasWood);
        Assert.False(builder.hasMetal);
        Assert.Equal(new Vector3(-6, 0, 13.5f), Play.Find("BridgePiece(Clone)").transform.position);
    }

    [Fact]
    public void ABridgePieceOnTheBrokenBridgeShowsTheFixedOne()
    {
        Play.Level();
        BridgeScript bridge = Play.Find("Bridge").GetComponent<BridgeScript>();
        Play.Give(Play.Find("PickUpPlayerOne").GetComponent<ResourcePickUp>().bridge, "PickUpPlayerOne");
        Play.Lines("Fire1", "*20");
        Play.Until("Vertical=1", () => Play.Find("PlayerOne").transform.position.z > 24);
        Play.Lines("Fire1", "");
        Assert.False(bridge.brokenBridge.activeSelf);
        Assert.True(bridge.fixedBridge.activeSelf);
        // The piece laid on the bridge is consumed.
        Assert.Null(Play.Find("BridgePiece(Clone)"));
    }
}
