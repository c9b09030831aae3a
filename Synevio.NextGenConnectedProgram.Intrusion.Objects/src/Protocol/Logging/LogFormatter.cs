/*
 * Readable forms of panel log entries: raw log events (SynevioLogEvent) for the debug log and the
 * journal, and the date/time of text log lines, which start "HH:mm.ss dd/MM" followed by two
 * spaces and the text (16 characters before the text).
 */
using System;
using System.Globalization;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging
{
    public static class LogFormatter
    {
        private const string TextLogDateFormat = "HH:mm.ss dd/MM";

        /// <summary>
        /// Time stamp, log index and the event text, for the debug log.
        /// </summary>
        public static string GetReadableMessage(SynevioLogEvent logEvent)
        {
            return string.Format("{0} #{1} {2}",
                logEvent.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                logEvent.Index,
                GetReadableMessageText(logEvent));
        }

        /// <summary>
        /// The event as the journal shows it: event name, group name, parameter and areas.
        /// </summary>
        public static string GetReadableMessageText(SynevioLogEvent logEvent)
        {
            return string.Format("{0} [{1}] params [{2}] areamap [{3}]",
                SynevioDictionaries.LogEventTypeDictionary[logEvent.EventType],
                SynevioDictionaries.LogGroupTypeDictionary[logEvent.GroupType],
                logEvent.ParameterId,
                TcBitmap.GetAreaMapReadable(logEvent.Partitions));
        }

        /// <summary>
        /// The time at the start of a text log line. The line has no year: it is taken as the
        /// latest such date not after tomorrow, so December lines read in January fall in the
        /// year before. A line without a valid time gives DateTime.Now.
        /// </summary>
        public static DateTime GetMessageDateTimeFromTextLog(string message)
        {
            return GetMessageDateTimeFromTextLog(message, DateTime.Now);
        }

        private static DateTime GetMessageDateTimeFromTextLog(string message, DateTime now)
        {
            DateTime parsed;
            if (message == null || message.Length < TextLogDateFormat.Length ||
                !DateTime.TryParseExact(message.Substring(0, TextLogDateFormat.Length) + " 2000", TextLogDateFormat + " yyyy",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
            {
                return now;
            }

            // 2000 is a leap year, so 29/02 parses; the year is settled below.
            for (var year = now.Year; year > now.Year - 8; year--)
            {
                if (parsed.Month == 2 && parsed.Day == 29 && !DateTime.IsLeapYear(year))
                {
                    continue;
                }

                var candidate = new DateTime(year, parsed.Month, parsed.Day, parsed.Hour, parsed.Minute, parsed.Second, DateTimeKind.Local);
                if (candidate <= now.AddDays(1))
                {
                    return candidate;
                }
            }

            return now;
        }
    }
}
