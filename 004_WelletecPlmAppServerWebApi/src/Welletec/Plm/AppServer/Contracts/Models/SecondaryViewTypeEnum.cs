/*
 * Bit-flag enum whose members combine, for example PdmAltView|LinkAltView is 5. Zero has no name.
 */
using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    /// <summary>
    /// Тип компонента представления
    /// </summary>
    [Flags]
    public enum SecondaryViewTypeEnum
    {
        PdmAltView =  0x1,
        BoAltView = 0x2,
        LinkAltView = 0x4
    }
}
