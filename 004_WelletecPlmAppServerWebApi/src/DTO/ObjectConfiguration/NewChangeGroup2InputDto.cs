using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для NewChangeGroup2
    ///<remarks>
    /// <para>Добавляет новую группу изменений</para>
    ///<para>Входные параметры:</para>
    ///<para>id SQL-идентификатор объекта, в котором создается группа изменений</para>
    ///<para>namegroup строка, содержащая наименование новой группы изменений</para>
    ///<para>type Тип группы изменений</para>
    ///</remarks>
    /// </summary>
    public class NewChangeGroup2InputDto
    {
        /// <summary>
        /// SQL-идентификатор объекта, в котором создается группа изменений
        /// </summary>
        public int VersionId { get; set; }

        /// <summary>
        /// Cтрока, содержащая наименование новой группы изменений
        /// </summary>
        public string ChangeGroupName { get; set; }

        /// <summary>
        /// Тип группы изменений
        /// </summary>
        public ObjectConfigurationGroupTypes GroupType { get; set; }
    }
}
