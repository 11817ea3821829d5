/*
 * Decides whether a byte sequence is well-formed UTF-8. A leading BOM is accepted at once;
 * otherwise every lead byte must be ASCII or start a 2-, 3- or 4-byte sequence whose continuation
 * bytes all match 10xxxxxx.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Utilities;

internal class EncodingChecker
{
    public static bool IsUtf8(IReadOnlyList<byte> data)
    {
        if (data.Count >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) //с BOM
        {
            return true;
        }
        for (var position = 0; position < data.Count; position++)
        {
            if (data[position] <= 0x7F) continue;
            // Lead byte 110xxxxx needs one continuation byte, e.g. C3 A9 passes, while C3 41 or a
            // lone C3 at the end fails.
            if (data[position] >> 5 == 0x6)//1 char 2 byte
            {
                if ((data.Count <= position + 1) || (data[position + 1] >> 6 != 0x2))
                    return false;
                // Steps over the consumed continuation byte; the loop increment then moves past
                // it.
                position += 1;
            }
            else if (data[position] >> 4 == 0xE)//1 char 3 byte
            {
                if ((data.Count <= position + 2) || (data[position + 1] >> 6 != 0x2) || (data[position + 2] >> 6 != 0x2))
                    return false;
                position += 2;
            }
            else if (data[position] >> 3 == 0x1E)//1 char 4 byte
            {
                if ((data.Count <= position + 3) || (data[position + 1] >> 6 != 0x2) || (data[position + 2] >> 6 != 0x2) || (data[position + 3] >> 6 != 0x2))
                    return false;
                position += 3;
            }
            else
            {
                // Any other byte rejects the data, including a stray continuation byte or anything
                // from F8 upward.
                return false;
            }
        }
        // Empty input also returns true.
        return true;
    }
}
