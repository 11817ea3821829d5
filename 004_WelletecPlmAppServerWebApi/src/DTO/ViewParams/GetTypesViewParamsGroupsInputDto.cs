namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входной DTO GetTypesViewParamsGroups: тип и имя параметров представления.
    /// </summary>
    public class GetTypesViewParamsGroupsInputDto
    {
        public string TypeName { get; set; }

        public string ViewParamsName { get; set; }
    }
}
