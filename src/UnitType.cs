namespace ZallaRo
{
    /// <summary>
    /// Units of a processed data file: feet and mph, or metres and km/h.
    /// </summary>
    public enum UnitType { ENGLISH, METRIC }
}
