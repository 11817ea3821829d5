namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootПрокси_ИспользованиеПравилоПолучения
    {

        private int идентификаторКомандыField;

        private byte правилоДляАтрибутовField;

        private byte запросДляАтрибутовField;

        private byte правилоДляСтруктурыField;

        private byte запросДляСтруктурыField;

        private byte правилоДляВторичногоПредставленияField;

        private byte запросДляВторичногоПредставленияField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ИдентификаторКоманды
        {
            get
            {
                return идентификаторКомандыField;
            }
            set
            {
                идентификаторКомандыField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ПравилоДляАтрибутов
        {
            get
            {
                return правилоДляАтрибутовField;
            }
            set
            {
                правилоДляАтрибутовField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ЗапросДляАтрибутов
        {
            get
            {
                return запросДляАтрибутовField;
            }
            set
            {
                запросДляАтрибутовField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ПравилоДляСтруктуры
        {
            get
            {
                return правилоДляСтруктурыField;
            }
            set
            {
                правилоДляСтруктурыField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ЗапросДляСтруктуры
        {
            get
            {
                return запросДляСтруктурыField;
            }
            set
            {
                запросДляСтруктурыField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ПравилоДляВторичногоПредставления
        {
            get
            {
                return правилоДляВторичногоПредставленияField;
            }
            set
            {
                правилоДляВторичногоПредставленияField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ЗапросДляВторичногоПредставления
        {
            get
            {
                return запросДляВторичногоПредставленияField;
            }
            set
            {
                запросДляВторичногоПредставленияField = value;
            }
        }
    }
}
