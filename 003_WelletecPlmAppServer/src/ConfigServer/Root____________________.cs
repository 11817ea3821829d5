namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootОтчетПараметрыОтчета
    {

        private int idField;

        private string названиеField;

        private string описаниеField;

        private ushort типПараметраField;

        private string поУмолчаниюField;

        private string минимальноеЗначField;

        private string максимальноеЗначField;

        private byte способВводаField;

        private string значенияField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Название
        {
            get
            {
                return названиеField;
            }
            set
            {
                названиеField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Описание
        {
            get
            {
                return описаниеField;
            }
            set
            {
                описаниеField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort ТипПараметра
        {
            get
            {
                return типПараметраField;
            }
            set
            {
                типПараметраField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ПоУмолчанию
        {
            get
            {
                return поУмолчаниюField;
            }
            set
            {
                поУмолчаниюField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string МинимальноеЗнач
        {
            get
            {
                return минимальноеЗначField;
            }
            set
            {
                минимальноеЗначField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string МаксимальноеЗнач
        {
            get
            {
                return максимальноеЗначField;
            }
            set
            {
                максимальноеЗначField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte СпособВвода
        {
            get
            {
                return способВводаField;
            }
            set
            {
                способВводаField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Значения
        {
            get
            {
                return значенияField;
            }
            set
            {
                значенияField = value;
            }
        }
    }
}
