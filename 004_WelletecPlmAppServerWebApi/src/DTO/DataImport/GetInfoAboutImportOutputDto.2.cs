/*
 * Import progress: a status code, log text, and a current position measured against the operation
 * count.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DataImport;

public class GetInfoAboutImportOutputDto
{
	public int Status { get; set; }
	public string Log { get; set; }
	public int CurrentPosition { get; set; }
	public int AmountOperation { get; set; }
}
