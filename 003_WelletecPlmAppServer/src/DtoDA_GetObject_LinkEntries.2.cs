using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // e0a1adcd-de69-4743-8c63-afe62f6e7e04
    // Получение подсвойств объекта
    
    
    class DtoDA_GetObject_LinkEntries
    {
        /// <summary>
        /// Same columns as DtoCOMM_GetLayerLinkEntries except _GUID, which is left out.
        /// </summary>
        [Column] public int _ID_LINK { get; set; }      //ID связи
        [Column] public int _ID_LINKENTRY { get; set; } //ID подсвойства
        [Column] public Guid _FAMILY_KEY { get; set; } //Ключ семейства происхождения подсвойства
        [Column] public string _CAD_KEY { get; set; }    //Ключ расположения в CAD
        [Column] public string _CAD_PLACEMENT { get; set; }//расположение в CAD
        /// <summary>
        /// Quantity bounds are double, so they can be fractional.
        /// </summary>
        [Column] public double _MIN_QUANTITY  { get; set; }//минимальное количество
        [Column] public double _MAX_QUANTITY { get; set; }//макимальное количество
    }
}
