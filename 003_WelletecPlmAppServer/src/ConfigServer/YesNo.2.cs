using System;
using System.CodeDom.Compiler;

namespace Welletec.Plm.AppServer.ConfigServer
{
    ///<remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    public enum YesNo
    {
        Нет,

        Да
    }
}
