/*
 * Line piece under a TileMapping parent. It is destroyed when it reaches the DownWall, and a line
 * tagged YellowLine calls the parent's KillLine when the player leaves its trigger above it.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    private TileMapping script;

    // Use this for initialization
    void Start()
    {
        // The parent must have a TileMapping, because OnTriggerExit2D uses it.
        script = gameObject.transform.parent.GetComponent<TileMapping>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "DownWall")
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (gameObject.tag == "YellowLine" && collision.gameObject.tag == "Player")
        {
            if (collision.gameObject.transform.position.y > transform.position.y)
            {
                script.KillLine();
            }
        }
    }

}
