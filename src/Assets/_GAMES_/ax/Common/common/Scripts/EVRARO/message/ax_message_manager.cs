/*
 * Routes game events to subscribers, either by string key or by enum value. Messages go out at
 * once through SendMsg, or one frame later through PostMessageQueue, which Update drains on the
 * main thread. Enum subscribers live in a fixed list of 184 delegate slots indexed by the enum's
 * integer value and filled with nulls in _Awake, so enum subscriptions must wait until _Awake has
 * run. String subscribers live in a dictionary whose entries are dropped when removing a handler
 * leaves them null. The mm_ classes further down only hold the values given to their constructors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYNOVIA.Common.Utils;

namespace CYNOVIA.Common.Utils
{
	public class MessageManager : DontDestroySingleton<MessageManager>
	{
		public delegate void MessageHandler( string message, object obj );
		/// <summary>
		/// String-keyed handlers; RemoveReceiver deletes a key as soon as removing a handler leaves
		/// its combined delegate null.
		/// </summary>
		private Dictionary<string, MessageHandler> mHandlerList = new Dictionary<string, MessageHandler>();
		
		public delegate void MessageHandler_enum( e_message_manager message, object obj );
		/// <summary>
		/// One slot per enum value, indexed by (int)value; any value outside 0..183 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private List<MessageHandler_enum> mHandlerList_enum;
		
		/// <summary>
		/// The enum SendMsg sets this just before dispatch and never resets it, so handlers can
		/// read who sent the current message. Dequeued posts leave it unchanged.
		/// </summary>
		public object current_message_caller
		{
			get;
			private set;
		}
		
		protected override void _Awake()
		{
			// Pre-filling with null makes all 184 indices valid, because += on a List element
			// reads the slot first; an empty list would throw on the first subscription.
			mHandlerList_enum = new List<MessageHandler_enum>( 184 );
			for ( int i = 0; i < 184; ++i )
			{
				mHandlerList_enum.Add( null );
			}
		}

		public void AddReceiver( string message, MessageHandler handler )
		{
			if( mHandlerList.ContainsKey( message ))
			{
				// Delegate += appends, so a handler added twice is called twice per message.
				mHandlerList[ message ] += handler;
			}
			else
			{
				mHandlerList.Add( message, handler );
			}
		}

		public void AddReceiver( MessageHandler_enum handler, params e_message_manager[] messages )
		{
			for ( int i = 0; i < messages.Length; ++i )
			{
				// A null slot combined with a handler yields that handler alone; a value listed
				// twice in messages subscribes the handler twice to that slot.
				mHandlerList_enum[ (int) messages[i] ] += handler;
			}
		}
		
		public void RemoveReceiver( string message, MessageHandler handler )
		{
			if( mHandlerList.ContainsKey( message ))
			{
				// Delegate -= removes only the last matching occurrence, so a handler added twice
				// needs two removals.
				mHandlerList[ message ] -= handler;
				
				if( mHandlerList[ message ] == null )
				{
					mHandlerList.Remove( message );
				}
			}
			else
			{
				// remove all..( including null event . )
				mHandlerList.Remove( message );
			}
		}		
		
		public void RemoveReceiver( e_message_manager message, MessageHandler_enum handler )
		{
			mHandlerList_enum[ (int)message ] -= handler;
		}
		
		public void RemoveAllReceiver( MessageHandler_enum handler )
		{
			for ( int i = 0; i < 184; ++i )
			{
				// Strips one occurrence of the handler from every slot; slots where it is absent
				// stay unchanged.
				mHandlerList_enum[ i ] -= handler;	
			}
		}
		
		public void SendMsg(  string message, object obj = null )
		{
			if( mHandlerList.ContainsKey( message ))
			{
				// Handlers run synchronously in subscription order, and an exception in one skips
				// the rest.
				mHandlerList[ message ]( message, obj );
			}
		}

		public void SendMsg( e_message_manager message, object obj = null, object caller = null )
		{
			current_message_caller = caller;
			if( mHandlerList_enum[ (int)message ] != null )
			{
				mHandlerList_enum[ (int)message ]( message, obj );
			}
		}
		
		void Update()
		{
			dequeue_message_object();
		}
		
		void dequeue_message_object()
		{
			// This lock matches the one in PostMsg, so other threads block while this frame's
			// messages are dispatched. Posts made on the main thread from inside a handler
			// re-enter the lock and land after the snapshot.
			lock ( TSingleton<PostMessageQueue>.Instance.m_queue_message_object.SyncRoot )
			{
				if ( TSingleton<PostMessageQueue>.Instance.m_queue_message_object.Count > 0 )
				{
					// Dispatching from a snapshot and then dequeuing exactly items.Length entries
					// leaves messages posted during dispatch for the next Update. Example: 3 are
					// queued and a handler posts 1 more; 3 are dequeued and 1 remains.
					object[] items = TSingleton<PostMessageQueue>.Instance.m_queue_message_object.ToArray();
					IEnumerator iter = items.GetEnumerator();
					message_object obj = null;
					while ( iter.MoveNext() )
					{
						obj = iter.Current as message_object;
						
						// Posted messages carry no caller, and current_message_caller is not
						// touched here.
						if( mHandlerList_enum[ (int)obj.message ] != null )
						{
							mHandlerList_enum[ (int)obj.message ]( obj.message, obj.obj );
						}
					}
					
					for ( int i = 0; i < items.Length; ++i )
					{
						TSingleton<PostMessageQueue>.Instance.m_queue_message_object.Dequeue();
					}
				}
			}
		}

		public static void SAFE_RemoveAllReceiver( MessageHandler_enum handler )
		{
			// Skips unsubscribing when NormalSingleton<MessageManager>.isAlive is false, rather
			// than going through instance.
			if( NormalSingleton< MessageManager >.isAlive )
			{
				MessageManager.instance.RemoveAllReceiver( handler );
			}
		}
	}
	
	/// <summary>
	/// Pairs an enum message with its payload for PostMessageQueue; the caller passed to PostMsg is
	/// not stored.
	/// </summary>
	class message_object
	{
		public e_message_manager message;
		public object obj;
		
		public message_object( e_message_manager p_message, object p_obj )
		{
			message = p_message;
			obj = p_obj;
		}
	}
	
	/// <summary>
	/// Holds posted messages in a non-generic Queue guarded by its SyncRoot; only MessageManager's
	/// per-frame drain removes them.
	/// </summary>
	class PostMessageQueue : TSingleton< PostMessageQueue >
	{
		public Queue m_queue_message_object;
		
		public PostMessageQueue()
		{
			m_queue_message_object = new Queue();	
		}

		public void PostMsg( e_message_manager message, object obj = null, object caller = null )
		{
			lock( m_queue_message_object.SyncRoot )
			{
                m_queue_message_object.Enqueue( new message_object( message, obj ) );
			}
		}
	}



    public class mm_axf_ingame_ui_stage
    {
        public int m_StageNumber;
        public StageType m_StageType;

        public mm_axf_ingame_ui_stage()
        { }

        public mm_axf_ingame_ui_stage( int p_StageNum, StageType p_StageType )
        {
            m_StageNumber = p_StageNum;
            m_StageType = p_StageType;
        }
    }



    public class mm_axf_ingame_playerdata
    {
        public int m_Idx;
        public int m_Level;
        public int m_PlayerCount;
        public int m_ShieldIdx;
        public int m_ShieldCount;
        public int m_AssistantIdx;
        public int m_AssistantLevel;
        public int m_HelperIdx;
        public int m_BombIdx;
        public int m_BombCount;
        public int m_NitroIdx;
        public int m_NitroCount;


        public mm_axf_ingame_playerdata()
        { }

        public mm_axf_ingame_playerdata( int p_Idx, int p_Level, int p_PCount, int p_ShieldIdx, int p_ShieldCount, int p_AssitantsIdx, int p_AssistantLevel,
                                        int p_HelperIdx, int p_BombIdx, int p_BombCount, int p_NitroIdx, int p_NitroCount )
        {
            m_Idx = p_Idx;
            m_Level = p_Level;
            m_PlayerCount = p_PCount;

            m_ShieldIdx = p_ShieldIdx;
            m_ShieldCount = p_ShieldCount;

            m_AssistantIdx = p_AssitantsIdx;
            m_AssistantLevel = p_AssistantLevel;

            m_HelperIdx = p_HelperIdx;

            m_BombIdx = p_BombIdx;
            m_BombCount = p_BombCount;


            m_NitroIdx = p_NitroIdx;
            m_NitroCount = p_NitroCount;
        }
    }


    public class mm_axf_ingame_EnemyInfoData
    {
        public table_Enemy_Info m_Info;

        public mm_axf_ingame_EnemyInfoData()
        { }

        public mm_axf_ingame_EnemyInfoData( table_Enemy_Info p_Info )
        {
            m_Info = p_Info;
        }
    }


    // managed player pool object
    public class mm_axf_player_base : interface_pool_object
    {
        public int seq = 0;

        public mm_axf_player_base()
        { }

        public mm_axf_player_base( int p_seq )
        {
            seq = p_seq;
        }

        public void on_one_time_init_pool() { }
        public void on_one_time_release_pool() { }
        /// <summary>
        /// Refreshing from the pool resets seq to -1 until a sender assigns one.
        /// </summary>
        public void on_refresh_object_pool() { seq = -1; }
        public void on_store_object_pool() { }
    }

    // hit > enemy bullet
    public class mm_axf_collision_bullet : mm_axf_player_base
    {
        public int m_bullet_power;

        public mm_axf_collision_bullet()
        { }

        public mm_axf_collision_bullet( int p_bulletpower )
        {
            m_bullet_power = p_bulletpower;
        }
    }







    public class mm_axf_PlayMode
    {
        public int m_PlayMode;
        public int m_Deck;
        public int m_StageIndex;

        public mm_axf_PlayMode( int p_Mode, int p_Deck, int p_Index = 0 )
        {
            m_PlayMode = p_Mode;
            m_Deck = p_Deck;
            m_StageIndex = p_Index;
        }
    }

    public class mm_axf_Ranking
    {
        public int m_PlayMode;
        public int m_Refresh;

        public mm_axf_Ranking( int p_Mode, int p_Refresh = 0 )
        {
            m_PlayMode = p_Mode;
            m_Refresh = p_Refresh;
        }
    }

    public class mm_axf_Ranking_Reward
    {
        public int m_PlayMode;
        public int m_RankType;


        public mm_axf_Ranking_Reward( int p_PlayMode, int p_RankType )
        {
            m_PlayMode = p_PlayMode;
            m_RankType = p_RankType;
        }
    }

    public class mm_axf_ShopBuyItem
    {
        public int m_ItemIdx;
        public Vector3 m_SuccessPos;

        public mm_axf_ShopBuyItem( int p_Index, Vector3 p_SuccessPos )
        {
            m_ItemIdx = p_Index;
            m_SuccessPos = p_SuccessPos;
        }
    }

    public class mm_axf_MissionLoad
    {
        public int m_MissionLoadType;

        public mm_axf_MissionLoad( int p_Type )
        {
            m_MissionLoadType = p_Type;
        }
    }


    public class mm_axf_MissionReward
    {
        public int m_MissionIndex;

        public mm_axf_MissionReward( int p_Index )
        {
            m_MissionIndex = p_Index;
        }
    }

    public class mm_axf_MissionBoxReward
    {
        public int m_MissionType;

        public mm_axf_MissionBoxReward( int p_Type )
        {
            m_MissionType = p_Type;
        }
    }


    public class mm_axf_InappPaymentServer
    {
        public int m_StoreType;
        public int m_Index;

        public mm_axf_InappPaymentServer( int p_Type, int p_Index )
        {
            m_StoreType = p_Type;
            m_Index = p_Index;
        }
    }
}
