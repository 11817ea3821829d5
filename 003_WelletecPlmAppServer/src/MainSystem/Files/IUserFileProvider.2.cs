/*
 * Exists, Get and Delete overloads for project files, IPdmFile and secondary view files;
 * properties can be read for project and secondary view files only, and the project-file Get also
 * returns them through an out parameter.
 */
using System.IO;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.MainSystem.Files
{
    public interface IUserFileProvider
    {
        bool Exists( PdmProjectFile file );
        Stream Get( PdmProjectFile file, out FileProperties fileProperties );
        FileProperties GetProperties( PdmProjectFile file );
        void Delete( PdmProjectFile file );

        bool Exists(IPdmFile file);
        Stream Get(IPdmFile file);
        void Delete(IPdmFile file);

        bool Exists(PdmSecondaryViewFile file);
        Stream Get(PdmSecondaryViewFile file);
        FileProperties GetProperties(PdmSecondaryViewFile file);
        void Delete(PdmSecondaryViewFile file);
    }
}
