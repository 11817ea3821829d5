/*
 * Callback signature that receives the data reader once a query finishes fetching.
 */
#nullable enable
using System.Data;

namespace Welletec.Plm.DbAccess;

public delegate void DbQueryFetchingCompletedDelegate(IDataReader reader);
