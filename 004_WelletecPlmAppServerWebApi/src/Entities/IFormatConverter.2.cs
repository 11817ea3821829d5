/*
 * Declares a converter that turns raw byte content into a string in its output format.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    internal interface IFormatConverter
    {
        string Convert(byte[] content);
    }
}
