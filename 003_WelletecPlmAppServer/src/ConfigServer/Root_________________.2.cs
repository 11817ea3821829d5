namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootОбработчикСобытие
    {

        private int inIDField;

        private string имяField;

        private int времяВыполненияField;

        private short останавливатьПриОшибкеField;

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
        public int ВремяВыполнения
        {
            get
            {
                return времяВыполненияField;
            }
            set
            {
                времяВыполненияField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short ОстанавливатьПриОшибке
        {
            get
            {
                return останавливатьПриОшибкеField;
            }
            set
            {
                останавливатьПриОшибкеField = value;
            }
        }
    }
}
