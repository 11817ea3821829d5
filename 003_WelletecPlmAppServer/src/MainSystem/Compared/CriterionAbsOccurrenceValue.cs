namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum CriterionAbsOccurrenceValue
    {
        /// <remarks/>
        FamilyKey,

        /// <remarks/>
        BorrowKey,
    }
}
