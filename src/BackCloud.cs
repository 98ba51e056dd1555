/*
 * Scrolls two cloud sprites left in a wrapping loop. MinusAlpha fades the clouds out while fading
 * the star backdrops in, and ResetAlpha restores the positions and colors captured in Start. The
 * second star layer only fades in once the Drill's BrickMove reports a current score above 4500.
 */
using UnityEngine;

public class BackCloud : MonoBehaviour {

	public GameObject Cloud1;
	public GameObject Cloud2;
	private BrickMove brickmove;
	private UISprite sprite1;
	private UISprite sprite2;
	private int nScreenWidth;
	private Vector3 StartPos;
	private Vector3 CloudPos1;
	private Vector3 CloudPos2;
	public UISprite bgstar;
	public UISprite bgstar1;

	// Use this for initialization
	void Start () 
	{
		brickmove = GameObject.Find ("Drill").GetComponent<BrickMove> ();
		sprite1 = Cloud1.GetComponent<UISprite>();
		sprite2 = Cloud2.GetComponent<UISprite>();
		nScreenWidth = Screen.width;

		sprite1.width = 880;
		sprite2.width = 880;
		// Both clouds are made 880 wide with Cloud2 starting at x 720, and the positions captured
		// below are what ResetAlpha returns to.
		Cloud2.transform.localPosition = new Vector3 (720, Cloud2.transform.localPosition.y);
		StartPos = this.transform.localPosition;
		CloudPos1 = Cloud1.transform.localPosition;
		CloudPos2 = Cloud2.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Cloud1.transform.localPosition = new Vector3 (Cloud1.transform.localPosition.x - 0.5f, Cloud1.transform.localPosition.y);
		Cloud2.transform.localPosition = new Vector3 (Cloud2.transform.localPosition.x - 0.5f, Cloud2.transform.localPosition.y);
		
		// A cloud reaching x -880 jumps to 880, a 1760-unit cycle that takes 3520 frames at 0.5
		// units per frame.
		if (Cloud1.transform.localPosition.x <= -880) {
			Cloud1.transform.localPosition = new Vector3 (880, Cloud1.transform.localPosition.y);
		}
		if (Cloud2.transform.localPosition.x <= -880) {
			Cloud2.transform.localPosition = new Vector3 (880, Cloud2.transform.localPosition.y);
		}
	}

	public void ResetAlpha()
	{
		sprite1.color = Color.white;
		sprite2.color = Color.white;
		Cloud1.transform.localPosition = CloudPos1;
		Cloud2.transform.localPosition = CloudPos2;
		this.transform.localPosition = StartPos;
		bgstar.color = new Color (bgstar.color.r, bgstar.color.g, bgstar.color.b, 0);
	}

	public void MinusAlpha()
	{
		// Alpha is checked before subtracting, so it can step once just below zero; at about
		// 0.0106 per call, a full fade from 1 takes 95 calls.
		if (sprite1.color.a >= 0) {
			sprite1.color = new Color (sprite1.color.r, sprite1.color.g, sprite1.color.b, sprite1.color.a - 0.0105882353f);
		}
		if (sprite2.color.a >= 0) {
			sprite2.color = new Color (sprite2.color.r, sprite2.color.g, sprite2.color.b, sprite2.color.a - 0.0105882353f);
		}

		if (bgstar.color.a < 1) {
			bgstar.color = new Color (bgstar.color.r, bgstar.color.g, bgstar.color.b, bgstar.color.a + 0.005882353f);
		}
		if (bgstar1.color.a < 1 && brickmove.GetCurScore () > 4500) 
		{
			bgstar1.color = new Color (bgstar1.color.r, bgstar1.color.g, bgstar1.color.b, bgstar1.color.a + 0.005882353f);
		}
	}
}
