using UnityEngine;

/// <summary>
/// The map of passes (UIPassItem buttons) that the pass info goes back to: one item a pass of the
/// pass table, built from the hidden PassItem on each show. An unlocked pass is chosen and its
/// pass info opened through the energy gate; a locked one opens nothing.
/// </summary>
public class DLPassSelectPanel : UIBoxBase
{
    protected override void OnShow()
    {
        base.OnShow();
        GameObject template = transform.Find("PassItem").gameObject;
        foreach (int id in ConfigDataT<PassData>.dataMap.Keys)
        {
            UIPassItem item = AddElement<UIPassItem>(template, "PassItem" + id);
            item.passId = id;
            item.state = DataCenter.Instance.PassData.PassInfo[id];
            item.SetPassUI();
            item.OnPassItemClick = OnPassItemClick;
            item.Show();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        RemoveDynamicElements(true);
    }

    void OnPassItemClick(GameObject go)
    {
        UIPassItem item = go.GetComponent<UIPassItem>();
        if (item.state < 0)
        {
            return;
        }
        DataCenter.Instance.PassData.curGamePass = item.passId;
        EnergyManager.Instance.EneryPassInfoAction();
    }
}
