using UnityEngine;

public class cUIScrollListBase : MonoBehaviour //스크롤 리스트 Item 베이스
{
}
