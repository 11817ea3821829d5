/*
 * Input for renaming a document's file: the current name and full path, then the new name and full
 * path.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// CFT4.RenameFileById
    /// </summary>
    public class RenameFileByIdInputDto
    {
        public int IdDocument { get; set; }
        public string? FileName { get; set; }
        public string? FullFilePath { get; set; }
        public string? NewFileName { get; set; }
        public string? NewFullFilePath { get; set; }
    }
}
