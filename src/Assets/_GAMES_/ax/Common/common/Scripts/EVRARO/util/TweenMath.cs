using UnityEngine;

// easing curves : the value between p_from and p_to at p_t (0 ~ 1)
public static class TweenMath
{
    public static float EaseInSine( float p_from, float p_to, float p_t )
    {
        return ( p_to - p_from ) * ( 1f - Mathf.Cos( p_t * Mathf.PI * 0.5f ) ) + p_from;
    }

    public static float EaseInOutSine( float p_from, float p_to, float p_t )
    {
        return ( p_to - p_from ) * 0.5f * ( 1f - Mathf.Cos( p_t * Mathf.PI ) ) + p_from;
    }

    public static float EaseInQuart( float p_from, float p_to, float p_t )
    {
        return ( p_to - p_from ) * p_t * p_t * p_t * p_t + p_from;
    }

    public static float EaseInQuint( float p_from, float p_to, float p_t )
    {
        return ( p_to - p_from ) * p_t * p_t * p_t * p_t * p_t + p_from;
    }

    public static float EaseOutQuint( float p_from, float p_to, float p_t )
    {
        p_t -= 1f;
        return ( p_to - p_from ) * ( p_t * p_t * p_t * p_t * p_t + 1f ) + p_from;
    }
}
