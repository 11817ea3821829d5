namespace Welletec.Plm.DbAccess;

/// <summary> Ошибка работы с базой данных. Сессия не установлена. </summary>
public class DbNotConnectedException : Exception
{
    /// <summary>
    /// Always uses a fixed message and carries no inner exception.
    /// </summary>
    public DbNotConnectedException()
        : base("Нет подключения к базе данных")
    {
    }
}
