/*
 * Carries one row of access settings for a folder or document type: key, name, default and maximum
 * access, and whether creation and deletion are allowed.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoCED_GetUserTypeAccess
    {
        [Column] public int _ID { get; set; }                 //Ключ типа папки/документа
        [Column] public string _NAME { get; set; }              //PLM:Имя:REPO:TYPE
        [Column] public Int16 _DEF_ACCESS { get; set; }         //PLM:Доступ:REPO:TYPE
        [Column] public Int16 _MAX_ACCESS { get; set; }         //PLM:Доступ максимальный:REPO:TYPE
        /// <summary>
        /// The create and delete permission flags are Int16 values, not bool.
        /// </summary>
        [Column] public Int16 _ALLOW_CREATE { get; set; }       //PLM:Разрешено создание:REPO:TYPE
        [Column] public Int16 _ALLOW_DELETE { get; set; }       //PLM:Разрешено удаление/восстановление:REPO:TYPE

    }
}
