// arguments of Enemy.Death
public static class ItemID
{
    public const int Normal = 0;    // plain death, no body part named
}
