using System.Data;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Интерфейс, предоставляющий информацию для алгоритма применения правила действия
    /// </summary>
    internal interface IEffectivityRuleDataProvider
    {
        /// <summary>
        /// Получение правила действия
        /// </summary>
        /// <param name="ruleId">Идентификатор правила</param>
        /// <param name="paramValues">Параметры работы правила</param>
        /// <returns>Правило действия</returns>
        Rule GetRule(int ruleId, QuickParameters paramValues);
    }
}
