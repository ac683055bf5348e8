/*
 * Sends enum messages carrying an mm_axf_player_base through MessageManager, borrowing the payload
 * from a pool of 100 when the caller gives none. init must run first, because the pool is created
 * only there; repeat calls return early.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public static class TC_player_message_manager
{
    static AX_object_pool_manager m_message_pool;

    public static void init()
    {
        if ( m_message_pool != null )
            return;

        m_message_pool = new AX_object_pool_manager();

        m_message_pool.register_pool<mm_axf_player_base>( "mm_axf_player_base", 100 );
    }

    public static void send_message( e_message_manager p_message, int seq, mm_axf_player_base p_param = null )
    {
        if ( p_param == null )
        {
            // The borrowed object goes back to the pool right after the synchronous dispatch
            // returns, so handlers must copy seq rather than keep the reference.
            p_param = m_message_pool.pop( "mm_axf_player_base" ) as mm_axf_player_base;
            p_param.seq = seq;

            if ( MessageManager.isAlive )
            {
                MessageManager.instance.SendMsg( p_message, p_param );
            }

            m_message_pool.store<mm_axf_player_base>( "mm_axf_player_base", p_param );
        }
        else
        {
            p_param.seq = seq;

            if ( MessageManager.isAlive )
            {
                MessageManager.instance.SendMsg( p_message, p_param );
            }
        }
    }

    public static void send_hero_message( e_message_manager p_message, mm_axf_player_base p_param = null )
    {
        send_message( p_message, 0, p_param );
    }
}
