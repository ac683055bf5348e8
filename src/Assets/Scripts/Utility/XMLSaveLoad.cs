/*
 * Writes a text file holding a header line followed by a braced block of "name = value," lines
 * built from a dictionary. If the target file already exists, the method returns without writing
 * anything.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class EnumEditor
{
	public Dictionary<string, int> enumList;

	private string enumFilePath = Application.dataPath + "/Scripts/Excel/";
	public string[] classcharac = new string[]{ "{", "}", ",", "=","\n" };

	public EnumEditor ()
	{
	}

	public void CreateEnumFile( Dictionary<string, int> _enumList , string _filename , string _classheader )
	{	
		string _filepath = enumFilePath + _filename;

		if( File.Exists( _filepath)  == true)
			return;

		var _fileStream = new FileStream( _filepath, FileMode.OpenOrCreate);
		// Encoding.Unicode writes the file as UTF-16.
		var _streamWriter = new StreamWriter( _fileStream, System.Text.Encoding.Unicode);
		System.Text.StringBuilder _sb = new System.Text.StringBuilder ();
		var _keys = _enumList.Keys;

		_sb.Append (_classheader);
		_sb.AppendLine ();
		_sb.Append (classcharac [0]);
		_sb.AppendLine ();

		int _out = 0;

		foreach( string _key in _keys)
		{
			if (_enumList.TryGetValue (_key, out _out))
				_sb.AppendFormat ("\t{0} {1} {2}{3}{4}", _key, classcharac[3], _out, classcharac[2], classcharac[4]);
		}

		_sb.AppendLine ();
		_sb.Append (classcharac [1]);

		_streamWriter.WriteLine( _sb.ToString() );
		_streamWriter.Flush();
		_streamWriter.Close();
		_fileStream.Close ();

	}
}
