/*
 * Declares the integrator's WCF operations. They give the integrator service's address, set and
 * read a file status keyed by link, file and use-case ids, list opened files and edited documents,
 * read data by a byte mask, and refresh a document's data. RefreshDocumentData has two overloads,
 * and the longer one is exposed under its own operation name.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IIntegratorContract
    {
        /// <summary>
        /// Адрес сервиса интегратора.
        /// </summary>
        [OperationContract]
        string GetIntegratorServiceUrl();

        /// <summary>
        /// SetFileStatus and GetFileStatus take the same three ids (link, file, use case); only the
        /// setter also takes an int status.
        /// </summary>
        [OperationContract]
        void SetFileStatus(int inIdLink, int inIdFile, int inIdUseCase, int inStatus);
        
        [OperationContract]
        TableResult GetFileStatus(int inIdLink, int inIdFile, int inIdUseCase);
        
        [OperationContract]
        TableResult GetOpenedFiles(int inStatus);
        
        [OperationContract]
        TableResult GetEditedDocuments(string stCheckOutName, string stDBName);

        /// <summary>
        /// Both the mask and the result are raw byte arrays; inObj is an int passed alongside the
        /// mask.
        /// </summary>
        [OperationContract]
        byte[] GetDataByMask(int inObj, byte[] vaMask);

        [OperationContract]
        TableResult RefreshDocumentData(int inIdVersion, int inIdDocument, string stLinkType, string stFileName, string stFullFilePath, object vaData, int inMode);

        /// <summary>
        /// Adds an optional map from FilePath to PdmFile, which the nullable annotation allows to
        /// be null. It is exposed as RefreshDocumentData_New so that it does not clash with the
        /// shorter overload.
        /// </summary>
        [OperationContract(Name = "RefreshDocumentData_New")]
        [ComExportIgnore]
        TableResult RefreshDocumentData(int inIdVersion, int inIdDocument, string stLinkType, string stFileName, string stFullFilePath, object vaData, int inMode, 
            Dictionary<FilePath, PdmFile>? filesMetadata);

    }
}
