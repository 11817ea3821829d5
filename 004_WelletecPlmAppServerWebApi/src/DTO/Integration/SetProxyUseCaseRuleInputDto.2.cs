/*
 * Sets the rule for one proxy use case and command type. It carries an action value and a
 * need-request value for each of attributes, structure and AltView, all as plain ints.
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

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class SetProxyUseCaseRuleInputDto
    {
        public int ProxyUseCaseId { get; set; }
        public int CommandType { get; set; }
        /// <summary>
        /// The six settings come in Action and NeedRequest pairs, one pair per kind of data, and
        /// each defaults to 0 when left out.
        /// </summary>
        public int ActionWhenGettingAttributes { get; set; }
        public int NeedRequestForGettingAttributes { get; set; }
        public int ActionWhenGettingStructure { get; set; }
        public int NeedRequestForGettingStructure { get; set; }
        public int ActionWhenGettingAltView { get; set; }
        public int NeedRequestForGettingAltView { get; set; }
    }
}
