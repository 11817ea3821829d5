/*
 * Extends a query with execution that returns its results as a list of T.
 */
using System.Collections.Generic;

namespace Welletec.Plm.DbAccess
{
    public interface IDbQuery<T> : IDbQuery where T : class
    {
        List<T> ExecuteList();
    }
}
