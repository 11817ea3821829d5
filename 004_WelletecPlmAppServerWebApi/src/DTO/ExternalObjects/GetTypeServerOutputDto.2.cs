/*
 * Describes the server bound to a type: its name, server and client names, options, connection
 * string and node. Each property is tagged with its column name.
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
    public class GetTypeServerOutputDto
    {
        [Column("_NAME")]
        public string? Name { get; set; }

        [Column("_SERVER_NAME")]
        public string? ServerName { get; set; }

        /// <summary>
        /// ClinetName carries the _CLIENT_NAME column. Code that reads it must use this exact
        /// spelling, which differs from ClientName in the server listing row.
        /// </summary>
        [Column("_CLIENT_NAME")]
        public string? ClinetName { get; set; }

        [Column("_OPTIONS")]
        public int Options { get; set; }

        [Column("_CONNECTIONSTRING")]
        public string? ConnectionString { get; set; }

        /// <summary>
        /// Node has no counterpart in the server listing row, but it matches the Node field sent
        /// when adding a type-server class.
        /// </summary>
        [Column("_NODE")]
        public string? Node { get; set; }

    }
}
