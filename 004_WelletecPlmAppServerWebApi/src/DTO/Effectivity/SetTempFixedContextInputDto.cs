namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetTempFixedContextInputDto
    {
        public int VersionId { get; set; }		//Идентификатор версии для установки контекста (обязательный параметр)

        public int EffRuleId { get; set; }		//Идентификатор правила эффективности (обязательный параметр)

        /// <summary>
        /// Its note marks it optional, but it is an int, so an omitted value arrives as 0.
        /// </summary>
        public int FinalProductId { get; set; }		//Идентификатор версии конечного изделия для структуры (не обязательный параметр)
    }
}
