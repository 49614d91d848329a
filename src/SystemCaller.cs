/// <summary>
/// Stand-in for the platform the game asks which build it runs in. There is no platform here:
/// BTOffice() answers 0, the normal build, and nothing can change that.
/// </summary>
public class SystemCaller
{
    public int BTOffice()
    {
        return 0;
    }
}
