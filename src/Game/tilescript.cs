/*
 * Builds a columns-by-rows grid of trigger tiles at start, stored in cells for the base scripts to
 * index by world position.
 */
using UnityEngine;

[System.Serializable]
public class tilescript : MonoBehaviour
{
    public GameObject prefab;
    public GameObject[,] cells;
    public float rows;
    public float columns;
    // Use this for initialization
    public virtual void Start()
    {

        // Float sizes are truncated to ints; base scripts reading cells must run after this Start.
        cells = new GameObject[(int)columns, (int)rows];
        int col;
        int row;

        for (col = 0; col < columns; col++)
        {
            for (row = 0; row < rows; row++)
            {
                // Cell (2, 1) sits at (2.5, -1.5): tiles fill the area right of and below the
                // origin, centred on half units.
                cells[col, row] = Instantiate(prefab, new Vector3(col + 0.5f, -1 * row + -0.5f, 0), Quaternion.identity);
                cells[col, row].layer = 3;
                addCollider(cells[col, row]);
                cells[col, row].tag = "tile";
            }
        }

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void addCollider(GameObject tile)
    {
        tile.AddComponent<BoxCollider2D>();
        tile.GetComponent<Collider2D>().isTrigger = true;
        tile.AddComponent<Rigidbody2D>();
        tile.GetComponent<Rigidbody2D>().mass = 0;
        tile.GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    public virtual void  OnTriggerEnter2D(Collider2D hit)
    {

    }
}
