/*
 * Describes one row of a server listing. Each property is labelled through its attribute with a
 * column name, from _ID through _CONNECTIONSTRING.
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
    public class GetBOServersOutputDto
    {
        /// <summary>
        /// Id and Options are non-nullable ints, so unlike the string properties they can never
        /// hold null.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string? Name { get; set; }

        [Column("_SERVER_NAME")]
        public string? ServerName { get; set; }

        [Column("_CLIENT_NAME")]
        public string? ClientName { get; set; }

        [Column("_SERVER_VERSION")]
        public string? ServerVersion { get; set; }

        [Column("_OPTIONS")]
        public int Options { get; set; }

        /// <summary>
        /// ConnectionString is a nullable string, so a row can carry no connection text at all.
        /// </summary>
        [Column("_CONNECTIONSTRING")]
        public string? ConnectionString { get; set; }
    }
}
