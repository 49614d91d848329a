/// <summary>
/// The role page, opened from the pass info and the endless page (kept as prePanel).
/// </summary>
public class CharacterPanel : UIBoxBase
{
}
