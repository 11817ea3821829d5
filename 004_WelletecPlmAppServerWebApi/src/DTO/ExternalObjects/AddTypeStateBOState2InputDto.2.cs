/*
 * Carries a request that pairs a state name with a binding object state for the class chosen by
 * ClassId.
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
    public class AddTypeStateBOState2InputDto
    {
        /// <summary>
        /// An omitted ClassId stays 0, because int properties default to zero.
        /// </summary>
        public int ClassId { get; set; }
        public string StateName { get; set; }
        public string BindingObjectState { get; set; }
    }
}
