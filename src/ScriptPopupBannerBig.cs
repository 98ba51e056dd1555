using UnityEngine;

// 전면 배너 팝업 (빈 이미지 하나): 닫히면 콜백에 돌려줄 값을 넘김
public class ScriptPopupBannerBig : ScriptPopupBase
{
}
