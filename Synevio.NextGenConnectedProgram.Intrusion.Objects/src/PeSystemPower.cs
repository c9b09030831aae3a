/*
 * Turns an encoded power reading into system and battery voltages and currents, and builds a
 * one-line summary from them. Each getter converts the string to bytes again through
 * HexUtils.StringToByteArray and reads a fixed position, so at least five bytes are needed.
 */
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public static class PeSystemPower
    {

        public static string GetPowerDetails(string value)
        {
            StringBuilder sb = new StringBuilder();
            // Invariant culture keeps '.' as the decimal separator whatever the machine locale.
            sb.Append($"Sys_V: {GetSystemVoltage(value).ToString(CultureInfo.InvariantCulture)}V | ");
            sb.Append($"Bat_V: {GetBatteryVoltage(value).ToString(CultureInfo.InvariantCulture)}V | ");
            sb.Append($"Sys_I: {GetSystemCurrent(value).ToString(CultureInfo.InvariantCulture)}mA | ");
            sb.Append($"Bat_I: {GetBatteryChargingCurrent(value).ToString(CultureInfo.InvariantCulture)}mA");
            return sb.ToString();
        }

        public static float GetSystemVoltage(string value)
        {
            byte[] values = HexUtils.StringToByteArray(value);
            // Byte 0 is a shared baseline, and the difference is an int, so it can go negative;
            // for example, byte1 = 10 and byte0 = 0 gives about 14.4 V.
            return 13.7f + (values[1] - values[0]) * 0.07f;
        }

        public static float GetBatteryVoltage(string value)
        {
            byte[] values = HexUtils.StringToByteArray(value);
            return 13.7f + (values[2] - values[0]) * 0.07f;
        }
        public static float GetSystemCurrent(string value)
        {
            byte[] values = HexUtils.StringToByteArray(value);
            // Scales one byte by 9, giving 0 to 2295 mA in steps of 9; for example, 20 gives 180.
            return values[3] * 9;
        }
        public static float GetBatteryChargingCurrent(string value)
        {
            byte[] values = HexUtils.StringToByteArray(value);
            return values[4] * 9;
        }
    }
}
