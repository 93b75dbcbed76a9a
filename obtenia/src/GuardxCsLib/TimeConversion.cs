/*
 * Turns Windows file times, license day counts and second counts into localized text about
 * elapsed, remaining or total time. Every piece of wording comes from Lang.Get keys, so the output
 * language depends only on the Lang lookup. The methods pick a key by magnitude, using separate
 * keys for a count of 1, for 2, and for 3 or more (or 3–4 and 5 or more). The methods are static
 * and share no state, and the private constructor keeps the class from being instantiated.
 */
using System;

namespace GuardxCsLib
{
    /// <summary>
    /// Class to pass true time to UI
    /// </summary>
    class TimeConversion
    {
        private TimeConversion()
        {
        }

        /// <summary>
        /// Returns "?" for a zero timestamp or for any exception while converting, such as a ulong
        /// too large for Int64 or a file time that DateTime cannot hold. Otherwise it returns
        /// Result when Short is true, and detailedResult otherwise; detailedResult falls back to
        /// Result when a bucket leaves it empty.
        /// </summary>
        public static string GetTimeSinceLastActionMultiLang(ulong dateTime, bool Short = false)
        {
            if (dateTime != 0)
            {
                string Result = string.Empty;
                string detailedResult = string.Empty;
                try
                {
                    DateTime Now = DateTime.Now;
                    // FromFileTime yields local time, so the subtraction is against DateTime.Now
                    // rather than UtcNow.
                    DateTime last = DateTime.FromFileTime(Convert.ToInt64(dateTime));
                    TimeSpan t = Now.Subtract(last);

                    // Convert.ToInt64 rounds TotalSeconds to the nearest whole second and the
                    // division then truncates. For example, 179.6 s becomes 180 and then 3
                    // minutes. A timestamp in the future gives zero or a negative count and ends
                    // in the final else branch.
                    var minutes = Convert.ToInt64(t.TotalSeconds) / 60;
                    // The buckets run from largest to smallest, so the first match wins. For
                    // example, 5000 minutes is at least 4320, so it reports 5000 / 1440 = 3 whole
                    // days with the 3-or-more key.
                    if (minutes >= (72 * 60))
                    {
                        Result = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_3mehr");
                        detailedResult = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_3mehr");
                    }
                    else if (minutes >= (48 * 60))
                    {
                        Result = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_2");
                        detailedResult = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_2");
                    }
                    else if (minutes >= (24 * 60))
                    {
                        // The short text for the 24–47 h range is the one-day key alone. The
                        // detailed text adds the whole hours beyond 24 only from 26 h on. For
                        // example, 1620 min gives (1620 − 1440) / 60 = 3 with the 3-or-more hour
                        // key. From 24 h to 25 h 59 min the detailed text falls back to the short
                        // one.
                        Result = Lang.Get("Tag_Vor_1");
                        if (minutes >= (24 + 3) * 60)
                        {
                            detailedResult = Lang.Get("Tag_Vor_1") + " " + Convert.ToString((minutes - (24 * 60)) / 60) + " " + Lang.Get("Stunde_Vor_3mehr");
                        }
                        else if (minutes >= (24 + 2) * 60)
                        {
                            detailedResult = Lang.Get("Tag_Vor_1") + " " + Convert.ToString((minutes - (24 * 60)) / 60) + " " + Lang.Get("Stunde_Vor_2");
                        }
                    }
                    else if (minutes >= (1 + 2) * 60)
                    {
                        Result = Convert.ToString(minutes / 60) + " " + Lang.Get("Stunde_Vor_3mehr");
                    }
                    else if (minutes >= (1 + 1) * 60)
                    {
                        Result = Convert.ToString(minutes / 60) + " " + Lang.Get("Stunde_Vor_2");
                    }
                    else if (minutes >= (1 + 0) * 60)
                    {
                        Result = Lang.Get("Stunde_Vor_1");
                        // The 60–119 minute range works the same way as the one-day range. From 63
                        // minutes the detailed text adds the minutes beyond the hour, so 75 min
                        // gives 15 with the 3-or-more key. Exactly 62 uses the 2-minute key, and
                        // 60–61 fall back to the short text.
                        if (minutes >= (1 + 0) * 60 + 3)
                        {
                            detailedResult = Lang.Get("Stunde_Vor_1") + " " + Convert.ToString(minutes - 60) + " " + Lang.Get("Minute_Vor_3mehr");
                        }
                        else if (minutes == (1 + 0) * 60 + 2)
                        {
                            detailedResult = Lang.Get("Stunde_Vor_1") + " " + Convert.ToString(minutes - 60) + " " + Lang.Get("Minute_Vor_2");
                        }
                    }
                    else if (minutes >= 3)
                    {
                        Result = Convert.ToString(minutes) + " " + Lang.Get("Minute_Vor_3mehr");
                    }
                    else if (minutes >= 2)
                    {
                        Result = Convert.ToString(minutes) + " " + Lang.Get("Minute_Vor_2");
                    }
                    else if (minutes >= 1)
                    {
                        Result = Lang.Get("Minute_Vor_1");
                    }
                    else
                    {
                        // Reached for anything under one whole minute, including negative counts
                        // from future timestamps.
                        Result = "0 " + Lang.Get("Minute_Vor_3mehr");
                    }
                }
                catch (Exception)
                {
                    return "?";
                }

                if (detailedResult == string.Empty)
                    detailedResult = Result;

                if (Short)
                    return Result;
                else
                    return detailedResult;
            }
            return "?";
        }

