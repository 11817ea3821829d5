/*
 * Pairs a version id with the name of a state.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdateStateOnObjectByIdInputDto
    {
        public int IdVersion { get; set; }

        public string StateName { get; set; }
    }
}
