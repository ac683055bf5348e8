namespace CYNOVIA.Join.Ingame
{
    // 인게임 세션 룸
    public static class SessionRoom
    {
    }
}
