/*
 * Removes a coin when the player square or an enemy touches it, crediting enemy pickups to
 * squarescript.
 */
using UnityEngine;

[System.Serializable]
public class coinscript : MonoBehaviour
{
    public GameObject coin;
    public squarescript ss;

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "player_square" || hit.gameObject.tag == "enemy")
        {
            Destroy(coin);
            Destroy(gameObject);
        }
        if (hit.gameObject.tag == "enemy")
        {
            // Enemy pickups raise the tally passed to AddMoney: coinCount 2 plus enemyCoins 1
            // gives 3.
            ss.enemyCoins++;
            ss.AddMoney(ss.coinCount + ss.enemyCoins);
        }


    }
}
