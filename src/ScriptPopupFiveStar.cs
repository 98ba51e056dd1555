using UnityEngine;

// 별점 평가 팝업: 평가하기는 스토어를 열고, 닫히면 콜백에 돌려줄 값을 넘김
public class ScriptPopupFiveStar : ScriptPopupBase
{
	public void Click_Rate()
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL(G.BuildSettings.PatchUrl_APPLE);
		}
		else
		{
			Application.OpenURL(G.BuildSettings.PatchUrl_GOOGLE);
		}
		Close();
	}
}
