/*
 * Wraps arrays in a serializable object with a data field, because Unity's JsonUtility only reads
 * and writes objects at the top level. Also builds a JSON content-type header together with UTF-8
 * body bytes.
 */
using System.Collections.Generic;
using UnityEngine;

public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        // The input must be an object whose array sits under "data".
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.data;
    }

    

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.data = array;
        return JsonUtility.ToJson(wrapper);
    }


    public static Dictionary<string, string> GetJsonToDic(string p_Data, ref byte[] p_ByteArr)
    {
        Dictionary<string, string> latitude = new Dictionary<string, string>();
        latitude.Add("Content-Type", "text/json");
        p_ByteArr = System.Text.Encoding.UTF8.GetBytes(p_Data);

        return latitude;
    }





    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] data;
    }
}
