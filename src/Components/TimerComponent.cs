/*
 * Shows a live countdown to a target time by running client-side script on a text node instead of
 * re-rendering. Use wraps a ComponentNode whose state is a TimerComponent. Each render returns the
 * text 00:00:00 with a script attached through WithRunJS. GetJS hands out that script only once
 * per state, guarded by IsStarted. The script updates the node every 10 ms until the target passes
 * or the node leaves the page.
 */
using System;
using ALBELOR.Sys;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Components
{
    /// <summary>
    /// lightweight timer component that updates the dom of the client locally. this avoids triggering UI rerenders.
    /// </summary>
    public class TimerComponent
    {
        /// <summary>
        /// Returns the script text on the first call for this state and null on every later call.
        /// </summary>
        string GetJS(DateTimeOffset targetTime)
        {
            if (IsStarted)
                return null;

            IsStarted = true;

            // The target is embedded with milliseconds and its offset. The script stops its
            // interval once the node is detached, or once the target has passed, in which case it
            // shows 00:00:00. Remaining milliseconds are split into days, hours, minutes and
            // seconds; for example, 90061000 ms gives 1d 01:01:01, and with no whole day only
            // hours, minutes and seconds appear.
            return $@"function(container) {{
    var intervalID = null;

    function format(days, hours, minutes, seconds){{
        var time = `${{hours.toString().padStart(2, '0')}}:${{minutes.toString().padStart(2, '0')}}:${{seconds.toString().padStart(2, '0')}}`;
        if (days > 0)
            return `${{days.toString()}}d ${{time}}`;
        else
            return time;
    }};

    var update = function(){{

        if (!container.isConnected)
        {{
            clearInterval(intervalID);
            return;
        }}

        var targetTime = new Date('{targetTime.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", System.Globalization.CultureInfo.InvariantCulture)}');
        var remainingTime = targetTime - Date.now();

        if (remainingTime < 0)
        {{
            container.textContent = format(0, 0, 0, 0);
            clearInterval(intervalID);
            return;
        }}

        var days = Math.floor(remainingTime / (1000 * 60 * 60 * 24));
        remainingTime -=  days * (1000 * 60 * 60 * 24);

        var hours = Math.floor(remainingTime / (1000 * 60 * 60));
        remainingTime -= hours * (1000 * 60 * 60);

        var minutes = Math.floor(remainingTime / (1000 * 60));
        remainingTime -= minutes * (1000 * 60);

        var seconds = Math.floor(remainingTime / (1000));
        remainingTime -= seconds * (1000);

        container.textContent = format(days, hours, minutes, seconds);
    }};

    intervalID = setInterval(update, 10);
}}";
        }

        /// <param name="time">Time in UTC</param>
        public static VNode Use(TimeOnly time)
        {
            // Takes today's date and offset from Time.Now and the clock time from the argument; a
            // time already past today gives a past target, so the first update shows 00:00:00.
            var dateTime = Time.Now;
            return Use(new DateTimeOffset(dateTime.Year, dateTime.Month, dateTime.Day, time.Hour, time.Minute, time.Second, time.Millisecond, dateTime.Offset));
        }

        public static VNode Use(DateTimeOffset targetTime)
          => new ComponentNode<TimerComponent>(state =>
              DOM.Text("00:00:00").WithRunJS(() => state.GetJS(targetTime)).WithKey(state)
          , targetTime);

        /// <summary>
        /// Set by the first GetJS call and never reset, so the script starts once per component
        /// state.
        /// </summary>
        private bool IsStarted;
    }
}
