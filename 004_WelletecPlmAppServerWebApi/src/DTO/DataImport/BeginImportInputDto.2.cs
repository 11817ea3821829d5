/*
 * Input naming a database and a file, carrying the data to import as a string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DataImport;

public class BeginImportInputDto
{
	public string DbName { get; set; }
	public string FileName { get; set; }
	public string Data { get; set; }
}
