/*
 * Declares the WCF contract for business processes identified by an int route id. It covers
 * creating and deleting processes, attaching documents, managing auditors and the initiator,
 * listing and reading details, and storing per-process variables, attribute values, a blob and an
 * XML image. Many reads come in overload families, where a later form adds ShowWarnings, a mode,
 * or an id array in place of a string of ids. Variables can also be read and written on ancestor
 * processes by level.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    [ServiceContract]
    public interface IBPContract
    {
       
        [OperationContract]
        void AddAuditorOnBP(int inIdProc, int inIdUser);

        [OperationContract]
        void DeleteAuditorOnBP(int inIdProc, int inIdUser);

        [OperationContract]
        void ChangeInitiator(int inIdRoute, int inIdUser);

        [OperationContract]
        void SetBProcParams(
                int inIdProc, 
                object stTask, 
                object stXML);

        [OperationContract]
        void AddBPDocument(int inIdRoute, int inIdDoc, int inIdPar);

        /// <summary>
        /// Batch form of AddBPDocument. Because docs is an untyped object array, each element's
        /// runtime type must be known to the serializer. The outcome comes back as a TableResult
        /// rather than void.
        /// </summary>
        [OperationContract]
        TableResult AddBPDocuments(int inIdRoute, object[] docs);

        [OperationContract]
        void DelBPDocument(int inIdRoute, int inIdDoc);

        [OperationContract]
        TableResult GetProcessListByObjectEx(int inIdPdm, string stPdmBaseName);

        [OperationContract]
        TableResult CheckCorrectnessProcessEx(int inIdRoute);

        [OperationContract]
        void CheckCorrectnessProcess(int inID_Route);

        [OperationContract]
        void RenameProcess(int inID_Route, string stNewName);

        /// <summary>
        /// Same as CreateNewProcess plus inIdBaseRoute. Both return an untyped object rather than a
        /// typed id.
        /// </summary>
        [OperationContract]
        object CreateNewProcessBy(
            string stDBName,
            int inID_PDM_OBJECT,
            string stRouteName,
            int inIdBaseRoute);

        [OperationContract]
        object CreateNewProcess(string stDBName, int inID_PDM_OBJECT, string stRouteName);

        [OperationContract]
        void DeleteProcess(int inID_Route);

        [OperationContract]
        void DropAndLoadBProc(int inIdTBP, int inIdBP);

        [OperationContract]
        void SetBP_PDMObject(int inIdRoute, int inIdPDMObject);

        [OperationContract]
        TableResult GetActiveBP();

        [OperationContract]
        TableResult GetAttachDocumentListIntoProcess(int inID_Route);

        [OperationContract]
        TableResult GetInfoAboutRoutes2(string routeIds, bool ShowWarnings);
        
        [OperationContract]
        TableResult GetProcessListByObjectEx2(
            int inIdPdm,
            string stPdmBaseName,
            bool ShowWarnings);

        [OperationContract]
        TableResult GetAuditingProcessList2(bool Show_Warnings);

        [OperationContract]
        TableResult GetInitialProcessList2(bool Show_Warnings);

        [OperationContract]
        TableResult GetAuditingProcessList();

        /// <summary>
        /// The null default for stAtrIDs is a C# compile-time default. Callers that omit it send
        /// null, and clients generated from service metadata do not see the default.
        /// </summary>
        [OperationContract]
        TableResult GetBPAttachedObjects(int inIdBP, int inStageID, string stAtrIDs = null);

        [OperationContract]
        TableResult GetBPAuditors(int inIdBP);
        
        [OperationContract]
        TableResult GetBPIsLocked(int inIdBP);

        [OperationContract]
        void LockBProcess(int inIdProc, int inIsLocked);

        [OperationContract]
        TableResult GetBPVariables(int[] routeIds);
        
        [OperationContract]
        TableResult GetFinishedRoutes(int mode, DateTime dateFrom, DateTime dateTo);

        [OperationContract]
        TableResult GetInfoAboutRoutes(string routeIds);

        /// <summary>
        /// Takes ids as an int array marked ComExportByRef, where GetInfoAboutRoutes takes one
        /// string. The mode argument has no counterpart there.
        /// </summary>
        [OperationContract]
        TableResult GetInfoAboutRoutesEx([ComExportByRef]int[] routeIds, int mode);

        [OperationContract]
        TableResult GetInfoAboutRoute(int inID_Route);

        [OperationContract]
        TableResult GetInitialProcessList();

        [OperationContract]
        object GetParentCount(int inIdRoute);

        [OperationContract]
        object GetParentVar(int inIdRoute, int inParLevel, string stVarName);

        /// <summary>
        /// Uses the same level addressing as GetParentVar. The value is always sent as a string,
        /// while GetParentVar returns an untyped object.
        /// </summary>
        [OperationContract]
        void SetParentVar(
            int inIdRoute,
            int inParLevel,
            string stVarName,
            string stVarValue);


        [OperationContract]
        TableResult GetProcessListByObject(string stDBName, int inPdm_Id);

        [OperationContract]
        object GetStateOfProcess(int inIdRoute);

        /// <summary>
        /// Unlike SetParentVar, the value here is an untyped object and carries the
        /// ReadOnlyForChild flag. GetVariable reads it back by the same route id and name.
        /// </summary>
        [OperationContract]
        void SetVariable(
            int inID_Route,
            string stName,
            object stValue,
            bool ReadOnlyForChild);

        [OperationContract]
        object GetVariable(int inID_Route, string stName);

        /// <summary>
        /// GetXMLImageOnProcess, SetXMLImageToProcess and SaveXMLImageToProcess share only the
        /// route id. The contract imposes no order among the three calls.
        /// </summary>
        [OperationContract]
        object GetXMLImageOnProcess(int inID_Route, bool boCreateCheckOut);

        [OperationContract]
        object SetXMLImageToProcess(int inID_Route, string stXML);

        [OperationContract]
        void SaveXMLImageToProcess(int inID_Route);

        [OperationContract]
        void SetStateOfProcess(int inID_Route, int inStateBP);

        [OperationContract]
        TableResult rep_StateOfRoute(object vaPDMObject);
       
        [OperationContract]
        void SetBPExitCode(int inIdRoute, int inExitCode);

        [OperationContract]
        void SetRouteStateSimple(int inIdRoute, int inState);

        [OperationContract]
        int GetInvisibleAttachedObjToProcess(int bpId);

        /// <summary>
        /// Stores one raw byte array per process id. GetBPBlobVariable returns it wrapped in a
        /// TableResult.
        /// </summary>
        [OperationContract]
        void SetBPBlobVariable(int bpId, byte[] value);

        [OperationContract]
        TableResult GetBPBlobVariable(int bpId);

        /// <summary>
        /// Values are strings keyed by attribute name, and checkAccess is the same int that
        /// DelBProcAttrValue takes. GetBProcsAttrValues instead selects attributes by numeric
        /// attrIds.
        /// </summary>
        [OperationContract]
        void SetBProcAttrValue(
            int bpId, 
            string attrName, 
            string attrValue, 
            int checkAccess);

        [OperationContract]
        void DelBProcAttrValue(int bpId, string attrName, int checkAccess);

        [OperationContract]
        TableResult GetBProcAttrValues(int bpId);

        [OperationContract]
        TableResult GetBProcsAttrValues(int[] bpIds, int[] attrIds);

        /// <summary>
        /// Filters by name, a set of states, creator and a DateTime window in one call. No
        /// parameter is optional, so every filter must be supplied.
        /// </summary>
        [OperationContract]
        TableResult FindBProcesses(
            string bpName, 
            int[] bpStates, 
            int creatorId, 
            DateTime dateStart, 
            DateTime dateEnd);
        /// <summary>
        /// Возвращает ТП на объекте
        /// </summary>
        /// <param name="idObject">ID объекта</param>
        [OperationContract]
        TableResult GetProcessListByObjectEx3(int idObject, bool showWarnings, int roleMask, int[] states);

        [OperationContract]
        TableResult GetBPAttachedObjects2(int[] bpIds);

        /// <summary>
        /// Изменение параметров бизнес-процесса (инициатор и др.).
        /// </summary>
        [OperationContract]
        void UpdateRouteProperties(int inIdBP, global::AppServer.Contracts.DTO.Workflow.UpdateRoutePropertiesDto properties);
    }

}
