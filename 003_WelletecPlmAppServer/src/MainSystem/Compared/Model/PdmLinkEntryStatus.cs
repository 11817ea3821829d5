namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
    /// <summary>
    /// результаты сравнения вхождения
    /// </summary>
    public enum PdmLinkEntryStatus
    {
        /// <summary>
        /// These are sequential codes 0 to 4 in hex, not flags. esNew (3) does not mean esIdent |
        /// esFamily.
        /// </summary>
        esUnknown = 0,
        esIdent = 0x0001,   // полное совпадение
        esFamily = 0x0002,  // family-совпадение
        esNew = 0x0003,     // вхождения добавлено
        esDeleted = 0x0004  // вхождения удалено
    }
}
