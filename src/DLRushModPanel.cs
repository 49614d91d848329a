/// <summary>
/// The rush mode page; it shows the player's current role.
/// </summary>
public class DLRushModPanel : UIBoxBase
{
    UIImage RoleImg;

    protected override void OnCreate()
    {
        base.OnCreate();
        RoleImg = GetElement<UIImage>("RoleImg");
    }

    /// <summary>
    /// Shows the icon of the current role (RoleDataHandle.curRoleID).
    /// </summary>
    public void RefreshOnShowRole()
    {
        RoleImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + DataCenter.Instance.RoleDataHandle.curRoleID));
    }
}
