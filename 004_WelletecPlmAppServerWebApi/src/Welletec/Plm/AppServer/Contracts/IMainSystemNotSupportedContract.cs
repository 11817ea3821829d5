using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <remarks>
    /// Начиная с PLM 9.3, реализация этих методов удалилась из АС.
    /// Прежде эти методы бросали <see cref="Core.NotSupportedOnServerSideException"/>.
    /// Теперь их реализация удалена полностью (даже бросание исключения), для экономии функционала WCF.
    /// Но их сигнатуры оставлены для совместимости с GetProcAddress.
    /// Чtо при попытке клиента нативного ПЛМ Компонента вызвать этот метод GetProcAddress вернёт null,
    /// и клиент ванильного ПЛМ Компонента не сможет его вызвать (и будет бросать исключение, которое нативный клиент бы бросил от вызова метода сервера).
    /// </remarks>
    [ServiceContract]
    public interface IMainSystemNotSupportedContract
    {
        /// <summary>
        /// Every member here keeps its OperationContract signature, so it stays a declared
        /// operation even though its implementation is gone.
        /// </summary>
        [OperationContract]
        object GetDirList(string stSrvName, string stUser, string stPassword, string stDirName, string stMode);
        [OperationContract]
        void LogonUser(string stUser, string stDomen, string stPass);
        [OperationContract]
        object HasPrivileges(string stSrvName, int inMode);
        [OperationContract]
        void Transaction(int inMode);
        [OperationContract]
        void MakeFree(string stTypeName, string stProductName, string stVersionNumber);
        [OperationContract]
        object CopyFileTo(string stFileName, string stFullFilePath, string stDestination);
        [OperationContract]
        void SetTimePoint(DateTime dtTimePoint);
        [OperationContract]
        void PutDocumentIntoTool(string stTypeName, string stProductName, string stVersionNumber, string stTypeDoc, string stProductDoc, string stVersionDoc, string stFileName, string stFullFilePath, string stLinkType);
        [OperationContract]
        object GetDocumentFromTool(string stTypeName, string stProductName, string stVersionNumber, string stTypeDoc, string stProductDoc, string stVersionDoc, string stFileName, string stFullFilePath, string stLinkType, int inMode);

        [OperationContract]
        void SetDeterminate(int inIdLink, bool boDeterminate);
        /// <summary>
        /// Takes a raw query string. The member remains only as a declared signature.
        /// </summary>
        [OperationContract]
        object ExecSQL(string stQuery);

        [OperationContract]
        void KillIntegrator();
        [OperationContract]
        object PreviewFilesOfDocument(string stTypeName, string stProductName, string stVersionNumber, string stTypeDoc, string stProductDoc, string stVersionDoc, string stFileName, string stFullFilePath, string stLinkType, int inParams);
        [OperationContract]
        object GetFolderContent(int inFolderId);
        [OperationContract]
        object GetInfoAboutFolders(string stFolderIds);
        [OperationContract]
        object CreateFolder(int inParentId, string stNewFolderName);
        [OperationContract]
        void DeleteFolder(int inFolderId);
        [OperationContract]
        void RenameFolder(int inFolderId, string stNewName);
        [OperationContract]
        void BatchUpdateInsert(int actionType, object actions);
        /// <summary>
        /// errorCount comes back as an out int next to the object result.
        /// </summary>
        [OperationContract]
        object BatchUpdateExec(out int errorCount);
        [OperationContract]
        void CorrectWorkDirLabel();
        [OperationContract]
        object CreateDocument(string stTypeName, string stProductName, string stVersionNumber, string stTypeDoc, string stProductDoc, string stFileName, string stFullFilePath, string stStateName, string stLinkType);
        [OperationContract]
        object FindFiles2(string stMask, int inFolderId, int inSearchScope, DateTime dtCreatedSince, DateTime dtCreatedTo, DateTime dtModifiedSince, DateTime dtModifiedTo);
        [OperationContract]
        object SetProps(object PropName, object PropValue);
        [OperationContract]
        void SetSessionIdentifier(string stSessionIdentifier);
        /// <summary>
        /// Takes no parameters.
        /// </summary>
        [OperationContract]
        object GetChannelIdentifiers( );
        [OperationContract]
        void WorkWithFileFromClient(bool boImpersonate);
    }
}
