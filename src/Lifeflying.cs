/*
 * Flies a life icon to a target point over half a second, then leaves a feedback effect there.
 * Start registers the icon in the player's HpList and works out the horizontal speed. Update
 * moves, spins and shrinks the icon until the timer runs out, then snaps it to the target once.
 */
using UnityEngine;

public class Lifeflying : MonoBehaviour
{
	private float allTime = 1f;

	private Vector3 target;

	private float xSpeed;

	private float ySpeed;

	private float Timer = 0.5f;

	public GameObject feedback;

	private bool bisArrive;

	public GameObject LifeImage;

    private BrickMove player;

	private void Start()
	{
        player = GameObject.Find("Drill").GetComponent<BrickMove>();

        player.HpList.Add(gameObject);

        // SetTargetPos must run before Start, because target is read here. Going from x 0 to a
        // target x of 300 gives 600 per second, which covers 300 in 0.5 s.
        xSpeed = (target.x - transform.localPosition.x) * 2f;
	}

	private void Update()
	{
        Timer -= Time.deltaTime;

        if(transform.localScale.x>1f)
        {
            transform.localScale = new Vector3(transform.localScale.x - Time.deltaTime, transform.localScale.y - Time.deltaTime);
        }
        if (Timer < 0f)
        {
            if (!bisArrive)
            {
                GameObject feedbackObject = Instantiate(feedback);
                feedbackObject.transform.SetParent(GameObject.Find("Canvas").transform);
                feedbackObject.transform.localScale = Vector3.one * 0.4f;
                feedbackObject.transform.localPosition = target;

                transform.localPosition = target;
                transform.localRotation = Quaternion.identity;
                bisArrive = true;
            }
            
        }
        else
        {
            // For the last 0.2 s, y moves at the fixed ySpeed last computed from the remaining gap
            // and time, instead of easing by twice the gap.
            if (Timer < 0.2f)
            {
                transform.localPosition += new Vector3(xSpeed, ySpeed) * Time.deltaTime / allTime;
            }
            else
            {
                transform.localPosition += new Vector3(xSpeed, (target.y - transform.localPosition.y) * 2f) * Time.deltaTime / allTime;
                ySpeed = (target.y - transform.localPosition.y) / Timer;
            }
            transform.Rotate(new Vector3(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z + 10f));
        }
	}
    public void SetTargetPos(Vector3 pos)
    {
        target = pos;
    }
}
