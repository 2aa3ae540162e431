/*
 * Formats durations as mm:ss, or as hh:mm:ss when there is at least one hour.
 */
namespace BGM
{
    public class XiamiBLL
    {
        public static string FormatMillisSecond(int millis) {
            int second = millis / 1000;
            return FormatSecond(second);
        }

        public static string FormatSecond(int second) {
            int sec = second;
            int h = sec / 3600;
            sec %= 3600;
            int m = sec / 60;
            sec %= 60;
            // For example, 3725 seconds gives 01:02:05 and 65 seconds gives 01:05.
            return string.Format("{0}{1}{2}", h <= 0 ? "" : (h.ToString("00") + ":"), (m.ToString("00") + ":"), sec.ToString("00"));
        }

        public static string FormatProcess(int second, double process) {
            // For example, 200 seconds at 50 gives 100000 milliseconds, shown as 01:40.
            int millis = (int)(second * process / 100 * 1000);
            return FormatMillisSecond(millis);
        }

    }// end of class XiamiBLL
}// end of namespace BGM
