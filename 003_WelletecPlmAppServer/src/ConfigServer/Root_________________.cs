namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootПрокси_Транслятор
    {

        private int inIDField;

        private string названиеField;

        private string описаниеField;

        private byte направлениеField;

        private byte языкField;

        private byte[] содержаниеField;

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
        public byte Направление
        {
            get
            {
                return направлениеField;
            }
            set
            {
                направлениеField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Язык
        {
            get
            {
                return языкField;
            }
            set
            {
                языкField = value;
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
