/*
 * Converts between a scroll bar's Value and the position and length of its thumb, all in value
 * units over the Minimum to Maximum range.
 */
using System;
using System.Windows.Controls.Primitives;

namespace GUI.Helpers
{
    public static class ScrollBarExtensions
    {
        public static double GetThumbCenter(this ScrollBar s)
        {
            var l = s.GetThumbLength();
            var r = s.Maximum - s.Minimum;
            return l / 2 + s.Minimum + (s.Value - s.Minimum) * (r - l) / r;
        }


        public static void SetThumbCenter(this ScrollBar s, double thumbCenter)
        {
            var l = s.GetThumbLength();
            var r = s.Maximum - s.Minimum;
            if (thumbCenter >= s.Maximum - l / 2) { s.Value = s.Maximum; return; }
            if (thumbCenter <= s.Minimum + l / 2) { s.Value = s.Minimum; return; }
            if (l >= r) { s.Value = s.Minimum; return; }

            s.Value = s.Minimum + r * ((thumbCenter - s.Minimum - l / 2) / (r - l));
        }

        public static double GetThumbLength(this ScrollBar s)
        {
            var r = s.Maximum - s.Minimum;
            // The thumb's share of the track is ViewportSize/(range+ViewportSize); for example,
            // range 100 and viewport 100 give 50, and GetThumbCenter then runs from 25 at Minimum
            // to 75 at Maximum.
            return r * s.ViewportSize / (r + s.ViewportSize);
        }


        /// <summary>
        /// Sets the length of the thumb on the scroll bar.
        /// </summary>
        public static void SetThumbLength(this ScrollBar s, double thumbLength)
        {
            var r = s.Maximum - s.Minimum;

            if (thumbLength < 0) { s.ViewportSize = 0; return; }

            if (thumbLength < r)
            {
                // Inverse of GetThumbLength: length 50 on range 100 gives viewport 100; lengths at
                // or beyond the range give Double.MaxValue.
                s.ViewportSize = r * thumbLength / (r - thumbLength);
            }
            else { s.ViewportSize = Double.MaxValue; }
        }
    }
}
