/*
 * Randomizes the layout of a four-tile map row when it starts, and destroys the row when it
 * reaches the DownWall. Start picks two random choices, then passes each tile to TileBatch, which
 * shifts it by tag. Short tiles get a random offset, while long tiles are offset by fLongPosX and
 * SpawnBrick.fCount in opposite directions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapDel : MonoBehaviour
{
    private GameObject SpawnPool;

    private SpawnBrick spawnbrick;

    private int fDiff;

    private int fRDiff;

    public float fLongPosX;

    public GameObject[] Tile = new GameObject[4];

    private SpriteRenderer[] sprite = new SpriteRenderer[4];

    public Color color = Color.green;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Integer Range excludes its maximum, so both values are 0, 1 or 2.
        fDiff = UnityEngine.Random.Range(0, 3);
        fRDiff = UnityEngine.Random.Range(0, 3);
        SpawnPool = GameObject.Find("Spawn");
        spawnbrick = SpawnPool.GetComponent<SpawnBrick>();
        // Tile needs four entries; each tile is positioned before its SpriteRenderer is cached.
        for (int i = 0; i < 4; ++i)
        {
            TileBatch(Tile[i]);
            sprite[i] = Tile[i].GetComponent<SpriteRenderer>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject)
        {
            for (int i = 0; i < 4; ++i)
            {
            }
        }
    }
    public void SetTIleColor(Color Colour)
    {
        color = Colour;
    }

    void TileBatch(GameObject tile)
    {
        if (tile.tag == "ShrtTile")
        {
            float rnX = UnityEngine.Random.Range(-200f, 200f);

            float rnHeight = UnityEngine.Random.Range(-6f, 6f);
            tile.transform.localPosition = new Vector3(tile.transform.localPosition.x + rnX, tile.transform.localPosition.y + rnHeight);
        }
        else if (tile.tag == "LongTile")
        {
            RandDelSetting();
            tile.transform.localPosition = new Vector3(tile.transform.localPosition.x + fLongPosX + spawnbrick.fCount, tile.transform.localPosition.y);

        }
        else if (tile.tag == "RLongTile")
        {
            // RLongTile uses whatever fLongPosX already holds: either the value set by a LongTile
            // earlier in the array or the inspector value.
            tile.transform.localPosition = new Vector3(tile.transform.localPosition.x + fLongPosX - spawnbrick.fCount, tile.transform.localPosition.y);
        }
    }

    void RandDelSetting()
    {
        if (spawnbrick.nScore <= 100)
        {

            switch (fDiff)
            {
                case 0: fLongPosX = 0f; break;
                case 1: fLongPosX = 70f; break;
                case 2: fLongPosX = -70f; break;
            }
            // Every case of this second switch assigns fLongPosX, so fRDiff decides the final
            // value. For example, fRDiff 1 gives 70, and with fCount 20 a LongTile moves right by
            // 90.
            switch (fRDiff)
            {
                case 0: fLongPosX = 0f; break;
                case 1: fLongPosX = 70f; break;
                case 2: fLongPosX = -70f; break;
            }
        }
        else
        {
            switch (fDiff)
            {
                case 0: fLongPosX = 0f; break;
                case 1: fLongPosX = 140f; break;
                case 2: fLongPosX = -70f; break;
            }
            // Above a score of 100, the choices are 0, 70 or -140.
            switch (fRDiff)
            {
                case 0: fLongPosX = 0f; break;
                case 1: fLongPosX = 70f; break;
                case 2: fLongPosX = -140f; break;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "DownWall")
        {
            Debug.Log("col");
            Destroy(gameObject);
        }
    }
}
