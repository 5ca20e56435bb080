/*
 * Enemy counterpart of basescript: makeHome replaces the tilescript cell under a world position
 * with a prefab instance on layer 2 tagged enemy_base.
 */
using UnityEngine;

[System.Serializable]
public class enemybasescript : MonoBehaviour
{
    public GameObject prefab;
    public GameObject[,] cells;
    public float rows;
    public float columns;
    public tilescript ts;

    // Use this for initialization
    public virtual void Start()
    {
        rows = 7;
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void makeHome(Vector3 pos)
    {
        // Requires tilescript.Start to have allocated ts.cells first.
        ts.cells[(int)pos.x, (int)-pos.y] = Instantiate(prefab, new Vector3(pos.x, pos.y, 0), Quaternion.identity);
        ts.cells[(int)pos.x, (int)-pos.y].layer = 2;
        ts.cells[(int)pos.x, (int)-pos.y].tag = "enemy_base";
    }
}
