/*
 * Resolves secondary-view files from document, revision, link or version identifiers and returns
 * them as PdmSecondaryViewFile objects.
 */
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.MainSystem
{
    public interface ISecondaryViewSystem
    {

        PdmSecondaryViewFile GetRoot(int documentId);
        PdmSecondaryViewFile GetAnnotation(int documentId);
        PdmSecondaryViewFile GetRevision(int revisionId);

        PdmSecondaryViewFile GetLinkSecondaryView(int linkId);
        PdmSecondaryViewFile GetLinkSecondaryViewById(int inId);
        /// <summary>
        /// Finds the file by version plus presentation name; the overload below takes a single
        /// identifier instead.
        /// </summary>
        PdmSecondaryViewFile GetBoPresentation(int versionId, string presentation);
        PdmSecondaryViewFile GetBoPresentation(int inId);
    }
}
