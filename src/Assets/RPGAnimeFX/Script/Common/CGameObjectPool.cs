/*
 * Keeps a stack of reusable objects of reference type T, made by a caller-supplied factory.
 * allocate pushes count new objects, pop hands one out after refilling the stack when it is empty,
 * and push returns an object for reuse. After the empty constructor, alloc_object and set_func
 * must both run before any use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//게임 오브젝트 로딩 후, 재 사용 계산
public class CGameObjectPool<T> where T : class
{
	public delegate T Func();

	/// <summary>
	/// Declared as short, so one batch holds at most 32767 objects.
	/// </summary>
	private short						count;
    private string                      m_resource_path;
	private Func						create_fn;
	private Stack<T>					objects;

	public CGameObjectPool(){}

	//생성자 사용 시 리스트를 갯수와 함께 할당한다
	public CGameObjectPool(short count, Func fn)
	{
		this.count = count;
		create_fn  = fn;
		this.objects = new Stack<T>(this.count);
	}

	//생성 후 리스트를 갯수와 함께 할당해준다
	public void alloc_object(short m_count)
	{
		this.count = m_count;
		this.objects = new Stack<T>(this.count);
	}

	public void set_resource_path(string p_path)
    {
        m_resource_path = p_path;
    }

    public string get_resource_path()
    {
        return m_resource_path;
    }

	public void set_func(Func fn)
	{
		create_fn = fn;
	}

    public void allocate()
	{
		for(int i = 0; i < count; i++)
			objects.Push(create_fn());
	}

    public void deallocate(System.Action<T> p_callback)
    {
        foreach (T p in objects)
            p_callback(p);       

        objects.Clear();
        objects = null;
    }

	public T pop()
	{
		// With count 5, popping from an empty stack creates five objects and returns one, leaving
		// four on the stack.
		if(objects.Count <= 0)
			allocate();

		return objects.Pop();
	}

	public void push(T obj)
	{
        objects.Push(obj);
	}
}

//CGameObjectPool를 사용하기 위한 오브젝트 이름, 갯수 정보 데이타 코드
[System.Serializable]
public class object_pool_data
{
    public string m_object_name;
    public int    m_object_count;

    public object_pool_data() { }

    public void SetPoolData(string p_Name, int p_Count)
    {
        m_object_name = p_Name;
        m_object_count = p_Count;
    }
}
