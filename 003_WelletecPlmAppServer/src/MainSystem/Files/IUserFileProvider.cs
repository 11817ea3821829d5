/*
 * Checks, opens and deletes stored files, with overloads for project, IPdmFile and secondary-view
 * files.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using System.IO;

namespace Welletec.Plm.AppServer.MainSystem.Files
{
    public interface IUserFileProvider
    {
        bool Exists(PdmProjectFile file);
        /// <summary>
        /// Returns the content stream and passes the file's properties back through the out
        /// parameter.
        /// </summary>
        Stream Get(PdmProjectFile file, out FileProperties fileProperties);
        FileProperties GetProperties(PdmProjectFile file);
        void Delete(PdmProjectFile file);

        /// <summary>
        /// The IPdmFile overloads have no properties lookup.
        /// </summary>
        bool Exists(IPdmFile file);
        Stream Get(IPdmFile file);
        void Delete(IPdmFile file);

        bool Exists(PdmSecondaryViewFile file);
        Stream Get(PdmSecondaryViewFile file);
        FileProperties GetProperties(PdmSecondaryViewFile file);
        void Delete(PdmSecondaryViewFile file);
    }
}
