/*
 * Scrolls two cloud layers and two pairs of background star layers downward while the player is
 * climbing, and moves each layer back up once it passes its limit so the background repeats.
 * Clouds move 3 units per frame and stars 2, so the stars scroll more slowly than the clouds.
 */
using UnityEngine;

public class CloudScroll : MonoBehaviour
{
    public GameObject Cloud1;
    public GameObject Cloud2;
    public GameObject MainCam;
    public GameObject Player;
    private BrickMove brickmove;

    public GameObject bgstar1;
    public GameObject bgstar2;

    public GameObject bgstar1_1;
    public GameObject bgstar2_1;

    // Use this for initialization
    void Start()
    {
        brickmove = Player.GetComponent<BrickMove>();
    }

    // Update is called once per frame
    void Update()
    {
        // 1280 (800 × 1.6) is the wrap height: Cloud1 at -1281 jumps to -1, and its x is reset to
        // 0.
        if (Cloud1.transform.localPosition.y <= -(800f * 1.6f))
        {
            Cloud1.transform.localPosition = new Vector3(0, Cloud1.transform.localPosition.y + ((800f * 1.6f)));
        }
        if (Cloud2.transform.localPosition.y <= 0f)
        {
            // Cloud2 is placed relative to Cloud1 rather than to itself, so it lands one wrap
            // height above Cloud1.
            Cloud2.transform.localPosition = new Vector3(0, Cloud1.transform.localPosition.y + ((800f * 1.6f)));
        }

        // Scrolling happens only when the player is no more than 200 units below the camera and is
        // in none of the idle, dead or result-jump states.
        if (Player.transform.localPosition.y + 200f >= MainCam.transform.localPosition.y &&
            brickmove.GetPlayerState() != BrickMove.PlayerState.eIdle &&
            brickmove.GetPlayerState() != BrickMove.PlayerState.eDead &&
            brickmove.GetPlayerState() != BrickMove.PlayerState.eResultJump)
        {
            Cloud1.transform.localPosition = new Vector3(Cloud1.transform.localPosition.x,
                Cloud1.transform.localPosition.y - 3f);
            Cloud2.transform.localPosition = new Vector3(Cloud2.transform.localPosition.x,
                Cloud2.transform.localPosition.y - 3f);


            bgstar1.transform.localPosition = new Vector3(bgstar1.transform.localPosition.x,
                bgstar1.transform.localPosition.y - 2f);
            bgstar2.transform.localPosition = new Vector3(bgstar2.transform.localPosition.x,
                bgstar2.transform.localPosition.y - 2f);


            bgstar1_1.transform.localPosition = new Vector3(bgstar1_1.transform.localPosition.x,
                bgstar1_1.transform.localPosition.y - 2f);
            bgstar2_1.transform.localPosition = new Vector3(bgstar2_1.transform.localPosition.x,
                bgstar2_1.transform.localPosition.y - 2f);
        }

        if (bgstar1.transform.localPosition.y <= -(800f * 1.6f))
        {
            // Star layers wrap relative to their own position, not their partner's, using the same
            // -1280 and 0 thresholds as the clouds.
            bgstar1.transform.localPosition = new Vector3(0, bgstar1.transform.localPosition.y + ((800f * 1.6f)));
        }
        if (bgstar2.transform.localPosition.y <= 0f)
        {
            bgstar2.transform.localPosition = new Vector3(0, bgstar2.transform.localPosition.y + ((800f * 1.6f)));
        }


        if (bgstar1_1.transform.localPosition.y <= -(800f * 1.6f))
        {
            bgstar1_1.transform.localPosition = new Vector3(0, bgstar1_1.transform.localPosition.y + ((800f * 1.6f)));
        }
        if (bgstar2_1.transform.localPosition.y <= 0f)
        {
            bgstar2_1.transform.localPosition = new Vector3(0, bgstar2_1.transform.localPosition.y + ((800f * 1.6f)));
        }
    }
}
