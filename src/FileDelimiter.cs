namespace ZallaRo
{
    /// <summary>
    /// Delimiter between the fields of a processed data file.
    /// </summary>
    public enum FileDelimiter { TAB, COMMA, SPACE, SEMICOLON }
}
