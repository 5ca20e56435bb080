/*
 * Moves this object each frame straight toward the first object tagged Player found at start.
 */
using UnityEngine;

[System.Serializable]
public class pathfinding : MonoBehaviour
{
    public Transform target;
    public int moveSpeed = 2;
    public Transform myTransform;

    public virtual void Awake()
    {
        myTransform = transform;
    }

    // Use this for initialization
    public virtual void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Scaling by deltaTime gives moveSpeed units per second; MoveTowards never overshoots the
        // target.
        float moveAmt = moveSpeed * Time.deltaTime;
        myTransform.position = Vector3.MoveTowards(myTransform.position, target.position, moveAmt);
    }

}
