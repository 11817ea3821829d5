/*
 * Declares the WCF operations that configure how objects are sorted for display. Sort cases are
 * identified by profile, type, link and index, and each case has attribute orderings for table and
 * tree views plus type orderings. The contract also covers display profiles and the metafiles
 * stored under them. Sort cases are created and deleted by their four-part key, while their
 * contents are edited by an integer case id.
 */
using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за параметризацию отображения объектов.
    /// </summary>
    [ServiceContract]
    public interface IDisplayOptionsContract
    {
        /// <summary>
        /// Table sorting takes both an order and a sort argument, typed as object, whereas
        /// AddAttrSortTree takes only the order.
        /// </summary>
        [OperationContract]
        object AddAttrSortTable(int inIdCase, string stAttr, object inOrder, object inSort);
        [OperationContract]
        object AddAttrSortTree(int inIdCase, string stAttr, object inOrder);
        [OperationContract]
        object DelAttrSortTable(int inIdCase, string stAttr);
        [OperationContract]
        object DelAttrSortTree(int inIdCase, string stAttr);
        [OperationContract]
        TableResult GetSortCase(string stProfile, string stType, string stLink, int inIndex);
        [OperationContract]
        TableResult GetSortTable(int inIdCase);
        [OperationContract]
        TableResult GetSortTree(int inIdCase);
        [OperationContract]
        TableResult GetSortTypes(int inIdCase);
        /// <summary>
        /// Takes the same four-part key as GetSortCase and DelSortCase, plus inFromId.
        /// </summary>
        [OperationContract]
        object AddSortCase(string stProfile, string stType, string stLink, int inIndex, int inFromId);
        [OperationContract]
        object AddTypeSort(int inIdCase, string stType, object inOrder);
        [OperationContract]
        object DelSortCase(string stProfile, string stType, string stLink, int inIndex);
        [OperationContract]
        object DelTypeSort(int inIdCase, string stType);
        [OperationContract]
        TableResult GetAllSortCase();
        [OperationContract]
        TableResult GetIndexSortCase(int inIndex);
        [OperationContract]
        TableResult GetProfiles();
        [OperationContract]
        object NewProfile(string stName);
        /// <summary>
        /// CopyProfile returns an int, unlike NewProfile and UpdateProfile, which return object.
        /// Profiles are addressed by name here but by profileId in the metafile operations below.
        /// </summary>
        [OperationContract]
        int CopyProfile(string baseProfileName, string newProfileName);
        [OperationContract]
        object UpdateProfile(string stName, string stNewName);
        [OperationContract]
        object DelProfile(string stName);

        [OperationContract]
        void ResetProfileMetaFiles(int profileId);
        [OperationContract]
        void ResetProfileMetaFile(int profileId, int metafileId);
        [OperationContract]
        TableResult GetProfileMetaFiles(int profileId);
        /// <summary>
        /// Metafile content travels as a whole byte array in both directions. Updates and deletes
        /// address a metafile by its own id, without the profile id.
        /// </summary>
        [OperationContract]
        int AddProfileMetaFile(int profileId, string key, string source, string target, byte[] content);
        [OperationContract]
        void UpdateProfileMetaFile(int metafileId, string source, string target, byte[] content);
        [OperationContract]
        void DeleteProfileMetaFile(int metafileId);
        [OperationContract]
        TableResult GetProfileUsers(int profileId);
        [OperationContract]
        byte[] GetProfileMetaFileContent(int metafileId);
    }
}
