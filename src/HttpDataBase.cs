/*
 * Converts subclasses to LitJson JSON and back, either as raw JSON or as JSON passed through
 * CyptoUtils.Encrypt and Decrypt, with byte variants using UTF-8.
 */
using LitJson;
using System.Text;

public abstract class HttpDataBase
{
    public string ToRawJson()
    {
        return JsonMapper.ToJson(this);
    }
    public string ToJson()
    {
        return CyptoUtils.Encrypt(JsonMapper.ToJson(this));
    }
    /// <summary>
    /// Returns null rather than throwing when serializing, transforming or encoding fails, after
    /// logging the message.
    /// </summary>
    public byte[] ToByteData()
    {
        try
        {
            return Encoding.UTF8.GetBytes(ToJson());
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message);
        }
        return null;
    }

    public static T RawJsonToObject<T>(string json) where T : HttpDataBase
    {
        return JsonMapper.ToObject<T>(json);
    }

    /// <summary>
    /// Expects text from the ToJson path; raw JSON belongs in RawJsonToObject.
    /// </summary>
    public static T ToObject<T>(string json) where T : HttpDataBase
    {
        return JsonMapper.ToObject<T>(CyptoUtils.Decrypt(json));
    }

    /// <summary>
    /// Counterpart of ToByteData: failures are logged and give null.
    /// </summary>
    public static T ToObject<T>(byte[] data) where T : HttpDataBase
    {
        try
        {
            return ToObject<T>(Encoding.UTF8.GetString(data));
        }
        catch (System.Exception e)
        {
            Logger.Error(e.Message);
        }
        return null;
    }
}
