/*
 * Fetches a URL in a coroutine, decodes the body from Base64 into UTF-8 JSON, and passes the
 * object parsed by JsonUtility to a callback. The component adds itself to the GameManager object
 * on first access.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class HttpRequestManager : MonoBehaviour
{
    private static HttpRequestManager m_Instance;

    public static HttpRequestManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<HttpRequestManager>();
            }

            return m_Instance;
        }
    }

    public void Request<T>(string url, Action<T> finishCallBack = null, bool FailedToDo = false)
    {
        // Returns at once; the callback runs in a later frame.
        StartCoroutine(RequestCoroutine(url, finishCallBack, FailedToDo));
    }

    private IEnumerator RequestCoroutine<T>(string url, Action<T> finishCallBack, bool FailedToDo)
    {
        WWW request = new WWW(url);

        yield return request;

        if (request.isDone && string.IsNullOrEmpty(request.error))
        {
            // A body that is not valid Base64 makes FromBase64String throw. That ends the
            // coroutine without calling the callback.
            byte[] byteString = Convert.FromBase64String(request.text);
            string jsonString = Encoding.UTF8.GetString(byteString);

            Debug.Log(string.Format("Receive:{0}", jsonString));

            T obj = JsonUtility.FromJson<T>(jsonString);

            if (finishCallBack != null)
            {
                finishCallBack(obj);
            }
        }
        else if (FailedToDo)
        {
            // When FailedToDo is set, a failed request still calls back, with a new T made by its
            // parameterless constructor instead of parsed data.
            Type type = typeof(T);

            T obj = (T)type.Assembly.CreateInstance(type.FullName);

            if (finishCallBack != null)
            {
                finishCallBack(obj);
            }
        }
    }
}
