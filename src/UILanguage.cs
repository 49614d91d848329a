/// <summary>
/// Texts the pages show.
/// </summary>
public static class UILanguage
{
    public const string ExchangeError = "Exchange failed, please check the code!";
}
