/*
 * Chart value formatter that prints every plotted value with one decimal place and ignores the
 * entry, data set and viewport arguments.
 */
using Java.Text;
using MikePhil.Charting.Data;
using MikePhil.Charting.Formatter;
using MikePhil.Charting.Util;

namespace CyviMex.Converters
{
    internal class MyDecimalOneFormatter : Java.Lang.Object, IValueFormatter
    {
        private DecimalFormat mFormat;

        public MyDecimalOneFormatter()
        {
            // format values to 1 decimal digit
            mFormat = new DecimalFormat("#0.0");
        }

        public string GetFormattedValue(float value, Entry entry, int dataSetIndex, ViewPortHandler viewPortHandler)
        {
            // DecimalFormat rounds half-even by default, so 2.25 prints as "2.2" and 0.04 as
            // "0.0".
            return mFormat.Format(value);
        }
    }
}
