namespace Welletec.Plm.AppServer.MainSystem.Changes
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    public enum ActionType
    {
        /// <remarks/>
        add,

        /// <remarks/>
        keep,

        /// <remarks/>
        del,
    }
}
