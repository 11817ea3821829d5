namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootПрокси
    {

        private Transformations_Преобразование[] преобразованияField;

        private RootПрокси_Транслятор[] трансляторыField;

        private RootПрокси_Использование[] использованиеField;

        private int inIDField;

        private string названиеField;

        private string имяМодуляField;

        private byte[] модульField;

        private YesNo функцияСозданияField;

        private bool функцияСозданияFieldSpecified;

        private YesNo функцияОткрытияField;

        private bool функцияОткрытияFieldSpecified;

        private YesNo функцияЧтенияField;

        private bool функцияЧтенияFieldSpecified;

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

        [System.Xml.Serialization.XmlArrayItemAttribute("_Транслятор", IsNullable = false)]
        public RootПрокси_Транслятор[] Трансляторы
        {
            get
            {
                return трансляторыField;
            }
            set
            {
                трансляторыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("_Использование", IsNullable = false)]
        public RootПрокси_Использование[] Использование
        {
            get
            {
                return использованиеField;
            }
            set
            {
                использованиеField = value;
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
        public string ИмяМодуля
        {
            get
            {
                return имяМодуляField;
            }
            set
            {
                имяМодуляField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "base64Binary")]
        public byte[] Модуль
        {
            get
            {
                return модульField;
            }
            set
            {
                модульField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo ФункцияСоздания
        {
            get
            {
                return функцияСозданияField;
            }
            set
            {
                функцияСозданияField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ФункцияСозданияSpecified
        {
            get
            {
                return функцияСозданияFieldSpecified;
            }
            set
            {
                функцияСозданияFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo ФункцияОткрытия
        {
            get
            {
                return функцияОткрытияField;
            }
            set
            {
                функцияОткрытияField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ФункцияОткрытияSpecified
        {
            get
            {
                return функцияОткрытияFieldSpecified;
            }
            set
            {
                функцияОткрытияFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo ФункцияЧтения
        {
            get
            {
                return функцияЧтенияField;
            }
            set
            {
                функцияЧтенияField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ФункцияЧтенияSpecified
        {
            get
            {
                return функцияЧтенияFieldSpecified;
            }
            set
            {
                функцияЧтенияFieldSpecified = value;
            }
        }
    }
}
