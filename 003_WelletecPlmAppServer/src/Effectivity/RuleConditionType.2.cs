namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Тип условия правила
    /// </summary>
    public enum RuleConditionType
    {
        /// <summary>
        /// Condition kinds a rule can test: the version state or an effectivity attribute.
        /// </summary>
        VersionState = 0,
        EffectivityAttribute = 1
    }
}
