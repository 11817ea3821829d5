/*
 * Import type that reuses every Product attribute and element unchanged.
 */
namespace Welletec.Plm.AppServer.Import
{
    public class Document : Product
    {
    }
}
