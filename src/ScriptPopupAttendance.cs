using UnityEngine;

// 출석 보상 팝업: 닫히면 콜백에 돌려줄 값을 넘김
public class ScriptPopupAttendance : ScriptPopupBase
{
}
