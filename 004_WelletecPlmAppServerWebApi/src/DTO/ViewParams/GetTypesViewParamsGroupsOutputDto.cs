using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходной DTO GetTypesViewParamsGroups: группы, которым доступны параметры представления типа.
    /// </summary>
    public class GetTypesViewParamsGroupsOutputDto
    {
        public string TypeName { get; set; }

        public string ViewParamsName { get; set; }

        public List<GetTypeViewParamsGroupsOutputDto> Roles { get; set; }
    }
}
