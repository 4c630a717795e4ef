/*
 * Turns a chart description into the JavaScript source of a c3.generate call. ToJsonString asks
 * GetAllProperties for the top-level entries. These start with the data block built by
 * GetDataProperties, then add each non-null settings object as a nested block and one
 * type-specific block chosen by the runtime subclass. Both producers are lazy iterators, so
 * nothing is built until the join in ToJsonString enumerates them. Subclasses supply the type
 * string and the fields of their type block through GetProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ALBELOR.MUI.Components.C3
{
    public abstract class Chart : PropertyObject
    {
        /// <summary>
        /// Columns must not be null, because data generation enumerates it. Every other argument
        /// may be null, and a null one means its block is left out.
        /// </summary>
        protected Chart(Column[] columns, Size size, Padding padding, Legend legend, Tooltip tooltip, Zoom zoom, Axis axis, Grid grid, PointSettings pointSettings, LineSettings lineSettings)
        {
            Columns = columns;
            Size = size;
            Padding = padding;
            Legend = legend;
            Tooltip = tooltip;
            Axis = axis;
            Grid = grid;
            PointSettings = pointSettings;
            LineSettings = lineSettings;
            Zoom = zoom;
        }

        public abstract string Type { get; }

        public Column[] Columns { get; }
        public Size Size { get; }
        public Padding Padding { get; }
        public Legend Legend { get; }
        public Tooltip Tooltip { get; }
        public Axis Axis { get; }
        public Grid Grid { get; }
        public PointSettings PointSettings { get; }
        public LineSettings LineSettings { get; }
        public Zoom Zoom { get; }

        /// <summary>
        /// The result's bindto is the bare identifier ref, so the expression only works inside a
        /// scope that defines ref, such as the function that ChartComponent wraps around it.
        /// </summary>
        public string ToJsonString()
        {
            var props = ToPropertyString(this.GetAllProperties(), linebreak: true);
            return $@"c3.generate({{
        bindto: ref,
        {props}
    }})";
        }

        /// <summary>
        /// The order of the yields here is the order of the entries in the generated object.
        /// Entries are joined with a comma and a newline.
        /// </summary>
        IEnumerable<string> GetAllProperties()
        {
            yield return "data: {" + ToPropertyString(GetDataProperties(), linebreak: true) + "}";

            if (Size != null) yield return PropertyProp("size", Size);

            if (Padding != null) yield return PropertyProp("padding", Padding);

            // choose 'pie',  'donut', 'gauge', 'bar', 'area' or no type specific settings
            if (this is PieChart pie) yield return PropertyProp("pie", pie, true);
            else if (this is DonutChart donut) yield return PropertyProp("donut", donut, true);
            else if (this is GaugeChart gauge) yield return PropertyProp("gauge", gauge, true);
            else if (this is BarChart bar) yield return PropertyProp("bar", bar, true);
            else if (this is AreaChart area) yield return PropertyProp("area", area, true);

            // A subclass that matches none of the type checks above, such as line or spline, gets
            // no type-specific block. The remaining settings follow in this fixed order.
            if (Legend != null) yield return PropertyProp("legend", Legend);

            if (Tooltip != null) yield return PropertyProp("tooltip", Tooltip);

            if (Zoom != null) yield return PropertyProp("zoom", Zoom);

            if (Axis != null) yield return PropertyProp("axis", Axis);

            if (Grid != null) yield return PropertyProp("grid", Grid);

            if (PointSettings != null) yield return PropertyProp("point", PointSettings);

            if (LineSettings != null) yield return PropertyProp("line", LineSettings);
        }

        /// <summary>
        /// Builds the entries of the data block. The empty-data label comes first, with its text
        /// written as a single-quoted, HTML-escaped literal.
        /// </summary>
        IEnumerable<string> GetDataProperties()
        {
            // https://c3js.org/samples/simple_off.html
            yield return "empty: { label: { text: " + JsonConvert.ToString((string)T.NoData, '\'', StringEscapeHandling.EscapeHtml) + " } }";

            // https://c3js.org/samples/data_columns.html
            yield return "columns: [" + ToPropertyString(Columns.Select(c => c.GetDataRow()), false) + "]";
            // Maps each generated column id to its display name, so series are shown by readable
            // names rather than ids such as data1.
            yield return "names: {" + ToPropertyString(Columns.Select(c => JsonConvert.ToString(c.Name, '\'', StringEscapeHandling.EscapeHtml) + ": " + JsonConvert.ToString(c.DisplayName, '\'', StringEscapeHandling.EscapeHtml)), false) + "}";

            // Columns with equal GroupObject values are grouped together, and a null GroupObject
            // excludes a column. For example, if data1 to data4 have GroupObject values A, A, null
            // and B, the result is groups: [['data1','data2'],['data4']].
            var grouped = Columns.GroupBy(c => c.GroupObject).Where(grp => grp.Key != null);
            if (grouped != null && grouped.Any())
            {
                // https://c3js.org/samples/data_groups.html
                yield return "groups: [" + ToPropertyString(grouped.Select(grp => "[" + ToPropertyString(grp.ToList().Select(c => "'" + c.Name + "'"), linebreak: false) + "]"), false) + "]";
            }

            // Only columns whose DashedLine is explicitly true get a dashed region. Null and false
            // are treated the same.
            var dashed = Columns.Where(col => col.DashedLine == true);
            if (dashed != null && dashed.Any())
            {
                // https://c3js.org/reference.html#data-regions
                yield return "regions: {" + ToPropertyString(dashed.Select(col => "'" + col.Name + "':[{" + StringProp("style", "dashed") + "}]"), false) + "}";
            }

            // Colors are emitted only for columns that set one, keyed by the generated column id.
            if (Columns.Any(c => c.Color != null))
            {
                // https://c3js.org/samples/data_color.html
                yield return "colors: {" + ToPropertyString(Columns.Where(c => c.Color != null).Select(c => JsonConvert.ToString(c.Name, '\'', StringEscapeHandling.EscapeHtml) + ": " + JsonConvert.ToString(c.Color, '\'', StringEscapeHandling.EscapeHtml)), false) + "}";
            }

            // https://c3js.org/samples/chart_line.html
            // https://c3js.org/samples/chart_area.html
            // https://c3js.org/samples/chart_bar.html
            // https://c3js.org/samples/chart_scatter.html
            // https://c3js.org/samples/chart_pie.html
            // https://c3js.org/samples/chart_donut.html
            // https://c3js.org/samples/chart_gauge.html
            yield return $"type: '{Type}'";
        }
    }
}
