/*
 * Static wrappers that store and read int, float and string values by key in Unity PlayerPrefs,
 * and delete one key or every key.
 */
using UnityEngine;

public class game_local_data
{
    public static void set_local_data_int(string p_key, int p_value)
    {
        PlayerPrefs.SetInt(p_key, p_value);
    }
    public static void set_local_data_float(string p_key, float p_value)
    {
        PlayerPrefs.SetFloat(p_key, p_value);
    }
    public static void set_local_data_string(string p_key, string p_value)
    {
        PlayerPrefs.SetString(p_key, p_value);
    }

    public static int get_local_data_int( string p_key )
    {
        // PlayerPrefs returns 0 for an absent key, so a missing key and a stored 0 look the same
        // here.
        return PlayerPrefs.GetInt( p_key );
    }
    public static float get_local_data_float( string p_key )
    {
        return PlayerPrefs.GetFloat( p_key );
    }
    public static string get_local_data_string( string p_key )
    {
        return PlayerPrefs.GetString( p_key );
    }

    public static void delete_data( string p_key )
    {
        PlayerPrefs.DeleteKey( p_key );
    }
    public static void delete_data_all()
    {
        PlayerPrefs.DeleteAll();
    }
    
}
