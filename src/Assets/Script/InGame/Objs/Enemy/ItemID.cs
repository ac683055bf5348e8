// Enemy.Death 의 인자
public static class ItemID
{
    public const int Normal = 0;    // 부위 지정 없는 일반 죽음
}
