/*
 * Decides which enemy kills drop an item and which item drops, then spawns items from a pool and
 * tracks the live ones. At Awake, each enemy row with a positive Index gets two shuffled queues:
 * 100 drop or no-drop flags, and item rows repeated by Probability. GetIngameItem pops from these
 * queues and rebuilds one when it empties, so drop rates hold exactly over each cycle rather than
 * per roll. Boss drops instead pick random entries from a weighted list inside a coroutine. Every
 * spawn path adds to m_IngameItemList, and RemoveIngameItemList takes items back out.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using CYNOVIA.Common.Utils;

public class InGameItemManager : NormalSingleton<InGameItemManager>
{
    /// <summary>
    /// Keyed by enemy Index. Each queue holds 1 (drop) or 0 (no drop) for each upcoming kill of
    /// that enemy.
    /// </summary>
    public Dictionary<int, Queue<int>> m_ItemDropDic = new Dictionary<int, Queue<int>>();
    /// <summary>
    /// Keyed by enemy Index. Each queue holds the item rows to hand out on that enemy's upcoming
    /// drops.
    /// </summary>
    public Dictionary<int, Queue<table_IngameItem_Info>> m_IngameItemDic = new Dictionary<int, Queue<table_IngameItem_Info>>();

    /// <summary>
    /// Every pooled item spawned through this class. Items leave the list only through
    /// RemoveIngameItemList.
    /// </summary>
    private List<IngameItem> m_IngameItemList = new List<IngameItem>();
    public List<IngameItem> IngameItemList{
        get { return m_IngameItemList; }
    }

    private table_Enemy_Info[] m_EnemyInfo_Arr;
    private table_IngameItem m_Table_IngameItem; //0.25 추가 획득 확률표 테이블 변수

    /// <summary>
    /// Holds the most recently spawned item; each CreateIngameItem overload overwrites it.
    /// </summary>
    private IngameItem m_IngameItem; //0.25 인게임 아이템 객체 변수

    private table_IngameItem_Info m_TempIngameItem_Info;

    protected override void _Awake()
    {
        // Must be loaded before InitItemDropProbability, because GetIngameItemQueue reads it.
        m_Table_IngameItem = DontDestroySingleton<TableLoadManager>.instance.get_table<table_IngameItem>();
        InitItemDropProbability();
    }

    /// <summary>
    /// 몬스터 퍼센테이지 % 계산기
    /// </summary>
    private void InitItemDropProbability()
    {
        // Only rows with an Index above 0 get queues, so GetIngameItem with any other index finds
        // no dictionary key.
        m_EnemyInfo_Arr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Enemy>().get_objects(x => x.Index > 0);
        for (int i = 0; i < m_EnemyInfo_Arr.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so each enemy Index must appear once in the
            // table.
            m_ItemDropDic.Add(m_EnemyInfo_Arr[i].Index, GetDropQueue(m_EnemyInfo_Arr[i].Index));
            m_IngameItemDic.Add(m_EnemyInfo_Arr[i].Index, GetIngameItemQueue(m_EnemyInfo_Arr[i].Index));
        }
    }

    /// <summary>
    /// 몬스터 고유번호값으로 몬스터 드랍 확
    /// 1 = 성공 0 = 실패
    /// </summary>
    /// <param name="p_Idx"></param>
    /// <returns></returns>
    private Queue<int> GetDropQueue(int p_Idx)
    {
        Queue<int> tempQueue = new Queue<int>(); //0~ 몬스터 데이터 수치만큼 돌고            
        table_Enemy_Info tempInfo = null;
        // Linear search; if several rows share p_Idx, the last one wins.
        for (int i = 0; i < m_EnemyInfo_Arr.Length; i++)
        {
            if (m_EnemyInfo_Arr[i].Index == p_Idx)
            {
                tempInfo = m_EnemyInfo_Arr[i];
            }
        }

        List<int> tempList = new List<int>();

        // Builds 100 slots and sets the first ItemDrop of them to 1. ItemDrop 30 gives 30 ones and
        // 70 zeros, so exactly 30 of the next 100 kills drop. ItemDrop 0 gives no drops, and 100
        // or more makes every kill drop.
        for (int i = 0; i < 100; i++)
        {
            int v_Value = 0;
            if (i < tempInfo.ItemDrop)
            {
                v_Value = 1;
            }
            tempList.Add(v_Value);
        }

        // Five Shuffle passes mix the order; the number of ones stays the same.
        for (int i = 0; i < 5; i++)
        {
            Shuffle(ref tempList);
        }

        for (int i = 0; i < tempList.Count; i++)
        {
            tempQueue.Enqueue(tempList[i]);
        }

        return tempQueue;
    }

    private Queue<table_IngameItem_Info> GetIngameItemQueue(int p_Idx)
    {
        Queue<table_IngameItem_Info> tempQueue = new Queue<table_IngameItem_Info>();

        table_Enemy_Info v_Enemy_Info = null;
        for (int i = 0; i < m_EnemyInfo_Arr.Length; i++)
        {
            if (m_EnemyInfo_Arr[i].Index == p_Idx)
            {
                v_Enemy_Info = m_EnemyInfo_Arr[i];
            }
        }

        table_IngameItem_Info[] v_Table_InGameItem_Info = m_Table_IngameItem.get_objects(x => x.GroupType == v_Enemy_Info.InGameItemGroup);

        List<table_IngameItem_Info> tempList = new List<table_IngameItem_Info>();

        // Each row is repeated Probability times. Rows with Probability 3 and 7 give a list of 10,
        // so each cycle of 10 drops hands out those rows 3 and 7 times.
        for (int i = 0; i < v_Table_InGameItem_Info.Length; i++)
        {
            for (int j = 0; j < v_Table_InGameItem_Info[i].Probability; j++)
            {
                tempList.Add(v_Table_InGameItem_Info[i]);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            Shuffle(ref tempList);
        }

        for (int i = 0; i < tempList.Count; i++)
        {
            tempQueue.Enqueue(tempList[i]);
        }

        return tempQueue;
    }

    /// <summary>
    /// Swaps every position with a random position anywhere in the list. The int form of
    /// Random.Range excludes its maximum, so randomIndex stays in 0..Count-1.
    /// </summary>
    private void Shuffle(ref List<int> deck)
    {
        for (int i = 0; i < deck.Count; i++)
        {
            int temp = deck[i];
            int randomIndex = Random.Range(0, deck.Count);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
    }

    /// <summary>
    /// The same swap pass, for item rows.
    /// </summary>
    private void Shuffle(ref List<table_IngameItem_Info> deck)
    {
        for (int i = 0; i < deck.Count; i++)
        {
            table_IngameItem_Info temp = deck[i];
            int randomIndex = Random.Range(0, deck.Count);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
    }
    
    /// <summary>
    /// 몬스터가 죽을 경우 아이템 드랍 여부
    /// </summary>
    /// <param name="p_Idx"></param>
    /// <param name="p_ActiveTrans"></param>
    public void GetIngameItem(int p_Idx, Transform p_ActiveTrans)
    {
        int dropRatio = 0;
        // Each kill uses up one flag, whether or not it drops.
        dropRatio = m_ItemDropDic[p_Idx].Dequeue();

        if (dropRatio > 0)
        {
            // An item row is used up only on a drop, so the item queue cycles per drop, not per
            // kill.
            table_IngameItem_Info itemInfo = m_IngameItemDic[p_Idx].Dequeue();
            CreateIngameItem(itemInfo, p_ActiveTrans);

            // Refilled as soon as it empties, so the next drop never dequeues from an empty queue.
            if (m_IngameItemDic[p_Idx].Count <= 0)
            {
                m_IngameItemDic[p_Idx] = GetIngameItemQueue(p_Idx);
            }
        }

        // The same refill for the flag queue, checked on every kill.
        if (m_ItemDropDic[p_Idx].Count <= 0)
        {
            m_ItemDropDic[p_Idx] = GetDropQueue(p_Idx);
        }
    }

    /// <summary>
    /// 보스가 죽을때 드랍하는 아이템
    /// </summary>
    /// <param name="p_Group"></param>
    /// <param name="p_Min"></param>
    /// <param name="p_Max"></param>
    /// <param name="p_Pos"></param>
    public void GetIngameBossItem(int p_Group, int p_Min, int p_Max, Vector3 p_Pos)
    {
        // Builds the same Probability-weighted list as GetIngameItemQueue, but for the given group
        // and without a queue.
        table_IngameItem_Info[] v_Table_InGameItem_Info = m_Table_IngameItem.get_objects(x => x.GroupType == p_Group);

        List<table_IngameItem_Info> tempList = new List<table_IngameItem_Info>();

        for (int i = 0; i < v_Table_InGameItem_Info.Length; i++)
        {
            for (int j = 0; j < v_Table_InGameItem_Info[i].Probability; j++)
            {
                tempList.Add(v_Table_InGameItem_Info[i]);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            Shuffle(ref tempList);
        }

        // The int form of Random.Range excludes its maximum, hence the +1: p_Min 2 and p_Max 4
        // give 2, 3 or 4 items.
        int CreateCount = Random.Range(p_Min, p_Max + 1);

        // Spawns over time in a coroutine, with a 0.1 delay between items, all at p_Pos.
        StartCoroutine(CreateIngameItem(tempList, CreateCount, 0.1f, p_Pos));
    }

    /// <summary>
    /// 인게임 아이템 생성.
    /// </summary>
    /// <param name="p_Info"></param>
    /// <param name="p_ActiveTrans"></param>
    private void CreateIngameItem(table_IngameItem_Info p_Info, Transform p_ActiveTrans)
    {
        // Takes a pooled object by the row's PrefabName and places it where the transform is at
        // this moment; the item does not follow the transform afterwards.
        m_IngameItem = NormalSingleton<IngameItemPoolManager>.instance.Get_pool_object(p_Info.PrefabName);
        m_IngameItem.SetIngameItem(p_Info);
        m_IngameItem.m_Trans.position = p_ActiveTrans.position;

        m_IngameItemList.Add( m_IngameItem );
    }

    private void CreateIngameItem(table_IngameItem_Info p_Info, Vector3 p_ActivePos)
    {
        m_IngameItem = NormalSingleton<IngameItemPoolManager>.instance.Get_pool_object(p_Info.PrefabName);
        m_IngameItem.SetIngameItem(p_Info);
        m_IngameItem.m_Trans.position = p_ActivePos;

        m_IngameItemList.Add( m_IngameItem );
    }

    //0.25 추가 획득량(스킬 획득확률 퍼센테이지 100%일 경우. 100%이상일 경우 횟수) == 테이블 인덱스. 여기에서 표는 이미 가져왔으며. 획득 개수를 표 횟수 만큼 IngameItem에 수정.
    /// <summary>
    /// 인게임 아이템 생성. 일반적으로 사용 안할듯.
    /// </summary>
    /// <param name="p_TempIdx"></param>
    /// <param name="p_GetValue"></param>
    /// <param name="p_ActivePos"></param>
    /// <param name="p_MoveSpeed"></param>
    public void CreateIngameItem(int p_TempIdx, int p_GetValue, Vector3 p_ActivePos, float p_MoveSpeed)
    {
        // Writes p_GetValue into the Get field of the row object the table returns, then spawns
        // from that row.
        m_TempIngameItem_Info = m_Table_IngameItem.get_object<table_IngameItem_Info>(p_TempIdx);
        m_TempIngameItem_Info.Get = p_GetValue;

        m_IngameItem = NormalSingleton<IngameItemPoolManager>.instance.Get_pool_object(m_TempIngameItem_Info.PrefabName);
        m_IngameItem.SetIngameItem(m_TempIngameItem_Info);
        m_IngameItem.m_Trans.position = p_ActivePos;
        m_IngameItem.SetMoveSpeed(p_MoveSpeed);

        m_IngameItemList.Add( m_IngameItem );
    }

    //0.25 추가 생성
    public void CreateIngameItem(int p_TempIdx, string p_PrefabName, int p_GetValue, Vector3 p_ActivePos, float p_MoveSpeed)
    {
        // The JsonUtility round trip creates a separate table_IngameItem_Info, so setting Get and
        // PrefabName here changes only this spawn's data.
        m_TempIngameItem_Info = JsonUtility.FromJson<table_IngameItem_Info>(JsonUtility.ToJson(m_Table_IngameItem.get_object<table_IngameItem_Info>(p_TempIdx)));
        m_TempIngameItem_Info.Get = p_GetValue;

        m_TempIngameItem_Info.PrefabName = p_PrefabName;

        // The pool lookup uses the overridden PrefabName, so a different prefab can be spawned
        // with this row's other values.
        m_IngameItem = NormalSingleton<IngameItemPoolManager>.instance.Get_pool_object(m_TempIngameItem_Info.PrefabName);
        m_IngameItem.SetIngameItem(m_TempIngameItem_Info);
        m_IngameItem.m_Trans.position = p_ActivePos;
        m_IngameItem.SetMoveSpeed(p_MoveSpeed);

        m_IngameItemList.Add(m_IngameItem);
    }

    /// <summary>
    /// 아이템 갯수후 생성.
    /// </summary>
    /// <param name="p_List"></param>
    /// <param name="p_Count"></param>
    /// <param name="p_DelayTime"></param>
    /// <param name="p_Pos"></param>
    /// <returns></returns>
    private IEnumerator CreateIngameItem(List<table_IngameItem_Info> p_List, int p_Count, float p_DelayTime, Vector3 p_Pos)
    {
        // Each pass picks a random entry from the weighted list, so picks follow Probability but
        // can repeat. A p_Count of 0 or less spawns nothing.
        while (p_Count > 0)
        {
            CreateIngameItem(p_List[Random.Range(0, p_List.Count)], p_Pos);
            // Waits on Yielders.Get(p_DelayTime) after every spawn, the last one included.
            yield return Yielders.Get( p_DelayTime);
            p_Count--;
        }
    }

    public void RemoveIngameItemList(IngameItem p_Item)
    {
        // The Contains check makes removing an untracked item do nothing; Remove drops only the
        // first match.
        if (m_IngameItemList.Contains(p_Item))
        {
            m_IngameItemList.Remove(p_Item);
        }
    }
}
