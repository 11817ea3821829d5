namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    /// <summary>
    /// Links one effectivity version to one effectivity context version.
    /// </summary>
    public class SetVersionEffContextInputDto
    {
        public int VersionEffId { get; set; }		//Идентификатор версии эффективности для установки контекста (обязательный параметр)

        public int ContextVersionId { get; set; }		//Идентификатор версии контекста эффективности (обязательный параметр)
    }
}
