namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootОбработчик
    {

        private RootОбработчикСобытие[] событияField;

        private int inIDField;

        private string имяField;

        private string имяФайлаField;

        private System.DateTime измененField;

        private string cLSIDField;

        private byte[] содержаниеField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Событие", IsNullable = false)]
        public RootОбработчикСобытие[] События
        {
            get
            {
                return событияField;
            }
            set
            {
                событияField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int inID
        {
            get
            {
                return inIDField;
            }
            set
            {
                inIDField = value;
            }
        }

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
        public string ИмяФайла
        {
            get
            {
                return имяФайлаField;
            }
            set
            {
                имяФайлаField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Изменен
        {
            get
            {
                return измененField;
            }
            set
            {
                измененField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CLSID
        {
            get
            {
                return cLSIDField;
            }
            set
            {
                cLSIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "base64Binary")]
        public byte[] Содержание
        {
            get
            {
                return содержаниеField;
            }
            set
            {
                содержаниеField = value;
            }
        }
    }
}
