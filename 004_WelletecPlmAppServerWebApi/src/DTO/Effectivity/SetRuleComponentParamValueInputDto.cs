namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    /// <summary>
    /// Same shape as SetRuleComponentParamInputDto, except the second flag is IsQuickChange.
    /// IsAnyValue and IsQuickChange must never both be true, and this class does not check that.
    /// </summary>
    public class SetRuleComponentParamValueInputDto
    {
        public int RuleComponentId { get; set; }

        public int ParamType { get; set; }

        public string ParamName { get; set; }

        public string ParamValue { get; set; }

        /// <summary>
        /// Значение параметра не учитывается при подборе варианта структуры.
        ///
        /// Ограничение: <br/>
        /// <see cref="IsAnyValue"/> == true => <see cref="IsQuickChange"/> == false
        /// </summary>
        /// <example>
        /// true, false
        /// </example>
        public bool IsAnyValue { get; set; }

        /// <summary>
        /// Значение параметра, выбранное из списка возможных значений, может быть изменено без создания
        /// новой конфигурации состава
        ///
        /// Ограничение: <br/>
        /// <see cref="IsQuickChange"/> == true => <see cref="IsAnyValue"/> == false
        /// </summary>
        /// <example>
        /// true, false
        /// </example>
        public bool IsQuickChange { get; set; }
    }
}
