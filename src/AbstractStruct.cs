/// <summary>
/// Base of the plain data records read from config, such as PositionData.
/// </summary>
public abstract class AbstractStruct
{
}
