/*
 * Lets FastReport templates show pictures stored as Base64 text in JSON data.
 * EnsureImageConverterScript appends a converter class to the report script.
 * AddImageCalculatedColumns then adds a calculated byte[] column that calls this converter, for
 * each column whose name marks it as an image. Both must run before the report is prepared, and
 * the added columns only work once the script is present.
 */
using FastReport;
using FastReport.Data;

namespace Welletec.Plm.AppServer.WebReports.Utils;
using Report = FastReport.Report;

/// <summary>
/// Утилиты для обработки изображений в отчётах FastReport.
/// </summary>
public static class ReportImageUtility
{
    /// <summary>
    /// The comparer makes these exact matches case-insensitive.
    /// </summary>
    private static readonly HashSet<string> ExactImageFieldNames =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "image",
            "picture",
            "photo",
        };

    /// <summary>
    /// Matched with a case-insensitive StartsWith, so 'IMG_logo' counts as an image field.
    /// </summary>
    private static readonly List<string> ImageFieldPrefixes =
        new List<string>
        {
            "image_",
            "img_",
            "picture_",
        };

    private const string CONVERTER_CLASS_NAME = "Loodsman_ImageConverterHelper";
    private const string CONVERTER_METHOD_NAME = "FromBase64";

    /// <summary>
    /// Добавляет в отчёт C#-класс-конвертер Base64 → byte[].
    /// Вызывается один раз перед PrepareAsync.
    /// </summary>
    public static void EnsureImageConverterScript(Report report)
    {
        ArgumentNullException.ThrowIfNull(report);

        // Finding the class name already in the script means repeated calls add the converter only
        // once.
        if (report.ScriptText.Contains(CONVERTER_CLASS_NAME))
        {
            return;
        }

        // The converter returns null for null, DBNull, empty or invalid Base64 values, so bad data
        // gives a null picture instead of an exception during preparation.
        string converterCode = $@"
public static class {CONVERTER_CLASS_NAME}
{{
    public static byte[] {CONVERTER_METHOD_NAME}(object value)
    {{
        if (value == null || value == DBNull.Value)
            return null;

        string base64 = Convert.ToString(value);
        if (string.IsNullOrEmpty(base64))
            return null;

        try
        {{
            return Convert.FromBase64String(base64);
        }}
        catch
        {{
            return null;
        }}
    }}
}}
            ";

        report.ScriptText += converterCode;
    }

    /// <summary>
    /// Добавляет вычисляемые колонки для полей-изображений.
    /// Например: image → image_img (byte[])
    /// </summary>
    public static void AddImageCalculatedColumns(TableDataSource table)
    {
        ArgumentNullException.ThrowIfNull(table);

        // The list is built first because columns are added to the same collection inside the
        // loop.
        List<Column> imageColumns = table.Columns.Cast<Column>()
            .Where(c => IsImageField(c.Name))
            .ToList();

        foreach(Column column in imageColumns)
        {
            // For example, column 'photo' in table DATA gets a column 'photo_img' whose expression
            // calls FromBase64([DATA.photo]).
            string calcColumnName = $"{column.Name}_img";

            // Уже есть? Пропускаем.
            if (table.Columns.FindByAlias(calcColumnName) is not null)
            {
                continue;
            }

            var calcColumn = new Column
            {
                Name = calcColumnName,
                Calculated = true,
                DataType = typeof(byte[]),
                Expression = $"{CONVERTER_CLASS_NAME}.{CONVERTER_METHOD_NAME}([{table.Name}.{column.Name}])",
            };

            table.Columns.Add(calcColumn);
        }
    }

    /// <summary>
    /// Проверяет, является ли поле изображением (по точному имени или префиксу).
    /// </summary>
    private static bool IsImageField(string? columnName)
    {
        // A null or blank name never counts as an image field.
        if (string.IsNullOrWhiteSpace(columnName))
        {
            return false;
        }

        if (ExactImageFieldNames.Contains(columnName))
        {
            return true;
        }

        return ImageFieldPrefixes.Any(prefix =>
            columnName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
    }
}
