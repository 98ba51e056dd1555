/*
 * Sizes an orthographic camera to the screen's aspect ratio once in Start, then follows the player
 * upward. Start reduces the screen size by its greatest common divisor and picks the orthographic
 * size from that. Update eases the camera toward a point 170 units above the player, but only
 * while the camera is below that point, so the camera never moves back down.
 */
using UnityEngine;


public class CameraMove : MonoBehaviour
{
    public GameObject Player;

    private BrickMove pScript;
    private Camera Maincam;

    public GameObject star1;
    public GameObject star2;

    // Use this for initialization
    private void Start()
    {
        pScript = Player.GetComponent<BrickMove>();
        Maincam = gameObject.GetComponent<Camera>();
        if (Player.GetComponent<BrickMove>())
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 85f);
        }

        float Denom = CalculateScreenScale(Screen.width, Screen.height);
        float newwidth = Screen.width / Denom;
        float newHeight = Screen.height / Denom;

        // This works out to 9·height / (16·width). For example, 1536×2048 reduces to 3×4 and gives
        // (4/16)/(3/9) = 0.75, which is wider than 9:16, so 0.75 is used.
        float fRatio = newHeight / 16f / (newwidth / 9f);

        if ((newwidth / newHeight) > (9f / 16f))
        {
            Maincam.orthographicSize = fRatio;
        }
        else
        {
            Maincam.orthographicSize = 1f;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (Player.GetComponent<BrickMove>())
        {
            if (transform.localPosition.y < Player.transform.localPosition.y + 170f)
            {
                // Covers 40% of the remaining gap each frame and also pulls x toward 0.
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0, Player.transform.localPosition.y + 170f), 0.4f);
            }
        }
    }
    private float CalculateScreenScale(float fwidth, float fheight)
    {
        int max = 0;
        // Keeps the largest i that divides both sizes, which is their greatest common divisor;
        // 1080×2340 gives 180, so the sizes reduce to 6×13.
        for (int i = 1; i <= fwidth; i++)
        {
            if (fwidth % i == 0 && fheight % i == 0)
            {
                max = i;
            }
        }
        return (max);
    }
}
