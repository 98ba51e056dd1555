/*
 * Drops a stone from a random point above the screen and restarts it once it falls below the
 * bottom.
 */
using UnityEngine;

public class PerpomensTest_stone : MonoBehaviour {

	public UIRoot m_Root;

	Vector3 m_moveSpeed;
	const float m_moveSpeed_x = 1.0f;
	const float m_moveSpeed_y = 5.0f;


	// Use this for initialization
	void Start () {
		Init();
	}	

	public void Init()
	{
		this.transform.localPosition = new Vector3( m_Root.manualWidth * Random.Range( -0.4f , 0.4f ) , m_Root.manualHeight * Random.Range( 0.6f , 0.7f ) , 0.0f );

		// Per-frame step: x from -0.5 to 0.5, y from -5 to -0.5.
		m_moveSpeed = new Vector3( m_moveSpeed_x * Random.Range( -0.5f , 0.5f ) , m_moveSpeed_y * Random.Range( -1.0f , -0.1f ) , 0.0f );

		this.GetComponent<AF_SPRITE_ANI>().SetAnimation( 40059 );
	}

	// Update is called once per frame
	void Update () {

		this.transform.localPosition += m_moveSpeed;

		// With manualHeight 1280 the stone restarts below -740, which is 100 under the bottom
		// edge.
		if( this.transform.localPosition.y < ( - ( m_Root.manualHeight / 2 + 100 ) ) )
			Init();
	}
}
