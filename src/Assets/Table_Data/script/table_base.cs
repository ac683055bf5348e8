using System;
using System.Collections.Generic;
using System.Linq;

public abstract class table_base<T> : interface_table_base where T : table_object_base
{
    protected Dictionary<int, T> dataList = new Dictionary<int, T>();

    protected abstract string binpath { get; }

    public override void load_data()
    {
        is_init_finished = true;
    }

    public override void release_data()
    {
        dataList.Clear();
        is_init_finished = false;
    }

    public override Type object_type()
    {
        return typeof(T);
    }

    public override table_object_base get_object(int p_key)
    {
        T _z_object;
        dataList.TryGetValue(p_key, out _z_object);
        return _z_object;
    }

    public override TObject get_object<TObject>(int p_key)
    {
        return get_object(p_key) as TObject;
    }

    public TObject get_object<TObject>(Func<TObject, bool> p_func) where TObject : table_object_base
    {
        return dataList.Values.OfType<TObject>().FirstOrDefault(p_func);
    }

    public T[] get_objects(Func<T, bool> p_func)
    {
        return dataList.Values.Where(p_func).ToArray();
    }

    // 서버에서 받은 순서대로 p_index 번째 데이터를 반환한다.
    public T GetClassListValue(int p_index)
    {
        return dataList.Values.ElementAt(p_index);
    }
}
