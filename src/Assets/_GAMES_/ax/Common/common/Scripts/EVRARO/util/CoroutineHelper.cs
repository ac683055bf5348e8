using System;
using System.Collections;
using UnityEngine;

namespace CYNOVIA.Common.Utils
{
    // runs an action later : when a condition holds, after a frame, after some seconds
    public class CoroutineHelper : ax.util.AXDontDestroyObject<CoroutineHelper>
    {
        public void wait_event( Func<bool> p_condition, Action p_action )
        {
            StartCoroutine( wait_event_routine( p_condition, p_action ) );
        }

        public void generate_coroutine_frame( Action p_action )
        {
            StartCoroutine( coroutine_frame_routine( p_action ) );
        }

        public void generate_coroutine_seconds( Action p_action, float p_seconds )
        {
            StartCoroutine( coroutine_seconds_routine( p_action, p_seconds ) );
        }

        public void AllStopCorutine()
        {
            StopAllCoroutines();
        }

        IEnumerator wait_event_routine( Func<bool> p_condition, Action p_action )
        {
            while ( p_condition() == false )
            {
                yield return null;
            }

            if ( p_action != null )
            {
                p_action();
            }
        }

        IEnumerator coroutine_frame_routine( Action p_action )
        {
            yield return null;

            p_action();
        }

        IEnumerator coroutine_seconds_routine( Action p_action, float p_seconds )
        {
            yield return new WaitForSeconds( p_seconds );

            p_action();
        }
    }
}
