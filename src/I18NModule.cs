public static class I18NModule
{
    /// <summary>
    /// English is the only language, so a text is its own translation.
    /// </summary>
    public static string _(string text)
    {
        return text;
    }
}
