/*
 * Reports import status, log, current position and operation count, without column attributes.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DataImport;

public class GetInfoAboutImportOutputDto
{
    public int Status { get; set; }
    public string Log { get; set; }
    public int CurrentPosition { get; set; }
    public int AmountOperation { get; set; }
}
