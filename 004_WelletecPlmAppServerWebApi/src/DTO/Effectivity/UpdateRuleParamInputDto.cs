namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class UpdateRuleParamInputDto
    {
        public int RuleId { get; set; }

        public int ParamType { get; set; }

        public string ParamName { get; set; }

        /// <summary>
        /// Индикатор заказного атрибута со значениями из списка,
        /// при изменении значения которого перестраивается структура без перерасчета
        /// состава.
        /// Применимо только для атрибутов, в составы которых включен хотя бы один атрибут
        /// </summary>
        /// <example>
        /// true, false
        /// </example>
        public bool IsQuickChange { get; set; }

        /// <summary>
        /// Integer code sent with DefaultValue. Per its note, DefaultValue only applies to
        /// list-type parameters, so for other types it is left empty.
        /// </summary>
        public int DefaultValueType { get; set; }

        /// <summary>
        /// Значение по умолчанию может быть только для параметра типа "Список"
        /// </summary>
        public string DefaultValue { get; set; }
    }
}
