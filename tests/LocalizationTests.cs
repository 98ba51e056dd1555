using UnityEngine;
using Xunit;

// STM.I.Trans on the shipped lang table
public class LocalizationTests
{
    [Fact]
    public void Trans_English_KoreanSourceGivesEnglishColumn_UnknownTextUnchanged()
    {
        TestWorld.Start();

        Assert.Equal("Not enough stars", STM.I.Trans("별 부족"));
        // quoted fields: commas, a line break, doubled quotes
        Assert.Equal("Left, right! Tap, tap!\r\nSteer the rocket and fly into space!",
            STM.I.Trans("왼쪽! 오른쪽! 손가락을 탭!탭!\r\n로켓을 조종하여 우주로 날아가세요!"));
        Assert.Equal("(Push) Turn it ON/OFF in \"Settings\"", STM.I.Trans("(Push) '환경설정'에서 ON/OFF 가능"));
        Assert.Equal("표에 없는 글", STM.I.Trans("표에 없는 글"));
    }
}
