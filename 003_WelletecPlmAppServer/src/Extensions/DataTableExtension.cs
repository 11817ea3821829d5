using System.Data;

namespace Welletec.Plm.AppServer.Extensions;

public static class DataTableExtension
{
    /// <summary>
    /// Устанавливает определение колонки в DataTable
    /// </summary>
    /// <typeparam name="T">Тип колонки</typeparam>
    /// <param name="table">Таблица</param>
    /// <param name="name">Имя колонки</param>
    /// <param name="maxLength">Максимальная длина строки</param>
    /// <returns>Колонка из таблицы</returns>
    public static DataColumn DefColumn<T>(this DataTable table, string name, int maxLength = -1)
    {
        // An existing column of that name is returned as is; its type and MaxLength are left
        // unchanged.
        var index = table.Columns.IndexOf(name);

        if (index >= 0)
            return table.Columns[index];

        var column = table.Columns.Add(name, typeof(T));

        // MaxLength applies only to string columns, and -1 means no limit.
        if (typeof(T) == typeof(string))
            column.MaxLength = maxLength;

        return column;
    }

    #region StringExtension
    /// <summary>
    /// Получает Nullable тип
    /// </summary>
    /// <typeparam name="T">Целевой тип</typeparam>
    /// <param name="row">строка</param>
    /// <param name="name">имя колонки</param>
    /// <returns>Целевой тип строки таблицы данных</returns>
    public static T ConvertField<T>(this DataRow row, string name)
    {
        var x = (row[name]);

        Type fieldType = typeof(T);

        // определяем Nullable-тип
        Type nullableType = Nullable.GetUnderlyingType(fieldType);
        // DBNull becomes null for nullable targets.
        if (nullableType != null)
            return x != DBNull.Value ? (T)Convert.ChangeType(x, nullableType) : default(T);

        // Проверяем значимый тип
        if (fieldType.IsValueType)
            return (T)Convert.ChangeType(x, fieldType);

        // Ссылочный тип
        return x != DBNull.Value ? (T)Convert.ChangeType(x, fieldType) : default(T);
    }

    /// <summary>
    /// Получает целочисленный тип
    /// </summary>
    /// <param name="row">строка</param>
    /// <param name="name">имя колонки</param>
    /// <returns>Целочисленный тип строки таблицы данных</returns>
    public static int AsInteger(this DataRow row, string name) => row.ConvertField<int?>(name) ?? default(int);

    /// <summary>
    /// Получает строчный тип
    /// </summary>
    /// <param name="row">строка</param>
    /// <param name="name">имя колонки</param>
    /// <returns>Строчный тип строки таблицы данных</returns>
    public static string AsString(this DataRow row, string name, string defaultValue = "") => row.ConvertField<string>(name) ?? defaultValue;

    /// <summary>
    /// Получает булевый тип
    /// </summary>
    /// <param name="row">строка</param>
    /// <param name="name">имя колонки</param>
    /// <returns>Булевый тип строки таблицы данных</returns>
    public static bool AsBoolean(this DataRow row, string name) => Convert.ToBoolean(row[name]);
    #endregion
}
