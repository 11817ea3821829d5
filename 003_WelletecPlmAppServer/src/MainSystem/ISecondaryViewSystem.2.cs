/*
 * Returns secondary view files for a document (root and annotation), a revision, a link and a
 * business object version presentation. One GetBoPresentation overload takes a version id and
 * presentation name, the other a single int id, as GetLinkSecondaryViewById does.
 */
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.BusinessObject;
using Welletec.Plm.AppServer.ConfigServer;
using Welletec.Plm.ServerCommon;
using Welletec.Plm.AppServer.MainSystem.Files;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.MainSystem
{
    public interface ISecondaryViewSystem
    {
        PdmSecondaryViewFile GetRoot(int documentId);
        PdmSecondaryViewFile GetAnnotation(int documentId);
        PdmSecondaryViewFile GetRevision( int revisionId );
        PdmSecondaryViewFile GetLinkSecondaryView(int linkId);
        PdmSecondaryViewFile GetLinkSecondaryViewById(int inId);
        PdmSecondaryViewFile GetBoPresentation(int versionId, string presentation);
        PdmSecondaryViewFile GetBoPresentation(int inId);
    }
}
