namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// EntryCompareStatusEnum
    ///  DiffCad означает имеют одинаковый PlmKey но разный Cad ключ
    ///  UnknownCad означает что у одного из вхождений cadKey указан , а у второго нет
    /// </summary>

    public enum EntryCompareStatus
    {
        /// <summary>
        /// Values are implicit, and csUnknown (0) is the default. PlacementCompareStatus also has a
        /// csUnknown, but it is a separate type.
        /// </summary>
        csUnknown,
        csIdentity,
        csDiffCadKey,     // одинаковый PLM-ключ, но разные CAD-ключи
        csUnknownCadKey,  // у одного из вхождений с одинаковым PLM-ключом CAD-ключ задан, а у второго не задан
        csDiffCadPlacement, // одинаковый PLM-ключ и Cad ключ но разные CAD-позиции
        csPlacementMatches // одинаковый PLM-ключ и Cad ключ а также и CAD-позиции
    }
}
