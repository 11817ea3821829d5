/*
 * Carries one row describing a link attribute: its key, name and type, plus the link's name and
 * key, with each property marked for column mapping.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoCED_GetLinkAttrs
    {
        [Column] public int _ATTR_ID { get; set; }                 //PLM:Ключ атрибута
        [Column] public string _ATTR_NAME { get; set; }            //PLM:Имя:REPO:ATTR
        [Column] public string _LINK_NAME { get; set; }            //PLM:Имя:REPO:LINK
        [Column] public Int32 _LINK_ID { get; set; }               //PLM:Ключ связи родительского объекта
        [Column] public Int32 _ATTR_TYPE { get; set; }             //PLM:Тип:
    }
}
