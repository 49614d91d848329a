using System;
using System.Collections;

/// <summary>
/// A coroutine function with its parameters, run by GameInterface.DoCoroutine.
/// </summary>
public class MonoCoroutine
{
    private Func<ParamTable, IEnumerator> mFunc;
    private ParamTable mParam;

    public MonoCoroutine(Func<ParamTable, IEnumerator> func, ParamTable param = null)
    {
        mFunc = func;
        mParam = param;
    }

    public IEnumerator Run()
    {
        return mFunc(mParam);
    }
}
