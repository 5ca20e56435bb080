/*
 * Holds per-cell colour and filling data, and on start logs the centre of this object's renderer
 * bounds.
 */
using UnityEngine;

[System.Serializable]
public class GridCell
{
    public Color color = Color.white;
    public bool filling = false;
}

[System.Serializable]
public class grid : MonoBehaviour
{
    public int width = 20;
    public int height = 20;
    public GridCell[,] cells;
    public float cellSize = 1;
    public Renderer bound;

    // Use this for initialization
    public virtual void Start()
    {
        // A missing Renderer makes the print below fail.
        bound = GetComponent<Renderer>();
        print(bound.bounds.center);
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
}
