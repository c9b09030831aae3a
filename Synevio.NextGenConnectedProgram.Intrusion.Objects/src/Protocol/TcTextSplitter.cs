/*
 * Cuts a packet's data from offset 5 into fixed-length items, either as LCD text or as raw byte
 * copies.
 */
using System.Collections.Generic;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol
{
    public class TcTextSplitter
    {
        public static List<string> GetItemText( int itemLength, byte[] data)
        {
            var returnList = new List<string>();
            // The condition is strict, so an item is taken only if at least one byte follows it;
            // e.g. 21 bytes with itemLength 8 yield just one item, at offset 5.
            for (var x = 5; x + itemLength < data.Length; x += itemLength)
            {
                returnList.Add(LcdKeymapProvider.GetLcdText(data, x, itemLength));
            }
            return returnList;
        }

        public static List<byte[]> GetItemBytes(int itemLength, byte[] data)
        {
            var returnList = new List<byte[]>();
            // Uses the same strict bound as GetItemText; each item is copied into its own new
            // array.
            for (var x = 5; x + itemLength < data.Length; x += itemLength)
            {
                var buffer = new byte[itemLength];
                System.Buffer.BlockCopy(data, x, buffer, 0, itemLength);
                returnList.Add(buffer);
            }
            return returnList;
        }
    }
}
