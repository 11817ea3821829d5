/*
 * Value object that pairs a database connection description with an optional login and password.
 * Two instances are equal when database name, database type, server name, login and password all
 * match.
 */
using Welletec.Plm.Common;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Utils;

public sealed class DatabaseConnectionCredentials : ValueObject
{
    public DbConnectionInfo ConnectionInfo { get; }

    public string UserLogin { get; }

    public string UserPassword { get; }

    public DatabaseConnectionCredentials(DbConnectionInfo connectionInfo, Maybe<global::AppServer.Configuration.PasswdIniConfiguration.ServerAuthData> authData)
    {
        ArgumentNullException.ThrowIfNull(authData);

        ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));

        // Without auth data, UserLogin and UserPassword stay null.
        if(authData.HasValue)
        {
            UserLogin = authData.Value.Login;
            UserPassword = authData.Value.Password;
        }
    }

    /// <summary>
    /// Connection fields are compared one by one, so equality does not depend on which
    /// DbConnectionInfo instance is held.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return ConnectionInfo.DatabaseName;
        yield return ConnectionInfo.DbType;
        yield return ConnectionInfo.ServerName;
        yield return UserLogin;
        yield return UserPassword;
    }
}
