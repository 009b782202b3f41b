using System.Linq;

using Android.Graphics;
using Android.App;

namespace CyviMex
{
    class mySyncFunctionClass
    {

        /// <summary>
        /// Splits metres into km and m, e.g. 2345.7 gives "2 km. 345 m.". Fractions are cut off,
        /// and input under 1 m returns "".
        /// </summary>
        public static string distanceMeterToKilometer(float distance)
        {
            string result = "";
            int kilometer = 0;
            int meter = 0;

            if (distance >= 1000)
            {
                // The cast applies to distance before the division, so this is integer division.
                kilometer = (int)distance / 1000;
                meter = (int)distance - (kilometer * 1000);
            }
            else
            {
                meter = (int)distance;
            }

            if (kilometer != 0)
            {
                result = result + kilometer.ToString() + " km. ";
            }
            if (meter != 0)
            {
                result = result + meter.ToString() + " m.";
            }


            return result;
        }


        /// <summary>
        /// Formats seconds as Thai day, hour, minute and second text, e.g. 90061 gives "1 วัน 1
        /// ชั่วโมง 1 นาที 1 วินาที ".
        /// </summary>
        public static string second_TO_TimeString(int _sec)
        {
            string result = "";
            if (_sec == 0)
            {
                result = "0 วินาที ";
                return result;
            }
            else
            {
                //1 วัน = 60 วิ*60 นาที*24 ชม  = 86400 วินาที
                //1 ชม = 60 วิ*60 นาที        = 3600  วินาที

                int day = _sec / (86400);
                // Each unit takes the remainder after the larger units are removed, so hour stays
                // under 24 and min under 60.
                int hour = (_sec - (day * 86400)) / (3600);

                int min = (_sec - ((day * 86400) + (hour * 3600))) / (60);
                int sec = (_sec - ((day * 86400) + (hour * 3600) + (min * 60)));

                if (min == 60)
                {
                    min = 0;
                    min = 0;
                }
                if (hour == 24)
                {
                    day = day + 1;
                    hour = 0;
                }

                // Zero units are left out, so 3600 gives just "1 ชั่วโมง ".
                if (day != 0)
                {
                    result = result + day.ToString() + " วัน ";
                }
                if (hour != 0)
                {
                    result = result + hour.ToString() + " ชั่วโมง ";
                }
                if (min != 0)
                {
                    result = result + min.ToString() + " นาที ";
                }
                if (sec != 0)
                {
                    result = result + sec.ToString() + " วินาที ";
                }
                return result;
            }
        }


        /// <summary>
        /// Formats minutes the same way, e.g. 1501 gives "1 วัน 1 ชั่วโมง 1 นาที ".
        /// </summary>
        public static string minutes_TO_TimeString(int _minutes)
        {
            string result = "";
            if (_minutes == 0)
            {
                result = "0 นาที ";
                return result;
            }
            else
            {
              
                int day = _minutes / (1440);
                int hour = (_minutes - (day * 1440)) / (60);
                int min = (_minutes - ((day * 1440) + (hour * 60)));

                if (min == 60)
                {
                    min = 0;
                    min = 0;
                }
                if (hour == 24)
                {
                    day = day + 1;
                    hour = 0;
                }

                if (day != 0)
                {
                    result = result + day.ToString() + " วัน ";
                }
                if (hour != 0)
                {
                    result = result + hour.ToString() + " ชั่วโมง ";
                }
                if (min != 0)
                {
                    result = result + min.ToString() + " นาที ";
                }
               
                return result;
            }
        }

        /// <summary>
        /// Loads a drawable and scales it to exact pixels without filtering, for use as a map icon.
        /// </summary>
        public static Bitmap resizeMapIcons(int width, int height, int ic_id)
        {
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Application.Context.Resources, ic_id);
            Bitmap resizedBitmap = Bitmap.CreateScaledBitmap(imageBitmap, width, height, false);
            return resizedBitmap;
        }

        /// <summary>
        /// Returns true for an empty string, since All is vacuously true. It throws on null. Every
        /// char must be a digit, so signs and decimal points fail.
        /// </summary>
        public static bool IsNumeric(string value)
        {

            return value.All(char.IsDigit);
        }
    }
}
