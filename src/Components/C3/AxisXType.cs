namespace ALBELOR.MUI.Components.C3
{
    /// <summary>
    /// Default comes first so it is the default value; the lowercase names match axis type strings.
    /// </summary>
    public enum AxisXType
    {
        Default,
        timeseries,
        category,
        indexed,
    }
}
