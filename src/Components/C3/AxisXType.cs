namespace ALBELOR.MUI.Components.C3
{
    /// <summary>
    /// None comes first so it is the default value; the lowercase names match axis type strings.
    /// </summary>
    public enum AxisXType
    {
        None,
        timeseries,
        category,
        indexed,
    }
}
