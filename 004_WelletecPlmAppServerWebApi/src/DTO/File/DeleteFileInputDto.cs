namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// CFT4.DeleteFile
    /// </summary>
    public class DeleteFileInputDto
    {
        /// <summary>
        /// ID документа
        /// </summary>
        public int IdDocument { get; set; }

        /// <summary>
        /// Имя файла (без пути)
        /// </summary>
        public string? FileName { get; set; }
        /// <summary>
        /// Путь файла (без имени файла)
        /// </summary>
        public string? Directory { get; set; }
    }
}
