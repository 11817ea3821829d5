/*
 * Represents one row joining a type, a server and a class. It carries both the ids and the names
 * of the type and the server, plus class, attribute, state and caption strings and two node
 * values. Each property is tagged with its column name.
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
    public class GetTypesBOOutputDto
    {
        /// <summary>
        /// Id identifies the row itself and is separate from IdType and IdServer, which hold the
        /// type's id and the server's id.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        [Column("_TYPE")]
        public string? Type { get; set; }

        [Column("_ID_SERVER")]
        public int IdServer { get; set; }

        [Column("_SERVER")]
        public string? Server { get; set; }

        [Column("_CLASS")]
        public string? Class { get; set; }

        [Column("_ATTR")]
        public string? Attr { get; set; }

        [Column("_STATE")]
        public string? State { get; set; }

        [Column("_CAPTION")]
        public string? Caption { get; set; }

        /// <summary>
        /// ClassNode and TypeNode come from two separate columns, so a class and its type can
        /// report different nodes.
        /// </summary>
        [Column("_CLASS_NODE")]
        public string? ClassNode { get; set; }

        [Column("_TYPE_NODE")]
        public string? TypeNode { get; set; }

    }
}
