/*
 * Carries the class id, the state name and the BoState value that together pick one state pairing
 * to remove. The third value is named BoState here but BindingObjectState in the add request.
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
    public class DelTypeStateBOState2InputDto
    {
        public int ClassId { get; set; }
        public string StateName { get; set; }
        public string BoState { get; set; }
    }
}
