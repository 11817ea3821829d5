using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    // 9831ec60-018c-44d6-8c72-c2538e04a617
    // Получение связей для подсвойства.
    
    class DtoCOMM_GetLayerLinkEntries
    {
        /// <summary>
        /// One row per link entry of a layer link. Several rows can share one _ID_LINK, so group by
        /// link and key each entry by _ID_LINKENTRY.
        /// </summary>
        [Column] public int _ID_LINK { get; set; }           //ID связи
        [Column] public int _ID_LINKENTRY { get; set; }      //ID подсвойства
        [Column] public Guid _GUID { get; set; }            //GUID подсвойства
        [Column] public Guid _FAMILY_KEY { get; set; }       //Ключ семейства происхождения подсвойства
        [Column] public string _CAD_KEY { get; set; }          //Ключ расположения в CAD
        [Column] public string _CAD_PLACEMENT { get; set; }    //расположение в CAD
        /// <summary>
        /// Quantities are double, so fractional amounts can come back. Compare the bounds without
        /// assuming whole numbers.
        /// </summary>
        [Column] public double _MIN_QUANTITY { get; set; }    //минимальное количество
        [Column] public double _MAX_QUANTITY { get; set; }    //макимальное количество
    }
}
