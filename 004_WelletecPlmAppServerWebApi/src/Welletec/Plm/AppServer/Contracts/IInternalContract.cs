/*
 * Declares internal WCF operations grouped into regions: session properties and events, image
 * conversion and logging, change-management calls prefixed ii, numerators, and a simple archive.
 * Several operations return their results through out object parameters or TableResult rather than
 * typed models. The numerator operations share an int idNumerator key.
 */
using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IInternalContract
    {
        /// <summary>
        /// Both property lists come back as out object values in the reply; the method itself
        /// returns nothing.
        /// </summary>
        [OperationContract]
        void GetPropertyList(out object stNoLocalProperties, out object stLocalProperties);

        [OperationContract]
        void SetProperty(string stName, string stValue);

        [OperationContract]
        TableResult GetEvents(DateTime dtStartTime, DateTime dtFinishTime);

        /// <summary>
        /// The PNG result is returned through an out object, and inBGColor is given as an int.
        /// </summary>
        [OperationContract]
        void BMPToPNG(string stBMPContent, out object stPNGContent, int inBGColor);

        [OperationContract]
        void WriteLog(int inIdVersion, int inOpCode, string stComments);

        #region ChangeManagement
        /// <summary>
        /// The change-management operations all take IdChange together with version ids.
        /// </summary>
        [OperationContract]
        void iiChangeStates(int IdChange, int idOldVersion, string oldVersionState);

        /// <summary>
        /// iiChangeVersions and iiGetLockedParents both take an untyped object[] idsTypeAndState
        /// and an excludeLinks string; IsReverse is the extra flag here.
        /// </summary>
        [OperationContract]
        void iiChangeVersions(object[] idsTypeAndState, int IdChange, int idOldVersion, int idNewVersion, string excludeLinks, bool IsReverse);

        [OperationContract]
        TableResult iiGetLockedParents(object[] idsTypeAndState, int IdChange, int[] inIdVersions, string excludeLinks, int inMode);

        [OperationContract]
        void iiCancelState(int IdChange, int idOldVersion, int idNewVersion);

        /// <summary>
        /// iiSaveTypelist, iiGetTypelist and iiClearTypelist form a save, read and clear set for
        /// one typelist string.
        /// </summary>
        [OperationContract]
        void iiSaveTypelist(string typelist, int TypeKind);

        [OperationContract]
        TableResult iiGetTypelist();

        [OperationContract]
        TableResult iiCreateVirtualTool(string folderType, string linkType, string folderName, object findPattern, string expandAction, string serviceLabel, int isProject, int idParent);

        [OperationContract]
        void iiClearTypelist();
        #endregion

        #region Numerators

        /// <summary>
        /// Returns an int. The other numerator operations all take an int idNumerator, and
        /// iiUpdateNumerator takes the same three settings as this call.
        /// </summary>
        [OperationContract]
        int iiCreateNumerator(string numeratorName, string numeratorPatterns, int incStep);

        /// <summary>
        /// Takes only the numerator id, so the step used comes from the stored incStep rather than
        /// from the call.
        /// </summary>
        [OperationContract]
        int iiNumeratorGetNextValue(int idNumerator);

        [OperationContract]
        TableResult iiGetNumeratorProps(int idNumerator);

        [OperationContract]
        void iiDropNumerator(int idNumerator);

        [OperationContract]
        void iiUpdateNumerator(int idNumerator, string numeratorName, string numeratorPatterns, int incStep);
        #endregion

        #region SimpleArchive

        /// <summary>
        /// ArchivePrintRequest takes an int id, while ArchiveFindObjects and
        /// ArchiveGetAttrImageValues take string patterns.
        /// </summary>
        [OperationContract]
        TableResult ArchivePrintRequest(int id);

        [OperationContract]
        TableResult ArchiveFindObjects(string pattern);

        [OperationContract]
        TableResult ArchiveGetAttrImageValues(string objects, string pattern);

        [OperationContract]
        void SetParentVersion(int parentId, int childId);

        /// <summary>
        /// Текущий номер счетчика в маске ключевого атрибута по типам (через запятую); -1, если не найден.
        /// </summary>
        [OperationContract]
        int GetKeyAttrCurrentCounter(string typeNames, string keyAttrMask, string order);
        #endregion
    }
}
