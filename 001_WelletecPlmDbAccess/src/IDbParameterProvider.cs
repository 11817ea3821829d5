/*
 * Exposes an output parameter's value by name, typed as the caller requests.
 */
#nullable enable
namespace Welletec.Plm.DbAccess;

public interface IDbParameterProvider
{
    T GetOutputParameter<T>(string p);
}
