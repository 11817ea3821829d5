/*
 * Holds one state pairing of a class as two nullable strings, the State and its BoState, each
 * tagged with its column name. These are the same two values that the add and delete state
 * requests send.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using System.Runtime.InteropServices.ComTypes;

using Welletec.Plm.Common;
using Welletec.Plm.AppServer.WebApi.Helpers;
using Welletec.Plm.AppServer.WebApi.Helpers.Dispatcher;
using Welletec.Plm.AppServer.WebApi.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    public class GetClassStateBOStatesOutputDto
    {
        [Column("_STATE")]
        public string? State { get; set; }

        [Column("_BO_STATE")]
        public string? BoState { get; set; }
    }
}
