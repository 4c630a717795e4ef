namespace ALBELOR.MUI.Components.C3
{
    /// <summary>
    /// Pie chart; it uses only the shared expand and label options of ArcChart.
    /// </summary>
    public class PieChart : ArcChart
    {
        public PieChart(Column[] columns, Size size = null, Padding padding = null, Legend legend = null,
            Tooltip tooltip = null, bool? expand = null, LabelWithThreshold label = null)
            : base(columns, size, padding, legend, tooltip, null, null, null, null, null, expand, label)
        {
        }

        public override string Type => "pie";
    }
}
