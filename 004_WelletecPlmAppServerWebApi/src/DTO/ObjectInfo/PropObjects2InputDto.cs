/*
 * Request body that holds only an int array of object ids, which is null until set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class PropObjects2InputDto
{
    public int[] Ids { get; set; }
}
