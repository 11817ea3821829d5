using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoDA_GetInfoAboutVersionByGuid
    {
        /// <summary>
        /// GUID arrives as a string here, while other rows map Guid directly.
        /// </summary>
        [Column] public string _GUID { get; set; }          //ГУИД
        [Column] public Int32 _ID_VERSION { get; set; }  //Ключ версии
        [Column] public Int32 _ID_TYPE { get; set; }     //ID типа объекта
        [Column] public string _TYPE { get; set; }       //PLM:Тип:
        [Column] public string _PRODUCT  { get; set; }   //PLM:Объект:
        [Column] public string _VERSION { get; set; }    //PLM:Версия:
        [Column] public Int32 _ID_STATE { get; set; }    //ID состояния объекта
        [Column] public string _STATE { get; set; }      //PLM:Состояние:
        /// <summary>
        /// Access level and lock flag are int codes, not enums or bool.
        /// </summary>
        [Column] public Int32 _ACCESSLEVEL { get; set; } //PLM:ACCESSLEVEL:Способ доступа к версии. Чтение/Редактирование/Запрет.
        [Column] public Int32 _LOCKED { get; set; }      //PLM:LOCKED:Захвачен объект или нет.
        [Column] public string _LOCATION { get; set; }    //PLM:Полный путь объекта:
    }
}