        /// <summary>
        /// Formats a license day count into both outputs at once. A count of 0 assigns nothing to
        /// strShort, so strShort keeps whatever value the caller passed in and strLong then copies
        /// it. An exception from the lookups sets strShort to "?".
        /// </summary>
        public static void GetDaysLeftMultiLang(uint uLicenseDays, ref string strShort, ref string strLong)
        {
            strLong = "";
            try
            {
                // The uint is widened to long before multiplying, so even uint.MaxValue days
                // cannot overflow.
                long minutes = (uLicenseDays * 1440L);
                // For example, 5 days gives 7200 minutes, which is at least 4320, so both strings
                // become 5 with the 3-or-more day key.
                if (minutes >= (72 * 60))
                {
                    strShort = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_3mehr");
                    strLong = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_3mehr");
                }
                else if (minutes >= (48 * 60))
                {
                    strShort = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_2");
                    strLong = Convert.ToString(minutes / (24 * 60)) + " " + Lang.Get("Tag_Vor_2");
                }
                else if (minutes >= (24 * 60))
                {
                    strShort = Lang.Get("Tag_Vor_1");
                    if (minutes >= (24 + 3) * 60)
                    {
                        strLong = Lang.Get("Tag_Vor_1") + " " + Convert.ToString((minutes - (24 * 60)) / 60) + " " + Lang.Get("Stunde_Vor_3mehr");
                    }
                    else if (minutes >= (24 + 2) * 60)
                    {
                        strLong = Lang.Get("Tag_Vor_1") + " " + Convert.ToString((minutes - (24 * 60)) / 60) + " " + Lang.Get("Stunde_Vor_2");
                    }
                }
            }
            catch
            {
                strShort = "?";
            }

            // Any branch that set only strShort, or nothing at all, gets its long text from
            // strShort here.
            if (strLong == "")
                strLong = strShort;
        }

