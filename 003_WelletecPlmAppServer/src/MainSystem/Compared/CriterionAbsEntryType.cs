namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// AbsoluteCriterionEntryEnum
    /// </summary>
    public enum CriterionAbsEntryType 
    {
        /// <summary>
        /// Values are implicit, 0 and 1, in the same order as FamilyKey and BorrowKey in
        /// CriterionAbsOccurrenceValue.
        /// </summary>
        ceFamilyKey,            // вхождения совпадают, если у них одинаковый family-ключ
    	cpBorrowKey             // сравниваемые состава совпадеют, если совпадают их заимствования (версия у всех вхождений в обоих составах одинаковая & версии сборок, в которых вок вхождения, совпадают)       
    }
}
