using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для UpChangeGroup2
    ///<remarks>
    /// <para>Входные параметры:</para>
    ///<para>changeGroupId SQL-идентификатор группы изменений</para>
    ///<para>newName Если параметр не пустой, то строка, содержащая новое наименование группы изменений</para>
    ///<para>type тип  группы изменений</para>
    ///<para>delete Если параметр равен единице, то группа изменений удаляется</para>
    ///</remarks>
    /// </summary>
    public class UpChangeGroup2InputDto
    {
        /// <summary>
        /// SQL-идентификатор группы изменений
        /// </summary>
        public int ChangeGroupId { get; set; }

        /// <summary>
        /// Если параметр не пустой, то строка, содержащая новое наименование группы изменений
        /// </summary>
        public string NewName { get; set; }

        /// <summary>
        /// Тип группы изменений
        /// </summary>
        public ObjectConfigurationGroupTypes GroupType { get; set; }

        /// <summary>
        /// Если параметр равен истине, то группа изменений удаляется
        /// </summary>
        public bool Delete { get; set; }
    }
}
