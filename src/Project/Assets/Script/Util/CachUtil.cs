using System;
using System.Collections.Generic;
using UnityEngine;

public static class GallgPreafabCacshe
{
	static  Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

	public static T LoadPregabWithAssets<T>(string path) where T : class
	{
		if (_prefabs.ContainsKey(path))
		{
			return _prefabs[path].GetComponent<T>();
		}
		else
		{
			GameObject _gameObject = Resources.Load(path) as GameObject;
			if (_gameObject != null)
			{
				_prefabs.Add(path, _gameObject);
				return _gameObject.GetComponent<T>();
			}
		}
		return null;
	}

	public static GameObject LoadPregabWithAssets(string path)
	{
		if (_prefabs.ContainsKey(path))
		{
			return _prefabs[path];
		}
		else
		{
			GameObject _gameObject = Resources.Load(path) as GameObject;
			if (_gameObject != null)
			{
				_prefabs.Add(path, _gameObject);
				return _gameObject;
			}
		}

		return null;
	}


	public static void ClearCache()
	{
		_prefabs.Clear();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
