/*
 * Declares the WCF operations for storing and fetching files on the application server: upload,
 * rename, read, register, extract and query. Most of the first operations identify a file's owner
 * in one of two ways, either by three strings for type, product and version, or by an int document
 * id, and then by a short file name plus a full path. Several of them return loosely typed object
 * or TableResult values. Another group works with the FilePath, FileProperties, PdmFile and
 * PdmProjectFile models. Overloads that share a C# name get distinct WCF operation names, because
 * one contract cannot expose two operations under the same name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IFileContract
    {
        /// <summary>
        /// Takes the owner triple, the file's short and full name, and the whole content as one
        /// byte array, so the entire file travels in a single request message.
        /// </summary>
        [OperationContract]
        void UpFile(string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFileName, byte[] vaFileData, DateTime dtDateOfCreate, bool boDel);

        /// <summary>
        /// Takes the current name and path pair and the new pair, with the owner located by the
        /// same type, product and version strings as UpFile.
        /// </summary>
        [OperationContract]
        void RenameFile(string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFilePath, string stNewFileName, string stNewFullFilePath);

        /// <summary>
        /// The return is declared as object, so any non-primitive value sent back must be a type
        /// that WCF's serializer can resolve at runtime.
        /// </summary>
        [OperationContract]
        object GetFile(string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFilePath);
        
        /// <summary>
        /// Takes the same two inputs as GetInfoAboutFileAsDataTable but returns a TableResult and
        /// has no locked-files output.
        /// </summary>
        [OperationContract]
        TableResult GetInfoAboutFile(string stFileName, string stFullFilePath);

        /// <summary>
        /// lockedFiles is an out parameter, so WCF returns it in the reply together with the table;
        /// it maps int keys to PdmProjectFile values.
        /// </summary>
        [ComExportIgnore]
        [OperationContract]
        DataTable GetInfoAboutFileAsDataTable(string stFileName, string stFullFilePath, out Dictionary<int, PdmProjectFile> lockedFiles);

        /// <summary>
        /// Works like UpFile, except that inIdDocument replaces the type, product and version
        /// strings; the remaining parameters keep the same order.
        /// </summary>
        [OperationContract]
        void UpFileById(int inIdDocument, string stFileName, string stFullFilePath, byte[] vaFileData, DateTime dtDateOfCreate, bool boDel);

        /// <summary>
        /// Works like GetFile, keyed by document id instead of the type, product and version
        /// strings.
        /// </summary>
        [OperationContract]
        object GetFileById(int inIdDocument, string stFileName, string stFullFilePath);
        
        /// <summary>
        /// Works like RenameFile, keyed by document id; it takes both the old and the new name and
        /// path pairs.
        /// </summary>
        [OperationContract]
        void RenameFileById(int inIdDocument, string stFileName, string stFullFilePath, string stNewFileName, string stNewFullFilePath);
        
        /// <summary>
        /// Unlike its neighbours, takes both the type, product and version strings and a document
        /// id in the same call.
        /// </summary>
        [OperationContract]
        string GetFileRegistrationName(string type, string product, string version, int docId, string filename, string localname);

        /// <summary>
        /// Uses the same combination of owner strings plus document id as GetFileRegistrationName,
        /// but returns an untyped object.
        /// </summary>
        [OperationContract]
        object RegistrationOfFile(string stTypeName, string stProductName, string stVersionNumber, int inIdDocument, string stFileName, string stFullFilePath);

        /// <summary>
        /// Keyed by inIdVersion rather than a document id; inParams is an int flag value passed
        /// through as is.
        /// </summary>
        [OperationContract]
        object ExtractFile(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stFileName, string stFullFilePath, int inParams);

        /// <summary>
        /// inPozition and inCount select a part of the file, and three out object values (size,
        /// bytes read and CRC) come back in the same reply as the returned data.
        /// </summary>
        [OperationContract]
        object GetFileData(string stFileName, string stFullFilePath, int inPozition, int inCount, int inParams, out object inFileSize, out object inReadingByte, out object caCRC);

        [OperationContract]
        object CheckFileName(string stFileName, string stFullFilePath);

        /// <summary>
        /// Takes the same five inputs as GetFileData, but returns a single TableResult instead of
        /// an object plus three out values.
        /// </summary>
        [OperationContract]
        TableResult GetFileData2(string stFileName, string stFullFilePath, int inPozition, int inCount, int inParams);

        /// <summary>
        /// Several file ids are carried in one string rather than an array.
        /// </summary>
        [OperationContract]
        TableResult GetInfoAboutFiles(string stFileIds);

        /// <summary>
        /// Takes the same input as GetInfoAboutFiles, returned as a DataTable plus an out map of
        /// locked files.
        /// </summary>
        [ComExportIgnore]
        [OperationContract]
        DataTable GetInfoAboutFilesAsDataTable(string stFileIds, out Dictionary<int, PdmProjectFile> lockedFiles);

        [OperationContract]
        TableResult GetInfoAboutVersionsFiles(string stIds);

        /// <summary>
        /// Takes the same input as GetInfoAboutVersionsFiles, returned as a DataTable plus an out
        /// map of locked files.
        /// </summary>
        [ComExportIgnore]
        [OperationContract]
        DataTable GetInfoAboutVersionsFilesAsDataTable(string stIds, out Dictionary<int, PdmProjectFile> lockedFiles);

        /// <summary>
        /// GetFileEx, GetFileEx2 and GetFileEx3 identify the file in different ways: by owner
        /// strings, by document id, and by document plus version id. Each takes an extra int mode
        /// or options value.
        /// </summary>
        [OperationContract]
        object GetFileEx(string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFilePath, int boRetreivingMode);

        [OperationContract]
        object GetFileEx2(int idDocument, string fileName, string filePath, int retreivingMode);

        [OperationContract]
        object GetFileEx3(int docId, int versionId, string filename, string localname, int options);

        [OperationContract]
        TableResult GetChangedFileVersions(string name, string localname);

        [OperationContract]
        TableResult GetTempFile(string name, string localname);

        [OperationContract]
        TableResult CheckFileNameEx(string fileName, string localname);

        [OperationContract]
        int MoveFileToCache(string fileName, string localname);

        /// <summary>
        /// Takes no arguments, so the directory it clears is chosen from server-side state rather
        /// than from the request.
        /// </summary>
        [OperationContract]
        void ClearTempUserDir();

        /// <summary>
        /// First of the model-based operations; the caller passes the local path as a FilePath and
        /// the metadata as FileProperties, and receives a PdmProjectFile back.
        /// </summary>
        [ComExportIgnore]
        [OperationContract]
        PdmProjectFile RegisterFile(
            int documentId,
            FilePath localFilePath,
            FileProperties properties);
        
        [ComExportIgnore]
        [OperationContract]
        PdmFile GetProperties(int documentId, FilePath localFilePath);
        
        /// <summary>
        /// Overloads GetProperties(documentId, localFilePath); without the explicit name the two
        /// would collide as WCF operations.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "GetPropertiesByFileId")]
        PdmFile GetProperties(int fileId);
        
        /// <summary>
        /// The three GetStatus overloads are exposed as GetStatus_Single_Id, GetStatus_Single and
        /// GetStatus_Multiple. The nullable return type allows no status to be returned.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "GetStatus_Single_Id")]
        PdmProjectFile? GetStatus(int fileId);
        
        [ComExportIgnore]
        [OperationContract(Name = "GetStatus_Single")]
        PdmProjectFile? GetStatus(int documentId, FilePath localFilePath);
        
        /// <summary>
        /// Takes only a path and returns a list whose elements are declared nullable, so individual
        /// entries may be null.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "GetStatus_Multiple")]
        List<PdmProjectFile?> GetStatus(FilePath localPath);
        
        [ComExportIgnore]
        [OperationContract]
        void ClearWorkFileStatus(int fileId);
        
        /// <summary>
        /// The GetTempStatus overloads mirror the GetStatus ones, but their return types are not
        /// nullable.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "GetTempStatus_ById")]
        PdmFile GetTempStatus(int fileId);
        
        [ComExportIgnore]
        [OperationContract(Name = "GetTempStatus_Single")]
        PdmFile GetTempStatus(int documentId, FilePath localFilePath);
        
        [ComExportIgnore]
        [OperationContract(Name = "GetTempStatus_Multiple")]
        List<PdmFile> GetTempStatus(FilePath filePath);
        
        [ComExportIgnore]
        [OperationContract]
        void ClearTempFileStatus(int fileId);

        /// <summary>
        /// List form of ClearTempFileStatus, so several ids can be cleared in one call.
        /// </summary>
        [ComExportIgnore]
        [OperationContract]
        void ClearTempFilesStatus(List<int> fileIds);
        
        [ComExportIgnore]
        [OperationContract]
        PdmProjectFile EnsureInProject(
            int documentId,
            FilePath localFilePath);

        /// <summary>
        /// The two Update overloads are told apart as Update_Properties (key plus new properties)
        /// and Update_Full (a whole PdmProjectFile).
        /// </summary>
        [OperationContract(Name = "Update_Properties")]
        [ComExportIgnore]
        PdmProjectFile Update(
            int documentId,
            FilePath localFilePath,
            FileProperties newProperties);
        
        [OperationContract(Name = "Update_Full")]
        [ComExportIgnore]
        PdmProjectFile Update(PdmProjectFile file);

        /// <summary>
        /// Returns a bool, and the affected PdmProjectFile comes back through the out parameter in
        /// the same reply.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        bool Delete(
            int documentId,
            FilePath localFilePath,
            out PdmProjectFile projectFile);

        /// <summary>
        /// Returns a PdmProjectFile for the new path, and the file as it was before the rename
        /// comes back in originalFile.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        PdmProjectFile Rename(
            int documentId,
            FilePath oldFilePath,
            FilePath newFilePath, out PdmProjectFile originalFile);
        
        /// <summary>
        /// Has no OperationContract, so it is not part of the WCF service contract and can be
        /// called only through the interface itself; the content arrives as a Stream rather than a
        /// byte array.
        /// </summary>
        [ComExportIgnore]
        PdmProjectFile AddFileWeb(
            int idDocument, 
            FilePath path,
            FileProperties fileProperties,
            System.IO.Stream content);
    }
}
