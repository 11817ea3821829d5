/*
 * Supplies summary effectivity rows at three levels (abstract occurrence links, occurrence links
 * and object versions), each with a second call for attribute values. Link-level attribute queries
 * also need the version id, and GetObjectVersionMainId maps a version id to another int id.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Поставщик данных сводной применимости
    /// </summary>
    internal interface ISummaryEffectivityDataProvider
    {
        List<DtoPROC_GetAbsLinkEff> GetAbsLinkEff(int absOccurrenceId);
        List<DtoPROC_GetAbsLinkEffAttrValues> GetAbsLinkEffAttrValues(int absOccurrenceId, int versionId);
        List<DtoPROC_GetLinkEffectivities> GetLinkEff(int occurrenceId);
        List<DtoPROC_GetLinkEffAttrValues> GetLinkEffAttrValues(int occurrenceId, int versionId);
        List<DtoPROC_GetVersionEff> GetVersionEff(int versionId);
        List<DtoPROC_GetVersionEffAttrValues> GetVersionEffAttrValues(int versionId);
        int GetObjectVersionMainId(int versionId);
    }
}
