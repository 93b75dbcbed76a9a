using System;
using System.Globalization;

namespace velletec
{
    /// <summary>
    /// Time-of-day entry: a DorleriaTextBox holding a time such as "13:00". Callers check it with
    /// Parse() and then read Text with DateTime.Parse.
    /// </summary>
    public class DorleriaDateTimePicker : DorleriaTextBox
    {
        public DorleriaDateTimePicker()
        {
            MaxLength = 5;
        }

        /// <summary>
        /// True if Text is a time of day from 0:00 to 23:59, e.g. "13:00" or "9:5". An accepted
        /// time is written back as "HH:mm" ("09:05").
        /// </summary>
        public bool Parse()
        {
            DateTime time;
            if (!DateTime.TryParseExact(Text.Trim(), "H:m", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return false;
            }
            Text = time.ToString("HH:mm", CultureInfo.InvariantCulture);
            return true;
        }
    }
}
