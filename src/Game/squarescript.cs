using System;
using UnityEngine;
using UnityScript.Lang;
using UnityEngine.UI;
[System.Serializable]
public class squarescript : MonoBehaviour
{
    public GameObject square;
    public String lastKey;
    public String currKey;
    public int count = 0;
    public tilescript ts;
    public float startX; //this is where hero starts on x
    public float startY; //where hero starts on y
    public float rightWall; //this is the x for far rght wall
    public float leftWall; //this is the x for far left wall
    public float upWall; //this is the y for top wall
    public float downWall; //this is the y for bottom wall
    public UnityScript.Lang.Array array = new UnityScript.Lang.Array();
    public GameObject[,] cells;
    public int columns = 16;
    public int rows = 10;
    public int coinCount;
    public string countMoney;
    public int enemyCoins;
    public Text gui_money; // in-game ui for coin counter
    public int coinGoal; // number of coins required to win

    // for winning/losing popup ui
    public GUIStyle style;
    public bool win = false;
    public bool lose = false;

    // Use this for initialization
    public virtual void Start()
    {
        currKey = "start";
        count = 0;
        cells = new GameObject[columns, rows]; // to track what cells in the level will be occupied


    }

    // Update is called once per frame
    public virtual void Update()
    {
        Vector3 pos = transform.position;
        count++;
        // count resets only when a key moves the square. After 7 or more idle frames, the next
        // held key steps at once.
        if (count >= 7)
        {
            if (Input.GetKey("up"))
            {
                lastKey = "up";
                pos.y = pos.y + 1;
                count = 0;
            }
            else if (Input.GetKey("down"))
            {
                lastKey = "down";
                pos.y = pos.y - 1;
                count = 0;
            }
            else if (Input.GetKey("left"))
            {
                lastKey = "left";
                pos.x = pos.x - 1;
                count = 0;
            }
            else if (Input.GetKey("right"))
            {
                lastKey = "right";
                pos.x = pos.x + 1;
                count = 0;
            }

            //wall boundaries for our grid
            if (pos.x < leftWall)
                pos.x = pos.x + 1;
            if (pos.x > rightWall)
                pos.x = pos.x - 1;
            if (pos.y > upWall)
                pos.y = pos.y - 1;
            if (pos.y < downWall)
                pos.y = pos.y + 1;

            // The position is recorded, after the wall check, only when the direction changes.
            // Steps blocked by a wall in the same direction add nothing.
            if (lastKey != currKey)
                array.Push(pos);
            currKey = lastKey;

            transform.position = pos;
        }
    }

    //to detect collision
    public virtual void OnCollisionEnter2D(Collision2D coll)
    {
        print("hi");
        if (coll.gameObject.tag == "coin")
        {
            // coinCount is raised before AddMoney reads it.
            AddMoney(++coinCount);
            print(coinCount);
        }
        if (coll.gameObject.tag == "enemy")
        {
            print("hit enemy");
            Vector3 pos = transform.position;
            pos.x = startX;
            pos.y = startY;
            transform.position = pos;
        }
        
    }

    public virtual void AddMoney(int amount)
    {

        // An amount of 0 leaves gui_money unchanged.
        if (amount == 0)
            countMoney = "Coins: 0";
        else
        {
            // The text shows only the square's coins, never the enemies'.
            gui_money.text = "Coins: " + coinCount;
            // A loss means every coin is gone and the square fell short. For example, with a goal
            // of 2, one coin each ends in a loss.
            if (coinCount >= coinGoal)
            { 
				win= true; 
				print("winnnn");  
			}
			else if (coinCount + enemyCoins == coinGoal)
				lose = true;
        }
           
    }
    public virtual void OnGUI()
    {
        
        int sizeX = 400;
        int sizeY = 400;
        
        float dX = Screen.width / 2;
        float dY = Screen.height / 2;

        int btnXoffset = sizeX / 2;
        int btnYoffset = sizeY / 2;

        // With 800 x 600 the group starts at (200, 100), so the button spans x 200 to 600 and y
        // 220 to 380.
        GUI.BeginGroup(new Rect(dX - btnXoffset, dY - btnYoffset, sizeX, sizeY));

        int w = 400;
        int h= 160;
        String message = null;
        if (win || lose) {
			print("in gui");
            if (win)
                message = "You win! Click here to proceed to the next level :D";
            // When both win and lose are set, the loss message is shown.
            if (lose)
                message = "You lose :( Click to try again.";
            

            GUI.skin.button = style;
            if (GUI.Button(new Rect(btnXoffset - (w / 2), btnYoffset - (h / 2), w, h), message))
            { // last argument is the ui thats displayed 
                // A loss reloads the current level, and a win loads level2.
                Application.LoadLevel(lose ? Application.loadedLevelName : "level2");
            }
        }

        GUI.EndGroup();
        
        
    }
}
