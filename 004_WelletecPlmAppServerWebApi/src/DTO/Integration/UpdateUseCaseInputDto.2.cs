/*
 * Updates the use case given by Id with its document, an optional parent, a description, optional
 * input and output translators, an extension list and an optional condition group.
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
    public class UpdateUseCaseInputDto
    {
        public int Id { get; set; }
        public int DocumentId { get; set; }
        /// <summary>
        /// ParentId, both translator ids and ConditionGroupId are nullable, matching the nullable
        /// columns of the use case rows. DocumentId is a plain int that defaults to 0.
        /// </summary>
        public int? ParentId { get; set; }
        public string? Description { get; set; }
        public int? InputTranslatorId { get; set; }
        public int? OutputTranslatorId { get; set; }
        public string? ExtensionsList { get; set; }
        public int? ConditionGroupId { get; set; }
    }
}
