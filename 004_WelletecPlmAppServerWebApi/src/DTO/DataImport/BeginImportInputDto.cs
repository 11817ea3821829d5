/*
 * Request to start an import, holding a database name, a file name and a data string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DataImport;

public class BeginImportInputDto
{
    public string DbName { get; set; }
    public string FileName { get; set; }
    public string Data { get; set; }
}
