using UnityEngine;

// 줄(Line)들의 부모 맵: 로켓이 노란 줄 위로 지나가면 그 줄을 없앤다
public class TileMapping : MonoBehaviour
{
    public void KillLine()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject _line = transform.GetChild(i).gameObject;
            if (_line.tag == "YellowLine")
            {
                Destroy(_line);
            }
        }
    }
}
