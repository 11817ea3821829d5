/*
 * JSON body whose three fields feed ConverseValue in declaration order.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference;

public class ConverseValueInputDto
{
    public double Value { get; set; }
    public string? IdUnit { get; set; }
    public string? IdNewUnit { get; set; }
}
