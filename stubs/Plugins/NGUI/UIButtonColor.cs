// Stand-in for NGUI's UIButtonColor: the state a button shows.
public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Disabled
    }

    State m_State = State.Normal;

    public State state
    {
        get { return m_State; }
        set { m_State = value; }
    }
}
