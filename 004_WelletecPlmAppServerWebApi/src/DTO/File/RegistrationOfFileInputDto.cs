/*
 * Input describing a file to register: type, product and version names, the owning document id,
 * the short file name and its full path.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// CFT4.RegistrationOfFile
    /// </summary>
    public class RegistrationOfFileInputDto
    {
        public string? TypeName { get; set; }
        public string? ProductName { get; set; }
        public string? VersionNumber { get; set; }
        public int IdDocument { get; set; }
        public string? FileName { get; set; }
        public string? FullFilePath { get; set; }
    }
}
