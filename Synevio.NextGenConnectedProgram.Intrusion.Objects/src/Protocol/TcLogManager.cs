/*
 * Plans the requests needed to read a circular event log up to a target position, and decodes the
 * packed timestamp of a raw entry. GetLogPackets walks index toward target using GetDelta. On each
 * step it adds a raw or text request from TcLog and wraps index to 0 at maxSize.
 */
using System;
using System.Collections.Generic;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol
{
    public static class TcLogManager
    {
        /// <summary>
        /// Returns the forward distance in a ring of maxSize entries; e.g. from 90 to 10 with
        /// maxSize 100 gives 100 − 90 + 10 = 20.
        /// </summary>
        private static int GetDelta(int from, int to, int maxSize)
        {
            if (from < to) return to - from;
            if (from == to) return 0;
            return maxSize - from + to;
        }

        public static List<TcPacket> GetLogPackets(int index, int target, int maxSize, byte maxStepSize, LogPacketType logType)
        {
            var returnList = new List<TcPacket>();

            // The loop ends once index equals target, because GetDelta then returns 0.
            for (var delta = GetDelta(index, target, maxSize); delta > 0; delta = GetDelta(index, target, maxSize))
            {
                if (target > index)
                {
                    // Requests full chunks while more than maxStepSize entries remain. The last
                    // request covers exactly the rest, which fits a byte because it is at most
                    // maxStepSize.
                    if (delta > maxStepSize)
                    {
                        if (logType == LogPacketType.Raw)
                        {
                            returnList.Add(TcLog.GetRawLogEvent(index, maxStepSize));
                        }

                        if (logType == LogPacketType.Text)
                        {
                            returnList.Add(TcLog.GetTextLogEvent(index));
                        }

                        index += maxStepSize;
                    }
                    else
                    {
                        if (logType == LogPacketType.Raw)
                        {
                           returnList.Add(TcLog.GetRawLogEvent(index, Convert.ToByte(delta)));
                        }

                        if (logType == LogPacketType.Text)
                        {
                           returnList.Add(TcLog.GetTextLogEvent(index));
                        }
                        index += delta;
                    }
                }
                else if (index + maxStepSize < maxSize)
                {
                    if (logType == LogPacketType.Raw)
                    {
                        returnList.Add(TcLog.GetRawLogEvent(index, maxStepSize));
                    }

                    if (logType == LogPacketType.Text)
                    {
                        returnList.Add(TcLog.GetTextLogEvent(index));
                    }
                    index += maxStepSize;
                }
                else
                {
                    if (logType == LogPacketType.Raw)
                    {
                        returnList.Add(TcLog.GetRawLogEvent(index, Convert.ToByte(maxSize - index)));
                    }

                    if (logType == LogPacketType.Text)
                    {
                        returnList.Add(TcLog.GetTextLogEvent(index));
                    }
                    index = 0;
                }
            }

            return returnList;
        }

        public static DateTime GetDateTime(byte[] logBytes)
        {
            try
            {
                var logBits = HexUtils.BytesToBinaryString(logBytes);

                // Fields are scattered across the bit string: seconds in bits 2–7, minute from
                // bits 12–15 then 0–1, month in 8–11, hour in 19–23, day from 30–31 then 16–18,
                // and year since 2000 in 24–29. Reading bit 31 needs at least 32 characters.
                var second = Convert.ToByte(logBits.Substring(2, 6), 2);
                var minute = Convert.ToByte(logBits.Substring(12, 4) + logBits.Substring(0, 2), 2);
                var month = Convert.ToByte(logBits.Substring(8, 4), 2);
                var hour = Convert.ToByte(logBits.Substring(19, 5), 2);
                var day = Convert.ToByte(logBits.Substring(30, 2) + logBits.Substring(16, 3), 2);
                var year = Convert.ToByte(logBits.Substring(24, 6), 2);

                // Day 0 yields the fixed fallback date with the decoded time.
                return day == 0 ? new DateTime(1899, 1, 2, hour, minute, second) : new DateTime(year + 2000, month, day, hour, minute, second);
            }
            catch (Exception)
            {
                // Short input or an impossible month or day lands here; the bits are logged and
                // the fallback date is returned at 23:59:59.
                var binaryString = HexUtils.BytesToBinaryString(logBytes);
                Logger.Instance.Log(string.Format("{0}",binaryString), "Get RAW DateTime");
                return new DateTime(1899, 1, 2, 23, 59, 59);
            }
        }
    }
}
