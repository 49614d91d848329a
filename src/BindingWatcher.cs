using System;

/// <summary>
/// Watches the messages of a BindingDataBase.ClassType: its name is the MessageCenter key that
/// BindingDataBase.UpdateProperty runs.
/// </summary>
public class BindingWatcher
{
    public void Watch(BindingDataBase.ClassType type, Action<object> callback)
    {
        SingletonNoMono<MessageCenter>.Instance.AddListener(type.ToString(), callback);
    }

    public void UnWatch(BindingDataBase.ClassType type, Action<object> callback)
    {
        SingletonNoMono<MessageCenter>.Instance.RemoveListener(type.ToString(), callback);
    }
}
