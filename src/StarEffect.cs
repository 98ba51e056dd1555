/*
 * Collectible star. When a Player-tagged collider touches it, it marks itself collected, spawns a
 * StarCanv effect on the Canvas at the drill's height relative to the camera, and destroys itself.
 * Touching a DownWall-tagged collider destroys it without the effect. Start caches scene objects
 * found by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarEffect : MonoBehaviour
{
    float xSpeed;
    float ySpeed;

    SpawnBrick Spawn;
    BrickMove PlayerScript;

    bool isGet = false;

    GameObject MainCam;
    GameObject Drill;

    public GameObject StarCanv;


    float allTime = 1.0f;

    float Timer = 1.0f;

    RectTransform canvrect;

    public bool isGived = false;


    Vector3 target = new Vector3(-320, 750);

    // Use this for initialization
    void Start()
    {
        Spawn = GameObject.Find("Spawn").GetComponent<SpawnBrick>();
        PlayerScript = GameObject.Find("Drill").GetComponent<BrickMove>();
        xSpeed = target.x - transform.localPosition.x;

        MainCam = GameObject.Find("Camera");

        canvrect = GameObject.Find("Canvas").GetComponent<RectTransform>();
        Drill = GameObject.Find("Drill");
    }
    
    private void OnEnable()
    {
       
        // Cleared on each activation and set just before the effect is created.
        isGived = false;
 
    }
    // Update is called once per frame
    void Update()
    {

        
        if (Timer < 0)
            Destroy(gameObject);

    }

    public void ResetPos(Vector3 Pos)
    {
        transform.localPosition = Pos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isGived = true;
            CreateStar();
            Destroy(gameObject);
        }
    
        if (collision.tag == "DownWall")
        {
            Destroy(gameObject);
        }
    }

    public void CreateStar()
    {
        GameObject StarCanvObj = Instantiate(StarCanv);
        StarCanvObj.transform.SetParent(GameObject.Find("Canvas").transform);
        StarCanvObj.transform.localScale = Vector3.one;
      
        // The drill's y minus the camera's y gives the drill's height relative to the camera, used
        // as the effect's local canvas position.
        StarCanvObj.transform.localPosition = new Vector3(Drill.transform.localPosition.x, Drill.transform.localPosition.y - MainCam.transform.localPosition.y);

    }
}
