/*
 * Input carrying a file's raw bytes with its document id, name, full path and creation date, plus
 * a Delete flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// CFT4.UpFileById
    /// </summary>
    public class UpFileByIdInputDto
    {
        public int IdDocument { get; set; }
        public string? FileName { get; set; }
        public string? FullFilePath { get; set; }
        /// <summary>
        /// Has no initializer, so it is null when no content is sent.
        /// </summary>
        public byte[] FileData { get; set; }
        public DateTime DateOfCreate { get; set; }
        public bool Delete { get; set; }
    }
}
