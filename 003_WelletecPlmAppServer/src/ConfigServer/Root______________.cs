namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootХарактерРаботы
    {

        private int inIDField;

        private string названиеField;

        private byte[] иконкаField;

        private byte кратностьField;

        private bool кратностьFieldSpecified;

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

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "base64Binary")]
        public byte[] Иконка
        {
            get
            {
                return иконкаField;
            }
            set
            {
                иконкаField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Кратность
        {
            get
            {
                return кратностьField;
            }
            set
            {
                кратностьField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool КратностьSpecified
        {
            get
            {
                return кратностьFieldSpecified;
            }
            set
            {
                кратностьFieldSpecified = value;
            }
        }
    }
}
