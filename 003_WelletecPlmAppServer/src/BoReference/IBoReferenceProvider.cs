/*
 * Contract returning a BoObjectValue for a given location and BoObjectSource.
 */
using Welletec.Plm.AppServer.BoReference.Models;

namespace Welletec.Plm.AppServer.BoReference
{
    public interface IBoReferenceProvider
    {
        BoObjectValue GetObject(string location, BoObjectSource source);
    }
}