        /// <summary>
        /// Describes how far actionDateTime lies in the future. The grammar flag picks between the
        /// two plural day keys, Tagen and Tage. Any exception, for example an out-of-range file
        /// time, returns "?". A time already in the past, or less than a minute away, yields the
        /// zero-minutes text.
        /// </summary>
        public static string GetTimeToNextActionMultiLang(ulong actionDateTime, bool grammar)
        {
            try
            {
                DateTime Now = DateTime.Now;
                DateTime future = DateTime.FromFileTime(Convert.ToInt64(actionDateTime));
                TimeSpan ts = future.Subtract(Now);
                // seconds is rounded while days, hours and minutes are floored. The thresholds
                // below compare the rounded seconds, but the numbers printed come from the floored
                // values.
                var seconds = Convert.ToInt64(ts.TotalSeconds);
                int days = (int)Math.Floor(ts.TotalDays);
                // hours starts as the total hours; the day branch keeps only the hours beyond
                // the whole days, so 50 h gives "2 days 2 hours".
                int hours = (int)Math.Floor(ts.TotalHours);
                int minutes = (int)Math.Floor(ts.TotalMinutes);
                // More than one day away: a day part followed by an optional hour part. For
                // example, 30 h is under 48 h, so the text is the singular day key plus 6 with the
                // 5-or-more hour key. A remainder of 0 hours adds nothing after the day part.
                if (seconds > 24 * 60 * 60)
                {
                    hours -= days * 24;
                    String Result;
                    if (seconds < 48 * 60 * 60)
                    {
                        Result = Lang.Get("Tag");
                    }
                    else
                    {
                        if (grammar)
                            Result = Convert.ToString(days) + " " + Lang.Get("Tagen");
                        else
                            Result = Convert.ToString(days) + " " + Lang.Get("Tage");
                    }

                    if (hours >= 5)
                    {
                        Result = Result + " " + (hours).ToString() + " " + Lang.Get("Stunden");
                    }
                    else if (hours >= 3)
                    {
                        Result = Result + " " + (hours).ToString() + " " + Lang.Get("Stunde_3_4");
                    }
                    else if (hours == 2)
                    {
                        Result = Result + " " + (hours).ToString() + " " + Lang.Get("Stunde_2");
                    }
                    else if (hours == 1)
                    {
                        Result = Result + " " + Lang.Get("Stunde");
                    }
                    return Result;
                }
                else if (seconds > 60 * 60)
                {
                    if (seconds < 2 * 60 * 60)
                    {
                        return Lang.Get("Stunde");
                    }
                    else if (seconds >= 5 * 60 * 60)
                    {
                        return Convert.ToString(hours) + " " + Lang.Get("Stunden");
                    }
                    else if (seconds >= 3 * 60 * 60)
                    {
                        return Convert.ToString(hours) + " " + Lang.Get("Stunde_3_4");
                    }
                    else
                    {
                        return Convert.ToString(hours) + " " + Lang.Get("Stunde_2");
                    }
                }
                else if (seconds > 60)
                {
                    if (seconds < 2 * 60)
                    {
                        return Lang.Get("Minute");
                    }
                    else if (seconds < 3 * 60)
                    {
                        return Convert.ToString(minutes) + " " + Lang.Get("Minute_2");
                    }
                    else if (seconds < 5 * 60)
                    {
                        return Convert.ToString(minutes) + " " + Lang.Get("Minute_3_4");
                    }
                    else
                    {
                        return Convert.ToString(minutes) + " " + Lang.Get("Minuten");
                    }
                }
                else
                {
                    // Covers 60 s or less and any past time, because seconds is then zero or
                    // negative.
                    return "0 " + Lang.Get("Minuten");
                }
            }
            catch
            {
                return "?";
            }
        }

