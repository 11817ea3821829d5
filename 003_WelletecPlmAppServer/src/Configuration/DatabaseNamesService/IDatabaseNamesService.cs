using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Configuration.DatabaseNamesService
{
    /// <summary>
    /// Сервис доступа к справочнику баз данных
    /// </summary>
    public interface IDatabaseNamesService
    {
        /// <summary>
        /// Метод возвращает список имен баз данных
        /// </summary>
        List<string> GetAll();
    }
}
