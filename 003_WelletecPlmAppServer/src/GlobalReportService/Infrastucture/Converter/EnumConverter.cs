/*
 * Gets an enum value's label from its DisplayAttribute Name, falling back to the lowercase member
 * name; null gives an empty string.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Welletec.Plm.AppServer.GlobalReportService.Infrastucture.Converter;

public class EnumConverter
{
    public static string GetDisplayName(Enum value)
    {
        if (value == null)
            return string.Empty;

        FieldInfo field = value.GetType().GetField(value.ToString())!;
        DisplayAttribute displayAttribute = field?.GetCustomAttribute<DisplayAttribute>()!;

        return displayAttribute?.Name ?? value.ToString().ToLower();
    }
}
