/*
 * Flags for file archive checks; CheckMetadata adds metadata checking to Default.
 */
using System;

namespace Welletec.Plm.FileArchiveService.Models.FileArchiveTest
{
    [Flags]
    public enum CheckMode
    {
        Default = 0x00,

        CheckMetadata = 0x01
    }
}
