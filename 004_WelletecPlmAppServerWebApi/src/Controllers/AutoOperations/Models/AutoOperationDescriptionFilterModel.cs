/*
 * Describes one auto-operation description row. Column attributes tie each property to a column
 * such as _ID, _VARIABLE or _SCRIPT_GUID. HandlerId is a nullable Guid, so it can hold no script
 * id, and TypicalProcesses has no column attribute and starts as an empty list.
 */
using Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;
using Welletec.Plm.Common.Mapping;
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Models
{
    public sealed class AutoOperationDescriptionFilterModel
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_VARIABLE")]
        public string VariablesXml { get; set; }
        [Column("_SYSTEM")]
        public bool IsSystem { get; set; }
        [Column("_ACTION")]
        public string Script { get; set; }
        [Column("_ACTIVE")]
        public bool IsAllowed { get; set; }
        [Column("_SCRIPT_GUID")]
        public Guid? HandlerId { get; set; }
        [Column("_IS_FINISH")]
        public bool IsFinishing { get; set; }

        /// <summary>
        /// Типовые маршруты, в которых используется Автооперация
        /// </summary>
        public List<GetOperDescrTBPListOutputDto> TypicalProcesses { get; set; } = new List<GetOperDescrTBPListOutputDto>();
    }
}
