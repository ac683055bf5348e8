namespace CYNOVIA.Join.Ingame
{
    // the ingame session room
    public static class SessionRoom
    {
    }
}
