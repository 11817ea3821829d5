namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    /// <summary>
    /// Input for one rule component parameter. IsAnyValue and IsNoValue must never both be true,
    /// but this class does no validation of that pair. ParamType is a raw integer code.
    /// </summary>
    public class SetRuleComponentParamInputDto
    {
        public int RuleComponentId { get; set; }

        public int ParamType { get; set; }

        public string ParamName { get; set; }

        public string ParamValue { get; set; }

        /// <summary>
        /// Значение параметра не учитывается при подборе варианта структуры.
        ///
        /// Ограничение: <br/>
        /// <see cref="IsAnyValue"/> == true => <see cref="IsNoValue"/> == false
        /// </summary>
        /// <example>
        /// true, false
        /// </example>
        public bool IsAnyValue { get; set; }

        /// <summary>
        /// Параметру указанного типа не присваивается значение в рамках данного состава.
        /// При отсутствии параметра у состава его значение интерпретируется как "Нет".
        /// Если состав не содержит параметров указанного типа (их имени и значения), это допустимо.
        ///
        /// Ограничение: <br/>
        /// <see cref="IsNoValue"/> == true => <see cref="IsAnyValue"/> == false
        /// </summary>
        /// <example>
        /// true, false
        /// </example>
        public bool IsNoValue { get; set; }
    }
}
