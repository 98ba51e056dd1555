/*
 * Each frame, places the ship at the intro animation's slot 30002 until the animation pauses and
 * is destroyed; AddStone spawns ten copies of the stone template.
 */
using UnityEngine;

public class PerpomensTest : MonoBehaviour {

	public UIRoot m_Root;

	public AF_SPRITE_ANI m_StartAni;

	public AF_SPRITE_ANI m_Ship;

	public AF_SPRITE_ANI m_Block;


	Vector2 m_pos_ship;
	Vector3 m_pos_new = new Vector3();


	// Use this for initialization
	void Start () {
		m_Ship.GetComponent<ZOOM_SCROLL>().degrees = new Vector2( m_Root.manualWidth / 2 , m_Root.manualHeight / 2 );
	}
	
	// Update is called once per frame
	void Update () {

		if( m_StartAni != null && m_StartAni.GetComponent<AF_SPRITE_ANI>().m_isPause )
		{
			Destroy( m_StartAni.gameObject );
			m_StartAni = null;
		}

		// The slot position is relative to the animation, so an animation at (10, 20) with slot
		// (5, -3) puts the ship at (15, 17).
		if( m_StartAni != null && m_StartAni.Get_SlotPos( 30002 , ref m_pos_ship ) )
		{
			m_pos_new.x = m_StartAni.transform.localPosition.x + m_pos_ship.x;
			m_pos_new.y = m_StartAni.transform.localPosition.y + m_pos_ship.y;

			m_Ship.transform.localPosition = m_pos_new;
		}
	}

	public void AddStone()
	{
		for( int i = 0 ; i < 10 ; ++i )
		{
			// Clones go under the template's parent and take that parent's scale.
			GameObject obj = Instantiate (m_Block.gameObject); 
		  	obj.SetActive(true);
		  	obj.transform.parent = m_Block.gameObject.transform.parent;
		  	obj.transform.localScale = m_Block.gameObject.transform.parent.localScale;
		}
	}
}
