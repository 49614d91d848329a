/// <summary>
/// Shows prop details: the event's effect, named after the event, at the detail's point.
/// </summary>
public class PropManager : MonoSingleton<PropManager>
{
    public void PropDetailItem(DLPropTotalInfo info)
    {
        transform.position = info.pPos;
        MonoSingleton<EffectManager>.Instance.PlayEffect(transform, info.pInfo.ToString(), false, false, info.pScope == UseInScope.UIScope);
    }
}
