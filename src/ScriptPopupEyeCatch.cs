using UnityEngine;
using UnityEngine.SceneManagement;

// 화면 전체 페이드 인 / 아웃: 끝나면 스스로 없어지고, 이동할 씬이 있으면 그 씬을 부름
public class ScriptPopupEyeCatch : MonoBehaviour {

	public GameObject m_sprite_fade;

	private string m_moveScene = null;

	public void Init(bool _isFadeOut, string _moveScene)
	{
		m_moveScene = _moveScene;

		TweenAlpha _tween = m_sprite_fade.GetComponent<TweenAlpha> ();
		_tween.from = _isFadeOut ? 0f : 1f;
		_tween.to = _isFadeOut ? 1f : 0f;
		_tween.ResetToBeginning ();
		_tween.PlayForward ();
	}

	public void Finished()
	{
		Destroy (this.gameObject);

		if (string.IsNullOrEmpty (m_moveScene) == false)
		{
			SceneManager.LoadScene (m_moveScene);
		}
	}
}
