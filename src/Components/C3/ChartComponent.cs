/*
 * Renders a chart into a virtual DOM node. The c3 and d3 scripts are loaded once from embedded
 * resources. Each component instance hands out the chart's c3.generate script only the first time
 * its run-script callback asks for it.
 */
using ALBELOR.Sys;
using ALBELOR.UI.React;
using System;
using System.Reflection;

namespace ALBELOR.MUI.Components.C3
{
    public class ChartComponent
    {
        static readonly JSFunc C3;
        static readonly JSFunc D3;

        /// <summary>
        /// Type initialization fails if either resource is missing or empty.
        /// </summary>
        static ChartComponent()
        {
            C3 = LoadEmbeddedJS("c3.min.js");
            D3 = LoadEmbeddedJS("d3.min.js");
        }

        public static JSFunc LoadEmbeddedJS(string name)
        {
            string js = IO.GetResourceString(Assembly.GetExecutingAssembly(), name);
            if (string.IsNullOrEmpty(js))
                throw new Exception("missing embedded resource " + name);

            return new JSFunc(js);
        }

        bool IsInitialized;
        string GetJS(Chart chart)
        {
            // Each instance returns the script on its first call only. Later calls get null
            // instead of the script again.
            if (IsInitialized)
                return null;
            IsInitialized = true;

            return @"function (ref) { var chart = " + chart.ToJsonString() + "; }";
        }

        public static VNode Render(Chart chart, Style style = null, string key = null)
        {
            return new ComponentNode<ChartComponent>(state =>
            {
                return DOM.Div(style,
                           DOM.Div().WithRegisterJS(C3)
                       )
                       .WithKey(state)
                       .WithRegisterJS(D3)
                       .WithRunJS(() => state.GetJS(chart));
            }, key);
        }
    }
}
