using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Поставщик данных для сводного действия
    /// </summary>
    internal interface ISummaryEffectivityDataProvider
    {
        /// <summary>
        /// Возвращает признаки действия связи данного вхождения, выраженные кодами действия
        /// </summary>
        /// <param name="occurrenceId">Идентификатор вхождения</param>
        /// <returns>Признаки действия связи, выраженные кодами действия</returns>
        List<DtoPROC_GetLinkEffectivities> GetLinkEff(int occurrenceId);

        /// <summary>
        /// Возвращает значения атрибутов действия связи
        /// </summary>
        /// <param name="occurrenceId">Идентификатор вхождения</param>
        /// <param name="versionId">Идентификатор версии</param>
        /// <returns>Значения атрибутов действия связи</returns>
        List<DtoPROC_GetLinkEffAttrValues> GetLinkEffAttrValues(int occurrenceId, int versionId);

        /// <summary>
        /// Возвращает рекомендуемое действие версии, выраженное кодами действия
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <returns>Рекомендуемое действие версии, выраженное кодами действия</returns>
        List<DtoPROC_GetVersionEff> GetVersionEff(int versionId);

        /// <summary>
        /// Возвращает значения атрибутов действия объекта
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <returns>Значения атрибутов действия объекта</returns>
        List<DtoPROC_GetVersionEffAttrValues> GetVersionEffAttrValues(int versionId);

        /// <summary>
        /// Возвращает идентификатор версии, которая считается основной для текущей версии
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <returns>Идентификатор основной версии</returns>
        int GetObjectVersionMainId(int versionId);
    }
}
