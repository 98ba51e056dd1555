using UnityEngine;

//astronaut
//1. 옆에서 들어와 천천히 떠오르며 옆으로 떠다님
//2. 로켓에 닿으면 죽음
//3. 화면 밖 / DownWall 에서 사라짐
public class astronaut : UFO
{
    void Awake()
    {
        fAct_dis = 100;
        fMoveX = 4;
        fMoveY = 2;
        nAniRight = 40070;
        nAniLeft = 40069;
    }
}