        /// <summary>
        /// Formats a duration given in seconds. longText builds one or two units with full keys;
        /// otherwise the method returns two numeric units with the short keys. Negative input
        /// returns "?". Errors from TimeSpan.FromSeconds (NaN or too large) are not caught and
        /// reach the caller.
        /// </summary>
        public static string convertSecToDurationStringMultiLang(double sekunden, bool longText, bool forScanDetails)
        {
            if (sekunden < 0)
                return "?";

            string strTime = "";

            // Days, Hours, Minutes and Seconds are the components of the span, not totals. For
            // example, 93784 s splits into 1 day, 2 h, 3 min and 4 s.
            TimeSpan time = TimeSpan.FromSeconds(sekunden);
            int days = time.Days;
            int hours = time.Hours;
            int minutes = time.Minutes;
            int seconds = time.Seconds;

            if (forScanDetails) // For Virus Details and Firewall log, show the total time in hours instead of days
            {
                // TotalHours is clamped before the cast so a huge duration cannot overflow int.
                // With this mode, 93784 s becomes 26 hours and 0 days, so the day branches below
                // are never taken.
                if (time.TotalHours <= int.MaxValue)
                    hours = (int)Math.Floor(time.TotalHours);
                else
                    hours = int.MaxValue;
                days = 0;
            }

            if (longText)
            {
                // The day form shows days and hours only; minutes and seconds are dropped. A count
                // of 0 or of 5 and more prints the number with Stunden, and exactly 1 prints the
                // singular key without a number. For example, 93784 s gives the Tag key followed
                // by 2 with the Stunde_2 key.
                if (days > 0)
                {
                    if (days > 1)
                        strTime = days.ToString() + " " + Lang.Get("Tage");
                    else
                        strTime = Lang.Get("Tag");

                    if (hours >= 5 || hours == 0)
                    {
                        strTime = strTime + " " + hours.ToString() + " " + Lang.Get("Stunden");
                    }
                    else if (hours >= 3)
                        strTime = strTime + " " + hours.ToString() + " " + Lang.Get("Stunde_3_4");
                    else if (hours == 2)
                        strTime = strTime + " " + hours.ToString() + " " + Lang.Get("Stunde_2");
                    else
                        strTime = strTime + " " + Lang.Get("Stunde");
                }
                else if (hours > 0)
                {
                    if (hours >= 5)
                        strTime = hours.ToString() + " " + Lang.Get("Stunden");
                    else if (hours >= 3)
                        strTime = hours.ToString() + " " + Lang.Get("Stunde_3_4");
                    else if (hours == 2)
                        strTime = hours.ToString() + " " + Lang.Get("Stunde_2");
                    else
                        strTime = Lang.Get("Stunde");

                    // The hour form always adds a minute part, including "0" with Minuten when the
                    // minutes are zero.
                    if (minutes >= 5 || minutes == 0)
                    {
                        strTime = strTime + " " + (minutes).ToString() + " " + Lang.Get("Minuten");
                    }
                    else if (minutes >= 3)
                        strTime = strTime + " " + minutes.ToString() + " " + Lang.Get("Minute_3_4");
                    else if (minutes == 2)
                        strTime = strTime + " " + minutes.ToString() + " " + Lang.Get("Minute_2");
                    else
                        strTime = strTime + " " + Lang.Get("Minute");

                    // Only scan-detail output adds seconds, since there the hours absorb any days.
                    if (forScanDetails)
                    {
                        if (seconds >= 5 || seconds == 0)
                        {
                            strTime = strTime + " " + (seconds).ToString() + " " + Lang.Get("Sekunden");
                        }
                        else if (seconds >= 3)
                            strTime = strTime + " " + seconds.ToString() + " " + Lang.Get("Sekunde_3_4");
                        else if (seconds == 2)
                            strTime = strTime + " " + seconds.ToString() + " " + Lang.Get("Sekunde_2");
                        else
                            strTime = strTime + " " + Lang.Get("Sekunde");
                    }
                }
                else
                {
                    // Under one hour, the text shows minutes and seconds even when both are zero,
                    // giving 0 Minuten 0 Sekunden.
                    if (minutes >= 5 || minutes == 0)
                    {
                        strTime = minutes.ToString() + " " + Lang.Get("Minuten");
                    }
                    else if (minutes >= 3)
                        strTime = minutes.ToString() + " " + Lang.Get("Minute_3_4");
                    else if (minutes == 2)
                        strTime = minutes.ToString() + " " + Lang.Get("Minute_2");
                    else
                        strTime = Lang.Get("Minute");

                    if (seconds >= 5 || seconds == 0)
                    {
                        strTime = strTime + " " + (seconds).ToString() + " " + Lang.Get("Sekunden");
                    }
                    else if (seconds >= 3)
                        strTime = strTime + " " + seconds.ToString() + " " + Lang.Get("Sekunde_3_4");
                    else if (seconds == 2)
                        strTime = strTime + " " + seconds.ToString() + " " + Lang.Get("Sekunde_2");
                    else
                        strTime = strTime + " " + Lang.Get("Sekunde");
                }
            }
            else
            {
                // The short form always prints both numbers, even zeros. For example, 2 days and 0
                // hours gives 2 with Tage, then 0 with StundenKurz.
                if (days > 0)
                {
                    if (days > 1)
                        return days.ToString() + " " + Lang.Get("Tage") + " " + hours.ToString() + " " + Lang.Get("StundenKurz");
                    else
                        return Lang.Get("Tag") + " " + hours.ToString() + " " + Lang.Get("StundenKurz");
                }
                else if (hours > 0)
                    return hours.ToString() + " " + Lang.Get("StundenKurz") + " " + minutes.ToString() + " " + Lang.Get("MinutenKurz");
                else
                    return minutes.ToString() + " " + Lang.Get("MinutenKurz") + " " + seconds.ToString() + " " + Lang.Get("SekundenKurz");
            }
            return strTime;
        }
    }
}
