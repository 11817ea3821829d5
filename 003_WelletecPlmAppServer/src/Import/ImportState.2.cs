/*
 * Import run states with implicit values: Running is 0, the default, so an unset state reads as
 * Running; Paused, Complete and Error follow as 1, 2 and 3.
 */
using System.Collections.Concurrent;
using System.Xml.Serialization;
using Welletec.Plm.Common;
using Welletec.Plm.ServerCommon;
using Welletec.Plm.DbAccess;
using System.ServiceModel;
using Welletec.Plm.Common.Service;
using Welletec.Plm.AppServer.ConfigServer;
using Welletec.Plm.AppServer.Signatures;
using Welletec.Plm.AppServer.DocSchema;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.BusinessObject;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// Состояния импорта
    /// </summary>
    public enum ImportState
    {
        Running,
        Paused,
        Complete,
        Error
    }
}
