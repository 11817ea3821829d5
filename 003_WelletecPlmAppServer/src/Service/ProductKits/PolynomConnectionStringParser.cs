namespace Welletec.Plm.AppServer.Service.ProductKits;

/// <summary>
/// Builds the MDM connection string of a kit's MDM product from its application server and database:
/// "Server=HOST;Port=PORT;Database=NAME". A product without a host or a database gives none.
/// </summary>
public static class PolynomConnectionStringParser
{
    public static bool TryParse(Product polynom, out string connectionString)
    {
        connectionString = null;
        var host = polynom?.AppServer?.Host;
        var database = polynom?.Database?.Configuration;
        if (string.IsNullOrWhiteSpace(host) || string.IsNullOrWhiteSpace(database))
            return false;

        connectionString = polynom.AppServer.Port is { } port
            ? $"Server={host};Port={port};Database={database}"
            : $"Server={host};Database={database}";
        return true;
    }
}
