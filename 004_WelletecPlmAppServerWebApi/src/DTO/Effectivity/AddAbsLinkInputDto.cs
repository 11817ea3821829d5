/*
 * Input that holds Path as an integer array. It has no initializer, so it stays null unless it is
 * set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class AddAbsLinkInputDto
{
    public int[] Path { get; set; }
}
