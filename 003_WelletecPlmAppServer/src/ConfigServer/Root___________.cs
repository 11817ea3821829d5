namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootШаблонВвода
    {

        private int inIDField;

        private string имяField;

        private string шаблонField;

        private string описаниеField;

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
    }
}
