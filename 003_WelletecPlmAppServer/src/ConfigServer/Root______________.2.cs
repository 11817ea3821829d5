namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootПереименование
    {

        private RootПереименованиеАтрибут[] атрибутыField;

        private RootПереименованиеТип[] типыField;

        private RootПереименованиеБизнесОбъект[] бизнесОбъектыField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Атрибут", IsNullable = false)]
        public RootПереименованиеАтрибут[] Атрибуты
        {
            get
            {
                return атрибутыField;
            }
            set
            {
                атрибутыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Тип", IsNullable = false)]
        public RootПереименованиеТип[] Типы
        {
            get
            {
                return типыField;
            }
            set
            {
                типыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("БизнесОбъект", IsNullable = false)]
        public RootПереименованиеБизнесОбъект[] БизнесОбъекты
        {
            get
            {
                return бизнесОбъектыField;
            }
            set
            {
                бизнесОбъектыField = value;
            }
        }
    }
}
