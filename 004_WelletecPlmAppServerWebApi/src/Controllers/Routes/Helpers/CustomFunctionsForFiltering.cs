/*
 * Static helpers that filter expression trees call by name; the TryParse methods only report
 * whether a string parses and discard the value.
 */
using System;
using System.Globalization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Helpers;

public static class CustomFunctionsForFiltering
{
    public static bool IsPositive(int value) => value > 0;
    
    public static int Multiplayer(int value) => value * 2;
    
    public static bool TryParseInt(string value) => int.TryParse(value, out var _);
    
    public static bool TryParseDouble(string value) => double.TryParse(value, out var _);

    /// <summary>
    /// Only the exact dd.MM.yyyy form under ru-RU counts, so dot-separated day, month, four-digit
    /// year passes while ISO-style strings fail.
    /// </summary>
    public static bool TryParseDateTime(string value)
    {
        var ru = new CultureInfo("ru-RU");
        return  DateTime.TryParseExact(value, "dd.MM.yyyy", ru, DateTimeStyles.None, out var _);
    }
}
