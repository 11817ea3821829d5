using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoCED_GetRoleTypeStateRights
    {
        /// <summary>
        /// One row per combination of role, type, state and attribute. The names are repeated on
        /// every row.
        /// </summary>
        [Column] public int _ROLE_ID { get; set; }                 //Ключ роли
        [Column] public string _ROLE_NAME { get; set; }              //Имя роли
        [Column] public string _TYPE_NAME { get; set; }              //PLM:Имя:REPO:TYPE
        [Column] public string _STATE_NAME { get; set; }         //PLM:Имя_:REPO:ST_ 
        /// <summary>
        /// Int16, so this column must stay smallint.
        /// </summary>
        [Column] public Int16 _ATTR_ACCESS { get; set; }       //PLM:Доступ к атрибуту
        [Column] public int _LINK_ID { get; set; }       //PLM:Ключ связи родительского объекта
        [Column] public int _ATTR_ID { get; set; }       //PLM:Ключ атрибута
        [Column] public string _ATTR_NAME { get; set; }       //PLM:Имя:REPO:ATTR
        [Column] public int _TYPE_ID { get; set; }       //PLM:Ключ типа папки/документа
        [Column] public int _STATE_ID { get; set; }       //PLM:Ключ состояния
        [Column] public int _CHILD_ID { get; set; }       //PLM:Ключ типа дочернего объекта
        [Column] public string _CHILD_NAME { get; set; }       //PLM:Имя типа дочернего объекта
        [Column] public string _LINK_NAME { get; set; }       //PLM:Имя:REPO:LINK
        /// <summary>
        /// Attribute type comes back as int here, while the access column is Int16.
        /// </summary>
        [Column] public int _ATTR_TYPE { get; set; }       // PLM:Тип:
    }
}
