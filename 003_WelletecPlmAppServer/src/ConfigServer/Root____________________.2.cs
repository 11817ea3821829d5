namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootПрокси_Использование
    {

        private Transformations_Преобразование[] преобразованияField;

        private RootПрокси_ИспользованиеПравилоПолучения[] правилаПолученияField;

        private string документField;

        private string родительField;

        private string описаниеField;

        private string расширенияField;

        private string входТрансField;

        private string выходТрансField;

        [System.Xml.Serialization.XmlArrayItemAttribute("_Преобразование", IsNullable = false)]
        public Transformations_Преобразование[] Преобразования
        {
            get
            {
                return преобразованияField;
            }
            set
            {
                преобразованияField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ПравилоПолучения", IsNullable = false)]
        public RootПрокси_ИспользованиеПравилоПолучения[] ПравилаПолучения
        {
            get
            {
                return правилаПолученияField;
            }
            set
            {
                правилаПолученияField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Документ
        {
            get
            {
                return документField;
            }
            set
            {
                документField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Родитель
        {
            get
            {
                return родительField;
            }
            set
            {
                родительField = value;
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
        public string Расширения
        {
            get
            {
                return расширенияField;
            }
            set
            {
                расширенияField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ВходТранс
        {
            get
            {
                return входТрансField;
            }
            set
            {
                входТрансField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ВыходТранс
        {
            get
            {
                return выходТрансField;
            }
            set
            {
                выходТрансField = value;
            }
        }
    }
}
