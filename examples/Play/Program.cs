// The engine's part for the game: builds the title and the board in code (Unity's scenes), runs frames,
// and takes keys from standard input. Each line: up, down, left or right holds that key for 7 frames (one
// step of the square); click clicks the centre of the screen; any other line runs 7 frames with no key.
using System;
using UnityEngine;
using UnityEngine.UI;

// The title is built by hand in place of its scene; its two styles are set here because nothing
// else assigns them.
Application.loadedLevelName = "title";
title t = new GameObject("Title").AddComponent<title>();
t.style = new GUIStyle();
t.style2 = new GUIStyle();
// This first frame runs the title's Start and OnGUI, so Show can list the title's buttons.
Engine.Frame();
Show();

string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line == "up" || line == "down" || line == "left" || line == "right") Input.held.Add(line);
    // The click lands at the centre of the screen. Both a title button and the win/lose popup
    // cover that point, as the tests show at (400, 300).
    if (line == "click") Engine.click = new Vector3(Screen.width / 2, Screen.height / 2, 0);
    // The square steps at most once every 7 frames, so one input line gives one step.
    for (int i = 0; i < 7; i++)
    {
        Engine.Frame();
        // Load clears levelAsked through Engine.Clear. Without that, every later frame would
        // rebuild the board again.
        if (Application.levelAsked != null) Load(Application.levelAsked);
    }
    // Keys are held only for the line that named them.
    Input.held.Clear();
    Show();
}

void Show()
{
    GameObject square = GameObject.Find("Square");
    // On the title there is no square, so only the level name and the buttons are printed.
    string board = square == null ? "" : $" | square {square.transform.position} | {square.GetComponent<squarescript>().gui_money.text}"
        + $" | chaser {GameObject.Find("Chaser").transform.position} | collector {GameObject.Find("Collector").transform.position}";
    Console.WriteLine($"{Application.loadedLevelName}{board} | buttons: [{string.Join("] [", GUI.buttons)}]");
}

// "level1" and "level2" (the popup's) are the same board: 16 x 10 tiles, the home at the top left, the
// enemies' base at the bottom right.
void Load(string name)
{
    Engine.Clear();
    Application.loadedLevelName = name;
    tilescript ts = new GameObject("Board").AddComponent<tilescript>();
    ts.prefab = new GameObject("tile");
    ts.prefab.transform.position = new Vector3(-100, 100, 0);
    ts.columns = 16;
    ts.rows = 10;
    // This frame runs tilescript.Start, which creates ts.cells before the bases write into it.
    Engine.Frame();
    basescript home = new GameObject("Home").AddComponent<basescript>();
    home.prefab = ts.prefab;
    home.ts = ts;
    // Truncation maps the home to cell [0, 0] and the enemy base to cell [15, 9].
    home.makeHome(new Vector3(0.5f, -0.5f, 0));
    enemybasescript enemyBase = new GameObject("EnemyBase").AddComponent<enemybasescript>();
    enemyBase.prefab = ts.prefab;
    enemyBase.ts = ts;
    enemyBase.makeHome(new Vector3(15.5f, -9.5f, 0));

    GameObject square = Place("Square", "player_square", 0.5f, -0.5f);
    squarescript ss = square.AddComponent<squarescript>();
    ss.square = square;
    ss.ts = ts;
    ss.startX = 0.5f;
    ss.startY = -0.5f;
    ss.leftWall = 0.5f;
    ss.rightWall = 15.5f;
    ss.upWall = -0.5f;
    ss.downWall = -9.5f;
    ss.gui_money = new GameObject("Coins").AddComponent<Text>();
    ss.gui_money.text = "Coins: 0";
    ss.style = new GUIStyle();

    // These are x, y pairs, giving three coins, so coinGoal ends at 3.
    float[] coins = { 3.5f, -0.5f, 0.5f, -6.5f, 12.5f, -2.5f };
    for (int i = 0; i < coins.Length; i += 2)
    {
        // The untagged trigger carries the script. The "coin" object beside it is what the square
        // collides with and counts.
        coinscript cs = Place("CoinTrigger", "Untagged", coins[i], coins[i + 1]).AddComponent<coinscript>();
        cs.GetComponent<Collider2D>().isTrigger = true;
        cs.coin = Place("Coin", "coin", coins[i], coins[i + 1]);
        cs.ss = ss;
        ss.coinGoal++;
    }
    Place("Chaser", "enemy", 15.5f, -9.5f).AddComponent<enemy>();
    Place("Collector", "enemy", 14.5f, -8.5f).AddComponent<collector>();
    new GameObject("Follower").AddComponent<pathfinding>().transform.position = new Vector3(0, -12, 0);
    new GameObject("Target") { tag = "Player" }.transform.position = new Vector3(16, -12, 0);
    GameObject gridObject = new GameObject("Grid");
    gridObject.transform.position = new Vector3(8, -5, 0);
    gridObject.AddComponent<Renderer>();
    gridObject.AddComponent<grid>();
}

GameObject Place(string name, string tag, float x, float y)
{
    GameObject o = new GameObject(name) { tag = tag };
    o.transform.position = new Vector3(x, y, 0);
    o.AddComponent<BoxCollider2D>();
    return o;
}
