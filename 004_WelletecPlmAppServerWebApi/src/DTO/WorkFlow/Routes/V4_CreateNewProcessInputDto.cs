/*
 * Carries a new process's name, which must not be blank, plus an object id and a database name
 * that are not validated.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public sealed class V4_CreateNewProcessInputDto
    {
        [Required(AllowEmptyStrings = false)]
        public string RouteName { get; set; }

        public int ObjectId { get; set; }

        public string DbName { get; set; }
    }
}
