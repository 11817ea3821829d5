namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Поставщик данных правил применимости
    /// </summary>
    internal interface IEffectivityRuleDataProvider
    {
        /// <summary>
        /// Builds the rule with the given id, evaluated against the supplied parameter values.
        /// </summary>
        Rule GetRule(int ruleId, QuickParameters paramValues);
    }
}
