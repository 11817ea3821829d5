/*
 * Input carrying a file name and a Localname to check; either may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// CFT4.CheckFileNameEx
    /// </summary>
    public class CheckFileNameExInputDto
    {
        public string? FileName { get; set; }

        public string? Localname { get; set; }
    }
}
