using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// Each operation here has a wire name with the MainSystem_ prefix, which differs from its C#
    /// name. Renaming the C# method leaves the wire contract unchanged.
    /// </summary>
    [ServiceContract]
    public interface IMainSystemMeasuresContract
    {
        /// <summary>
        ///  Метод GetUnit(unitId) используется для получения единицы измерения с идентификатором unitId.
        /// Если единица с таким идентификатором не будет найдена, в ответ вернётся ошибка 404 с сообщением "Invalid unitId". 
        /// </summary>
        /// <param name="unitId">Идентификатор запрашиваемой единицы измерения</param>
        /// <exception cref="ArgumentException">Единица измерения не найдена</exception>
        [OperationContract(Name = "MainSystem_GetUnit")]
        TableResult GetUnit(string unitId);

        /// <summary>
        ///  Метод UnitsList() используется для получения списка всех доступных единиц измерений. 
        /// Список содержит объекты JSON с описанием единиц измерений в формате, используемом в методе GetUnit. 
        /// Единицы измерений выводятся в порядке сортировки, заданном администратором на стороне сервера ПЛМ.  
        /// </summary>
        [OperationContract(Name = "MainSystem_GetUnits")]
        TableResult GetUnits();

        /// <summary>
        /// Метод UnitsListByDesignation(designation) возвращает список единиц измерения с указанной размерностью. 
        /// Список содержит объекты JSON с описанием единиц измерений в формате, используемом в методе GetUnit.
        /// Единицы измерений выводятся в порядке сортировки, заданном администратором на стороне сервера ПЛМ.
        /// </summary>
        /// <param name="designation">Размерность</param>
        [OperationContract(Name = "MainSystem_GetUnitsByDesignation")]
        TableResult GetUnitsByDesignation(string designation);


        /// <summary>
        /// Метод ConvertUnitTo(unitIdFrom, unitIdTo) используется для конвертации значения из одной единицы измерения в другую.
        /// </summary>
        /// <param name="unitIdFrom">Идентификатор исходной единицы измерения</param>
        /// <param name="unitIdTo">Идентификатор результирующей единицы измерения</param>
        /// <param name="value">Конвертируемое значение</param>
        [OperationContract(Name = "MainSystem_ConvertUnitTo")]
        object ConvertUnitTo(string unitIdFrom, string unitIdTo, double value);
    }
}
