/*
 * Describes one data series and serializes it as a row with the series id first, followed by its
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace ALBELOR.MUI.Components.C3
{
    public class Column
    {
        static int IncrementedNumber = 0;

        public string Name { get; } // data1
        public string DisplayName { get; } // name
        public IEnumerable<object> Data { get; }
        public string Color { get; }
        public object GroupObject { get; }
        public bool? DashedLine { get; protected set; }

        public Column(string displayName, IEnumerable<object> data, string color = null, object groupObject = null, bool? dashedLine = null)
        {
            // A process-wide counter, incremented atomically, gives each instance a distinct id
            // such as data7, even when columns are created on several threads.
            Name = $"data{Interlocked.Increment(ref IncrementedNumber)}";
            DisplayName = displayName;
            Data = data;
            Color = color;
            GroupObject = groupObject;
            DashedLine = dashedLine;
        }

        public string GetDataRow()
        {
            // Data must not be null. With Name data3 and Data 1, 2, the row is ["data3",1,2].
            var list = new object[] { Name }.Concat(Data).ToArray();
            return JsonConvert.SerializeObject(list, Formatting.None, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
        }
    }
}
