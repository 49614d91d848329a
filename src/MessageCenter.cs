/*
 * Keeps one multicast delegate per string key. AddListener chains callbacks, RemoveListener takes
 * one off, and Run calls the whole chain with its parameter as object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Runs the callbacks listening under a message key with the message's parameter.
/// </summary>
public class MessageCenter
{
    private Dictionary<string, Action<object>> mListeners = new Dictionary<string, Action<object>>();

    public void AddListener(string key, Action<object> callback)
    {
        Action<object> listeners;
        mListeners.TryGetValue(key, out listeners);
        // For a new key TryGetValue leaves listeners null, and null plus callback gives just the
        // callback.
        mListeners[key] = listeners + callback;
    }

    public void RemoveListener(string key, Action<object> callback)
    {
        Action<object> listeners;
        if (mListeners.TryGetValue(key, out listeners))
        {
            // Removing the last callback leaves the key mapped to null, which Run skips.
            mListeners[key] = listeners - callback;
        }
    }

    public void Run<T>(string key, T param)
    {
        Action<object> listeners;
        if (mListeners.TryGetValue(key, out listeners) && listeners != null)
        {
            listeners(param);
        }
    }
}
