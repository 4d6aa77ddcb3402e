/*
 * Tests the game through Play.Open and Play.Run, checking objects in the static Engine.objects
 * list, which it finds by name. Press holds space, then lets go for one frame so the next press is
 * seen as new. Touch moves an item onto the player so the next frame's trigger check reports the
 * overlap. Every test starts with Open, which clears the scene's objects and the time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time, each from a freshly loaded scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Returns the first object with that name, or null, which is what Assert.Null uses to check
    /// removal.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
    /// <summary>
    /// Throws when no object has the name, since Find returns null.
    /// </summary>
    static Vector2 Position(string name) => Find(name).transform.position;
    static Spawner spawner => Find("spawner").GetComponent<Spawner>();
    static TerrainMover mover => Find("mover").GetComponent<TerrainMover>();

    // Without items a held space can't run into garbage.
    static void OpenEmptyRun()
    {
        Play.Open("MainScene");
        // Engine.Frame skips disabled scripts, so the spawner never gets Start or Update. The 3.1
        // s then outlasts the three-light countdown tested below.
        spawner.enabled = false;
        Play.Run(3.1f, false);
    }

    static void Press(float seconds = 0.02f)
    {
        Play.Run(seconds, true);
        Play.Run(0.02f, false);
    }

    // Puts the item on the player for a frame.
    static void Touch(string item)
    {
        // With both offsets zero the centres match, so the item's trigger box overlaps the player
        // in the next frame.
        Find(item).transform.position = Position("player");
        Play.Run(0.02f, false);
    }

    [Fact]
    public void TitleShowsTwoPagesThenLoadsMainScene()
    {
        Play.Open("StartScene");
        Press();
        Assert.Null(Find("iceCream"));
        Press(2.5f);
        Assert.Equal("page2", Find("title").GetComponent<SpriteRenderer>().sprite.name);
        Press(2.5f);
        Assert.Equal("MainScene", SceneManager.current);
    }

    [Fact]
    public void CountdownRemovesLightsThenStartsTheRun()
    {
        Play.Open("MainScene");
        Play.Run(1.1f, false);
        Assert.Null(Find("light1"));
        Play.Run(1f, false);
        Assert.Null(Find("light2"));
        Assert.NotNull(Find("light3"));
        Play.Run(1f, false);
        Assert.Null(Find("light3"));
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, Find("player").GetComponent<Rigidbody2D>().constraints);
        Assert.True(Find("background").GetComponent<BackgroundScroll>().enabled && mover.enabled && Position("ground").x < -12.1f);
    }

    [Fact]
    public void HoldingTenSecondsInTheRunQuitsAndLettingGoResets()
    {
        OpenEmptyRun();
        // Letting go for one frame breaks the hold, so 18 s of holding in two parts doesn't quit,
        // but 9 + 1.1 = 10.1 s unbroken does.
        Play.Run(9f, true);
        Play.Run(0.02f, false);
        Play.Run(9f, true);
        Assert.False(Application.quit);
        Play.Run(1.1f, true);
        Assert.True(Application.quit);
    }

    [Fact]
    public void EatingASweetRedrawsTheScoreBoard()
    {
        Play.Open("MainScene");
        Play.Run(0.02f, false);
        // The first slot is 1.4 right of scorePos at x -9, giving -7.6.
        Assert.Equal(new Vector2(-7.6f, 4f), Position("0"));
        Find("manager").GetComponent<GameManager>().score = 9;
        spawner.SpawnSweets();
        Touch("sweet");
        // The score goes from 9 to 10, so "1" is redrawn at -7.6 and "0" at -9 + 2.8 = -6.2.
        Assert.EndsWith("\n  1 -7.60, 4.00\n  0 -6.20, 4.00", Play.Show());
        Assert.Equal(-6.2f, Position("0").x, 3);
    }

    [Fact]
    public void BackgroundScrollsLeftAndSnapsBackEveryTenSeconds()
    {
        Play.Open("MainScene");
        Play.Run(8.1f, false);
        Assert.InRange(Position("background").x, -10.5f, -9.9f);
        Play.Run(5f, false);
        Assert.InRange(Position("background").x, -0.5f, 0f);
    }

    [Fact]
    public void TerrainMovesFasterWhileSpaceIsHeldUntilDestroyed()
    {
        OpenEmptyRun();
        float x = Position("ground").x;
        Play.Run(1f, false);
        Play.Run(1f, true);
        // 14.4 is 6 for the free second at piece speed 6 plus 8.4 for the held second.
        Assert.Equal(x - 14.4f, Position("ground").x, 2);
        Find("ground").GetComponent<TerrainPiece>().Destroy();
        Play.Run(1f, false);
        // A destroyed piece no longer moves, so the position is unchanged after another second.
        Assert.Equal(x - 14.4f, Position("ground").x, 2);
    }

    [Fact]
    public void TerrainPiecesSwapWhenTheLeadingTriggerPassesTheBorder()
    {
        Play.Open("MainScene");
        GameObject first = mover.terrainPlaces[0];
        Play.Run(16.2f, false);
        Assert.Same(first, mover.terrainPlaces[1]);
        Assert.NotSame(first, mover.terrainPlaces[0]);
        // The first piece has gone behind the other, about one piece length (78) right of the
        // border at -12.1.
        Assert.InRange(first.transform.position.x, 64.5f, 65.9f);
    }

    [Fact]
    public void SpawnerSendsGarbageAtOnceAndSweetsFromTwoAndAHalfSecondsTwoAtMost()
    {
        Play.Open("MainScene");
        Play.Run(0.02f, false);
        Assert.Equal(11.5f, Position("garbage").x);
        Assert.Same(mover.terrainPlaces[1].transform, Find("garbage").transform.parent);
        for (int i = 0; i < 1000; i++)
        {
            Play.Run(0.02f, false);
            // Sweet count bounds by frame: none up to frame 120, at least one from frame 225, and
            // never more than two.
            Assert.InRange(Engine.objects.Count(g => g.name == "sweet"), i < 225 ? 0 : 1, i < 120 ? 0 : 2);
        }
    }

    [Fact]
    public void SweetIsRemovedWhenEatenOrPastTheBorder()
    {
        Play.Open("MainScene");
        spawner.SpawnSweets();
        Touch("sweet");
        Assert.Null(Find("sweet"));
        spawner.SpawnSweets();
        // -12.2 is just left of the border at -12.1.
        Find("sweet").transform.position = new Vector2(-12.2f, 3f);
        Play.Run(0.02f, false);
        Assert.Null(Find("sweet"));
        Assert.Equal(0, spawner.sweetCount);
    }

    [Fact]
    public void GarbagePastTheBorderTimesTheNextAndEatenOpensTheLoseScreen()
    {
        Play.Open("MainScene");
        Play.Run(0.02f, false);
        Find("garbage").transform.position = new Vector2(-12.2f, 3f);
        Play.Run(0.02f, false);
        Assert.Null(Find("garbage"));
        // By then the next garbage exists, so Touch has one to move.
        Play.Run(1.8f, false);
        Touch("garbage");
        Assert.Equal("LoseScene", SceneManager.current);
    }

    [Fact]
    public void PlayerJumpsOnlyFromTheGround()
    {
        Play.Open("MainScene");
        Play.Run(0.5f, false);
        GroundCheck feet = Find("feet").GetComponent<GroundCheck>();
        Assert.True(feet.grounded);
        // The first held frame jumps, and 0.3 s later the feet are still in the air.
        Play.Run(0.3f, true);
        Assert.False(feet.grounded);
        Play.Run(0.02f, false);
        Press();
        // A second press in the air gives no new jump, so the velocity stays under jumpSpeed 8
        // less the gravity applied since.
        Assert.True(Find("player").GetComponent<Rigidbody2D>().velocity.y < 6f);
        Play.Run(2f, false);
        Assert.True(feet.grounded);
    }

    [Fact]
    public void LoseScreenRestartsOnlyAfterTheWaitAndQuitsAfterFiveSeconds()
    {
        Play.Open("LoseScene");
        // Pressing within the first 0.8 s doesn't restart yet.
        Press(0.8f);
        Assert.Equal("LoseScene", SceneManager.current);
        Press(4.5f);
        Assert.Equal("MainScene", SceneManager.current);
        Play.Open("LoseScene");
        // Holding space for 5.1 s doesn't keep the lose screen from quitting.
        Play.Run(5.1f, true);
        Assert.True(Application.quit);
    }

    [Fact]
    public void StartPlaysTypedStepsAndAnswersUsage()
    {
        StringWriter screen = new StringWriter();
        System.Console.SetOut(screen);
        // "jump" gets the usage text, and the last hold runs until the game quits.
        System.Console.SetIn(new StringReader("hold 0.1\njump\nhold 5.1\n"));
        Play.Main();
        // After "hold 0.1" the title shows its first page.
        Assert.Contains("StartScene\n  title 0.00, 0.00 page1\n", screen.ToString());
        Assert.Contains("\nusage: ", screen.ToString());
        Assert.EndsWith("quit\n", screen.ToString());
    }
}
