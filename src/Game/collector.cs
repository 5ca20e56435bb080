/*
 * Moves this object one grid unit every 30 frames toward the nearest object tagged coin, stepping
 * along whichever axis has the larger gap.
 */
using UnityEngine;

[System.Serializable]
public class collector : MonoBehaviour
{
    public GameObject enemy;
    public int count;
    // Use this for initialization
    public virtual void Start()
    {
        count = 0;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Timing counts frames, not seconds, so movement speed follows the frame rate.
        count++;

        if (count == 30)
        {
            int xDir = 1;
            int yDir = 1;

            GameObject[] coins = GameObject.FindGameObjectsWithTag("coin");
            double minDist = double.PositiveInfinity;
            GameObject closest = null;
            // With no coins the loop never runs and the target stays at the origin.
            float targetX = 0;
            float targetY = 0;

            for (int i = 0; i < coins.Length; i++)
            {
                // Squared distance is enough for comparison, avoiding a square root.
                float dist = ((coins[i].transform.position.x - transform.position.x) * (coins[i].transform.position.x - transform.position.x))
                             + ((coins[i].transform.position.y - transform.position.y) * (coins[i].transform.position.y - transform.position.y));
                if (dist < minDist)
                {
                    minDist = dist;
                    closest = coins[i];
                }
                // After the last pass these hold the overall nearest coin.
                targetX = closest.transform.position.x;
                targetY = closest.transform.position.y;
            }

            if (transform.position.x > targetX)
            {
                xDir = -1;
            }
            if (transform.position.y > targetY)
            {
                yDir = -1;
            }

            // Ties go to the y axis; from (2, 5) toward a coin at (4, 1), the y gap 4 beats the x
            // gap 2, so y drops to 4.
            if (Mathf.Abs(targetX - transform.position.x) > Mathf.Abs(targetY - transform.position.y))
            {
                Vector3 pos = transform.position;
                pos.x = transform.position.x + xDir;
                transform.position = pos;
            }
            else
            {
                Vector3 pos = transform.position;
                pos.y = transform.position.y + yDir;
                transform.position = pos;
            }

            count = 0;
        }
    }

}
