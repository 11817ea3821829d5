/*
 * Wraps an array of ids as the body of a request.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class PropObjects2InputDto
{
    public int[] Ids { get; set; }
}
