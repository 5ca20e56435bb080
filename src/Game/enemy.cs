/*
 * Chases the object named Square, stepping one unit every 15 frames along the axis with the larger
 * gap, preferring y on ties.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemy : MonoBehaviour
{
    public GameObject c;
    public int count;

    // Use this for initialization
    public virtual void Start()
    {
        count = 0;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        count++;

        if (count == 15)
        {

            int xDir = 1;
            int yDir = 1;

            // The target is looked up by name on every step rather than stored.
            float xTarget = GameObject.Find("Square").transform.position.x;
            float yTarget = GameObject.Find("Square").transform.position.y;

                // Direction defaults to +1 on each axis and flips only when this object lies past
                // the target, so equal coordinates step positive.
                if (transform.position.x > xTarget)
                {
                    xDir = -1;
                }
                if (transform.position.y > yTarget)
                {
                    yDir = -1;
                }
            if ( Mathf.Abs(xTarget - transform.position.x) > Mathf.Abs(yTarget - transform.position.y))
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

            // Resetting the counter restarts the 15-frame wait.
            count = 0;
        }
    }

    /// <summary>
    /// Yields a five-second delay and then ends without further action.
    /// </summary>
    public virtual System.Collections.IEnumerator wait()
    {
        float time = 5; // In seconds
        yield return new WaitForSeconds(time);
    }

    public virtual void OnCollisonEnter2D(Collision2D hit)
    {
    }


}
