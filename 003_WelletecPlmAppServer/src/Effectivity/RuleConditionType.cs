namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Сущности правила действия
    /// </summary>
    public enum RuleConditionType
    {
        /// <summary>
        /// Состояние версии
        /// </summary>
        VersionState,

        /// <summary>
        /// Атрибут действия
        /// </summary>
        EffectivityAttribute
    }
}
