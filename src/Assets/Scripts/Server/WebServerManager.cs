/*
 * Runs HTTP requests as coroutines on a singleton component and reports the outcome through
 * callbacks. ConnectWebData starts a GET, or a POST when a WWWForm is given, while
 * ConnectWebDataJson posts raw bytes with the given headers. Both wait for the WWW to finish, pass
 * its error to onFailure or its text to onSuccess, and then dispose it. Each request overwrites
 * m_www, so the field refers only to the most recently started one.
 */
using CYNOVIA.Common.Utils;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class WebServerManager : DontDestroySingleton<WebServerManager> {
	private WWW							m_www			= null;

	protected override void _Awake()
	{
	}

    public void ConnectWebData(string webURL, Action<string> onSuccess, Action<string> onFailure)
    {	
		ConnectWebData(webURL, null, onSuccess, onFailure);
    }

	public void ConnectWebData(string webURL, WWWForm wwwForm, Action<string> onSuccess, Action<string> onFailure)
	{	
        StartCoroutine(_ConnectWebData(webURL, wwwForm, onSuccess, onFailure));
    }

    public void ConnectWebDataJson(string webURL, Dictionary<string, string> p_Header, byte[] p_dataArr, Action<string> onSuccess, Action<string> onFailure)
    {
        StartCoroutine(_ConnectWebDataJson(webURL, p_Header, p_dataArr, onSuccess, onFailure));
    }

	private IEnumerator _ConnectWebData(string webURL, WWWForm wwwForm, Action<string> onSuccess, Action<string> onFailure)
	{	
		WWW _www = null;

        if (wwwForm == null)
        {
			_www = new WWW(webURL);
        }
        else
        {
            _www = new WWW(webURL, wwwForm);
        }

        m_www = _www;
		// Suspends the coroutine until the download completes or fails; error and text are read
		// only after this point.
		yield return _www;

		if(_www != null)
		{
			try
            {	
				if(_www.error != null)
                {	
					if (onFailure != null)
					{	
						onFailure(_www.error);
						// yield break leaves the try block, but the finally clause still runs, so
						// the WWW is disposed on this path too.
						yield break;
					}

					throw new Exception(webURL + " ConnectWebData Error : " + _www.error);
				}

				if (onSuccess != null)
				{	
					onSuccess(_www.text);
				}
			}
			catch(Exception exception)
			{	
				onFailure("Exception Error : " + exception.ToString());
			}
			finally
			{	
				DisconnectWebData(_www);
			}
		}
		else
		{
			//no signal
			if (onFailure != null)
			{	
				onFailure("NullError");
			}
		}
	}

    private IEnumerator _ConnectWebDataJson(string webURL, Dictionary<string, string> p_Header, byte[] p_dataArr, Action<string> onSuccess, Action<string> onFailure)
    {
        WWW _www = null;
        _www = new WWW(webURL, p_dataArr, p_Header);
        m_www = _www;
        yield return _www;

        if (_www != null)
        {
            try
            {
                if (_www.error != null)
                {
                    // Here an error with no onFailure is dropped without throwing, whereas
                    // _ConnectWebData throws in that case.
                    if (onFailure != null)
                    {
                        onFailure(_www.error);
                    }
                }
                else
                {
                    if (onSuccess != null)
                    {
                        onSuccess(_www.text);
                    }
                }
            }
            catch (Exception exception)
            {
                onFailure("Exception Error : " + exception.ToString());
            }
            finally
            {
                DisconnectWebData(_www);
            }
        }
        else
        {
            //no signal
            if (onFailure != null)
            {
                onFailure("NullError");
            }
        }
    }

    public void DisconnectWebData(WWW _www)
	{
		if(_www != null)
			_www.Dispose();

		_www = null;
	}
}
