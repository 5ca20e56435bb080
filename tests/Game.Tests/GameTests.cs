using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts run by the stand-in's frame as the engine runs them; the stand-in's scene is static, so all
// tests stand in this one class and run one at a time.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this Clear runs before every one; it does not
    /// reset Application.loadedLevelName.
    /// </summary>
    public GameTests() => Engine.Clear();

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>
    /// Clear drops every held key, not only this one, so nothing stays pressed into the next call.
    /// </summary>
    static void Hold(string key, int frames)
    {
        Input.held.Add(key);
        Frames(frames);
        Input.held.Clear();
    }

    /// <summary>
    /// The object is named after its tag; leaving out the collider keeps it out of the engine's
    /// contact checks.
    /// </summary>
    static GameObject Place(string tag, float x, float y, bool collider = true)
    {
        GameObject o = new GameObject(tag) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        if (collider) o.AddComponent<BoxCollider2D>();
        return o;
    }

    /// <summary>
    /// With these walls the square moves on a 3 x 3 patch from (0.5, -0.5) to (2.5, -2.5); the
    /// start point is where it is sent back to, whatever position it is placed at.
    /// </summary>
    static squarescript Square(float x, float y)
    {
        GameObject o = Place("player_square", x, y);
        o.name = "Square";
        squarescript ss = o.AddComponent<squarescript>();
        ss.startX = 0.5f;
        ss.startY = -0.5f;
        ss.leftWall = 0.5f;
        ss.rightWall = 2.5f;
        ss.upWall = -0.5f;
        ss.downWall = -2.5f;
        ss.gui_money = new GameObject().AddComponent<Text>();
        return ss;
    }

    /// <summary>
    /// Two objects share the spot: an untagged trigger carrying the coinscript, and the
    /// "coin"-tagged object it points to, which is what the counts in the tests look for.
    /// </summary>
    static GameObject Coin(squarescript ss, float x, float y)
    {
        coinscript cs = Place("Untagged", x, y).AddComponent<coinscript>();
        cs.GetComponent<Collider2D>().isTrigger = true;
        cs.coin = Place("coin", x, y);
        cs.ss = ss;
        ss.coinGoal++;
        return cs.coin;
    }

    static tilescript Board()
    {
        tilescript ts = new GameObject().AddComponent<tilescript>();
        ts.prefab = new GameObject("tile");
        ts.columns = 16;
        ts.rows = 10;
        Engine.Frame();
        return ts;
    }

    static string Output(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The finally puts the real console back even if run throws.
        try { run(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void TitleButtonsLoadLevel1()
    {
        new GameObject().AddComponent<title>();
        // (100, 300) hits neither button: two labels are drawn, but no level is asked for.
        Engine.click = new Vector3(100, 300, 0);
        Engine.Frame();
        Assert.Equal(2, GUI.buttons.Count);
        Assert.Null(Application.levelAsked);
        foreach (float y in new[] { 300f, 400f })
        {
            // Resetting before each click makes each button prove on its own that it asks for
            // level1.
            Application.levelAsked = null;
            Engine.click = new Vector3(400, y, 0);
            Engine.Frame();
            Assert.Equal("level1", Application.levelAsked);
        }
    }

    [Fact]
    public void BoardFillsWithTiles()
    {
        tilescript ts = Board();
        // The cells array is indexed [column, row].
        Assert.Equal(16, ts.cells.GetLength(0));
        Assert.Equal(10, ts.cells.GetLength(1));
        GameObject tile = ts.cells[3, 2];
        // Cell [3, 2] sits at (3 + 0.5, -(2 + 0.5)): x grows with the column, and y falls with the
        // row.
        Assert.Equal("(3.5, -2.5, 0.0)", tile.transform.position.ToString());
        Assert.Equal("tile", tile.tag);
        Assert.Equal(3, tile.layer);
        Assert.True(tile.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(0, tile.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(0, tile.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void BasesTakeTheirCells()
    {
        tilescript ts = Board();
        basescript home = new GameObject().AddComponent<basescript>();
        home.prefab = ts.prefab;
        home.ts = ts;
        home.makeHome(new Vector3(2.5f, -3.5f, 0));
        enemybasescript enemyBase = new GameObject().AddComponent<enemybasescript>();
        enemyBase.prefab = ts.prefab;
        enemyBase.ts = ts;
        enemyBase.makeHome(new Vector3(4.5f, -1.5f, 0));
        // Each base takes over the board cell under its point: (2.5, -3.5) is cell [2, 3],
        // retagged home on layer 2; (4.5, -1.5) is cell [4, 1], retagged enemy_base.
        Assert.Equal("(2.5, -3.5, 0.0)", ts.cells[2, 3].transform.position.ToString());
        Assert.Equal(("home", 2), (ts.cells[2, 3].tag, ts.cells[2, 3].layer));
        Assert.Equal("(4.5, -1.5, 0.0)", ts.cells[4, 1].transform.position.ToString());
        Assert.Equal(("enemy_base", 2), (ts.cells[4, 1].tag, ts.cells[4, 1].layer));
    }

    [Fact]
    public void SquareStepsEverySevenFramesWithinItsWalls()
    {
        squarescript ss = Square(0.5f, -0.5f);
        Hold("right", 6);
        Assert.Equal("(0.5, -0.5, 0.0)", ss.transform.position.ToString());
        // The seventh frame makes the step, so the count carries across the two Hold calls, as no
        // frame runs between them.
        Hold("right", 1);
        Assert.Equal("(1.5, -0.5, 0.0)", ss.transform.position.ToString());
        // 14 frames would give two steps, but the right wall at 2.5 stops the second one.
        Hold("right", 14);
        Assert.Equal("(2.5, -0.5, 0.0)", ss.transform.position.ToString());
        Hold("down", 7);
        Assert.Equal("(2.5, -1.5, 0.0)", ss.transform.position.ToString());
        Assert.Equal(new object[] { new Vector3(1.5f, -0.5f, 0), new Vector3(2.5f, -1.5f, 0) }, ss.array);
    }

    [Fact]
    public void SquareCountsItsCoinsAndWinsAtTheGoal()
    {
        squarescript ss = Square(0.5f, -0.5f);
        Coin(ss, 1.5f, -0.5f);
        Coin(ss, 2.5f, -0.5f);
        // Stepping onto the first coin counts it and removes its "coin" object; the second coin
        // reaches coinGoal 2 and sets win.
        Hold("right", 7);
        Assert.Equal("Coins: 1", ss.gui_money.text);
        Assert.Single(GameObject.FindGameObjectsWithTag("coin"));
        Assert.False(ss.win);
        Hold("right", 7);
        Assert.Equal("Coins: 2", ss.gui_money.text);
        Assert.True(ss.win);
    }

    [Fact]
    public void EnemiesTakeCoinsAndTheLastCoinLoses()
    {
        squarescript ss = Square(0.5f, -0.5f);
        Coin(ss, 2.5f, -2.5f);
        GameObject left = Coin(ss, 1.5f, -0.5f);
        GameObject enemy = Place("enemy", 2.5f, -2.5f);
        GameObject other = Place("Untagged", 1.5f, -0.5f);
        // Both pairs touch on the first frame, once the coinscripts have started. The enemy then
        // leaves and comes back, starting a new contact, and the counts below show its coin is
        // taken only once; the untagged object on the other coin takes nothing.
        Frames(2);
        enemy.transform.position = other.transform.position = new Vector3(9, 9, 0);
        Engine.Frame();
        enemy.transform.position = new Vector3(2.5f, -2.5f, 0);
        Engine.Frame();
        Assert.Equal(new[] { left }, GameObject.FindGameObjectsWithTag("coin"));
        Assert.Equal(1, ss.enemyCoins);
        Assert.False(ss.lose);
        // The square takes the last coin, but with one of the two taken by an enemy it loses
        // rather than wins.
        Hold("right", 7);
        Assert.Equal("Coins: 1", ss.gui_money.text);
        Assert.True(ss.lose);
        Assert.False(ss.win);
    }

    [Fact]
    public void EnemyTakingTheLastCoinLoses()
    {
        squarescript ss = Square(0.5f, -0.5f);
        Coin(ss, 2.5f, -2.5f);
        Place("enemy", 2.5f, -2.5f);
        // With the only coin taken by an enemy, the square can no longer collect any, so lose is
        // set while it still has none.
        Engine.Frame();
        Assert.Equal("Coins: 0", ss.gui_money.text);
        Assert.True(ss.lose);
    }

    [Fact]
    public void EnemySendsSquareHome()
    {
        squarescript ss = Square(2.5f, -1.5f);
        Place("enemy", 2.5f, -1.5f);
        // Touching an enemy puts the square back at startX and startY.
        Engine.Frame();
        Assert.Equal("(0.5, -0.5, 0.0)", ss.transform.position.ToString());
    }

    [Fact]
    public void PopupRetriesALossAndLoadsLevel2AfterAWin()
    {
        squarescript ss = Square(0.5f, -0.5f);
        ss.lose = true;
        Application.loadedLevelName = "level1";
        // (400, 300) is the screen centre; a loss shows one button, and clicking it asks again for
        // the level in loadedLevelName.
        Engine.click = new Vector3(400, 300, 0);
        Engine.Frame();
        Assert.Equal(new[] { "You lose :( Click to try again." }, GUI.buttons);
        Assert.Equal("level1", Application.levelAsked);
        ss.lose = false;
        ss.win = true;
        // After a win, the one button asks for level2.
        Engine.click = new Vector3(400, 300, 0);
        Engine.Frame();
        Assert.Equal(new[] { "You win! Click here to proceed to the next level :D" }, GUI.buttons);
        Assert.Equal("level2", Application.levelAsked);
    }

    [Fact]
    public void ChaserStepsTowardTheSquareEvery15Frames()
    {
        Place("Square", 2, -1, false).name = "Square";
        GameObject chaser = Place("enemy", 0, 0, false);
        chaser.AddComponent<enemy>();
        // The chaser moves only on every fifteenth frame, one unit along one axis: first x from 0
        // to 1, then y from 0 to -1, toward the square at (2, -1).
        Frames(14);
        Assert.Equal("(0.0, 0.0, 0.0)", chaser.transform.position.ToString());
        Engine.Frame();
        Assert.Equal("(1.0, 0.0, 0.0)", chaser.transform.position.ToString());
        Frames(15);
        Assert.Equal("(1.0, -1.0, 0.0)", chaser.transform.position.ToString());
    }

    [Fact]
    public void CollectorStepsTowardTheNearestCoinEvery30Frames()
    {
        Place("coin", 3, 0, false);
        // The coin at (3, 0) is 3 units away; the one at (-1, -2) is about 2.24, so it is the one
        // chased.
        Place("coin", -1, -2, false);
        GameObject collector = Place("enemy", 0, 0, false);
        collector.AddComponent<collector>();
        Frames(29);
        Assert.Equal("(0.0, 0.0, 0.0)", collector.transform.position.ToString());
        Engine.Frame();
        // On the thirtieth frame the collector moves one unit down, along y, where the gap to that
        // coin is the larger one.
        Assert.Equal("(0.0, -1.0, 0.0)", collector.transform.position.ToString());
    }

    [Fact]
    public void FollowerMovesTowardThePlayerNeverPastIt()
    {
        Place("Player", 1, 0, false);
        pathfinding follower = new GameObject().AddComponent<pathfinding>();
        Engine.Frame();
        // The first frame moves 2 units a second times the fixed 0.02 deltaTime, so x is 0.04.
        Assert.Equal(2 * Time.deltaTime, follower.transform.position.x, 5);
        Frames(30);
        // Thirty-one frames at 0.04 would pass 1.0, but MoveTowards stops on the target.
        Assert.Equal("(1.0, 0.0, 0.0)", follower.transform.position.ToString());
    }

    [Fact]
    public void GridPrintsTheCentreOfItsBounds()
    {
        GameObject o = Place("Untagged", 8, -5, false);
        o.AddComponent<Renderer>();
        o.AddComponent<grid>();
        Assert.Equal("(8.0, -5.0, 0.0)", Output(Engine.Frame).Trim());
    }

    [Fact]
    public void HostPlaysTheTitleAndTheBoard()
    {
        Console.SetIn(new StringReader("click\nright\n"));
        // "click" hits the title at the screen centre and loads level1; "right" then holds the key
        // for 7 frames, one step. The last printed line shows the square one tile right, with no
        // coins yet.
        string[] lines = Output(() => Assembly.Load("Play").EntryPoint.Invoke(null, new object[] { new string[0] })).Trim().Split('\n');
        Assert.StartsWith("level1 | square (1.5, -0.5, 0.0) | Coins: 0", lines[^1]);
    }
}
