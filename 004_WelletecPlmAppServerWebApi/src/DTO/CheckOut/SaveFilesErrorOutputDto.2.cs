/*
 * Error output grouping FileInfoDto rows with a nullable ErrorCode and an ErrorMassage text.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class SaveFilesErrorOutputDto
    {
        public IEnumerable<FileInfoDto> FileInfoList { get; set; } = null!;
        public int? ErrorCode { get; set; } = null!;
        public string ErrorMassage { get; set; } = null!;
    }
}
