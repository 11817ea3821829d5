/*
 * Response made of FileInfoDto rows plus an error message and a nullable error code.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut;

public class SaveFilesErrorOutputDto
{
    public IEnumerable<FileInfoDto> FileInfoList { get; set; }
    
    public int? ErrorCode { get; set; }
    
    public string ErrorMassage { get; set; }
}
