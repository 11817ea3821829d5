namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootНумератор
    {

        private string имяField;

        private string шаблонField;

        private int шагField;

        private int минимальноеЗначениеField;

        private int максимальноеЗначениеField;

        private bool максимальноеЗначениеFieldSpecified;

        private int цикличноField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Имя
        {
            get
            {
                return имяField;
            }
            set
            {
                имяField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Шаблон
        {
            get
            {
                return шаблонField;
            }
            set
            {
                шаблонField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Шаг
        {
            get
            {
                return шагField;
            }
            set
            {
                шагField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int МинимальноеЗначение
        {
            get
            {
                return минимальноеЗначениеField;
            }
            set
            {
                минимальноеЗначениеField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int МаксимальноеЗначение
        {
            get
            {
                return максимальноеЗначениеField;
            }
            set
            {
                максимальноеЗначениеField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool МаксимальноеЗначениеSpecified
        {
            get
            {
                return максимальноеЗначениеFieldSpecified;
            }
            set
            {
                максимальноеЗначениеFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Циклично
        {
            get
            {
                return цикличноField;
            }
            set
            {
                цикличноField = value;
            }
        }
    }
}
