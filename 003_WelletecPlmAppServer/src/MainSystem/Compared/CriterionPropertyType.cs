namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// PropertyCriterionEnum
    /// </summary>   
    public enum CriterionPropertyType 
    {
        /// <summary>
        /// Values are implicit, 0 to 3. Apart from 0, they do not line up with
        /// CriterionPropertyValue, so casting between the two by number fails.
        /// </summary>
        cpType,        // связи совпадают, если совпадают типы и атрибуты
        cpProduct,  // связи совпадают, если совпадают продукты последних версий объектов, инцидентных связи и атрибуты
        cpVersion,  // связи совпадают, если совпадают версии объектов, инцидентных связи и атрибуты
        cpIdent     // связи совпадают, если совпадают пары (объект, версия), инцидентные связи и атрибуты
    }
}
