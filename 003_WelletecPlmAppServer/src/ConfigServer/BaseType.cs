#pragma warning disable 1591

namespace Welletec.Plm.AppServer.ConfigServer {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Документ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Тип))]
    public class BaseType {
        
        private BaseType_Атрибут[] атрибутыField;
        
        private BaseType_Состояние[] состоянияField;
        
        private BaseType_Связь[] связиField;
        
        private BaseTypeИнструмент[] инструментыField;
        
        private ШаблоныВводаШаблонВвода[] шаблоныВводаField;
        
        private BaseTypeАтрибутТипа[] определяемыеАтрибутыField;
        
        private BaseTypeСвязь[] определяемыеСвязиField;
        
        private BaseTypeКодДокумента[] кодыДокументовField;
        
        private BaseType_БизнесОбъект _БизнесОбъектField;
        
        private BaseTypeБизнесОбъектТипа[] _БизнесОбъектТипаField;
        
        private int inIDField;
        
        private string названиеField;
        
        private string ключевойАтрибутField;
        
        private string состояниеПоУмолчаниюField;
        
        private YesNo абстрактныйField;
        
        private YesNo однаВерсияField;
        
        private YesNo проектField;
        
        private byte[] иконкаField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_Атрибут", IsNullable=false)]
        public BaseType_Атрибут[] Атрибуты {
            get {
                return this.атрибутыField;
            }
            set {
                this.атрибутыField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_Состояние", IsNullable=false)]
        public BaseType_Состояние[] Состояния {
            get {
                return this.состоянияField;
            }
            set {
                this.состоянияField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_Связь", IsNullable=false)]
        public BaseType_Связь[] Связи {
            get {
                return this.связиField;
            }
            set {
                this.связиField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Инструмент", IsNullable=false)]
        public BaseTypeИнструмент[] Инструменты {
            get {
                return this.инструментыField;
            }
            set {
                this.инструментыField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ШаблонВвода", IsNullable=false)]
        public ШаблоныВводаШаблонВвода[] ШаблоныВвода {
            get {
                return this.шаблоныВводаField;
            }
            set {
                this.шаблоныВводаField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("АтрибутТипа", IsNullable=false)]
        public BaseTypeАтрибутТипа[] ОпределяемыеАтрибуты {
            get {
                return this.определяемыеАтрибутыField;
            }
            set {
                this.определяемыеАтрибутыField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Связь", IsNullable=false)]
        public BaseTypeСвязь[] ОпределяемыеСвязи {
            get {
                return this.определяемыеСвязиField;
            }
            set {
                this.определяемыеСвязиField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("КодДокумента", IsNullable=false)]
        public BaseTypeКодДокумента[] КодыДокументов {
            get {
                return this.кодыДокументовField;
            }
            set {
                this.кодыДокументовField = value;
            }
        }
        
        /// <remarks/>
        public BaseType_БизнесОбъект _БизнесОбъект {
            get {
                return this._БизнесОбъектField;
            }
            set {
                this._БизнесОбъектField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("БизнесОбъектТипа", IsNullable=false)]
        public BaseTypeБизнесОбъектТипа[] _БизнесОбъектТипа {
            get {
                return this._БизнесОбъектТипаField;
            }
            set {
                this._БизнесОбъектТипаField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int inID {
            get {
                return this.inIDField;
            }
            set {
                this.inIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Название {
            get {
                return this.названиеField;
            }
            set {
                this.названиеField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string КлючевойАтрибут {
            get {
                return this.ключевойАтрибутField;
            }
            set {
                this.ключевойАтрибутField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string СостояниеПоУмолчанию {
            get {
                return this.состояниеПоУмолчаниюField;
            }
            set {
                this.состояниеПоУмолчаниюField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Абстрактный {
            get {
                return this.абстрактныйField;
            }
            set {
                this.абстрактныйField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo ОднаВерсия {
            get {
                return this.однаВерсияField;
            }
            set {
                this.однаВерсияField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Проект {
            get {
                return this.проектField;
            }
            set {
                this.проектField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] Иконка {
            get {
                return this.иконкаField;
            }
            set {
                this.иконкаField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class BaseType_Атрибут {
        
        private ШаблоныВводаШаблонВвода[] шаблоныВводаField;
        
        private string атрибутField;
        
        private YesNo обязательныйField;
        
        private string ограничениеField;
        
        private YesNo унаследованField;
        
        private string бОАтрибутField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ШаблонВвода", IsNullable=false)]
        public ШаблоныВводаШаблонВвода[] ШаблоныВвода {
            get {
                return this.шаблоныВводаField;
            }
            set {
                this.шаблоныВводаField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Атрибут {
            get {
                return this.атрибутField;
            }
            set {
                this.атрибутField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Обязательный {
            get {
                return this.обязательныйField;
            }
            set {
                this.обязательныйField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ограничение {
            get {
                return this.ограничениеField;
            }
            set {
                this.ограничениеField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Унаследован {
            get {
                return this.унаследованField;
            }
            set {
                this.унаследованField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string БОАтрибут {
            get {
                return this.бОАтрибутField;
            }
            set {
                this.бОАтрибутField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ШаблоныВводаШаблонВвода {
        
        private int inIDField;
        
        private string имяField;
        
        private YesNo активныйField;
        
        private YesNo унаследованField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int inID {
            get {
                return this.inIDField;
            }
            set {
                this.inIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Имя {
            get {
                return this.имяField;
            }
            set {
                this.имяField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Активный {
            get {
                return this.активныйField;
            }
            set {
                this.активныйField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Унаследован {
            get {
                return this.унаследованField;
            }
            set {
                this.унаследованField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class BaseType_Состояние {
        
        private BaseType_Состояние_ДоступКСостоянию[] доступСотоянияField;
        
        private BaseType_СостояниеХарактерРаботДляЭП[] электроннаяПодписьField;
        
        private BaseType_СостояниеЗначение[] возможныеЗначенияСостоянияОбъектаField;
        
        private BaseType_Состояние_Состояние[] следующиеСостоянияField;
        
        private int inIDField;
        
        private bool inIDFieldSpecified;
        
        private string состояниеField;
        
        private YesNo версииField;
        
        private byte использованиеЭлектроннойПодписиField;
        
        private bool использованиеЭлектроннойПодписиFieldSpecified;
        
        private YesNo унаследованField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_ДоступКСостоянию", IsNullable=false)]
        public BaseType_Состояние_ДоступКСостоянию[] ДоступСотояния {
            get {
                return this.доступСотоянияField;
            }
            set {
                this.доступСотоянияField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ХарактерРаботДляЭП", IsNullable=false)]
        public BaseType_СостояниеХарактерРаботДляЭП[] ЭлектроннаяПодпись {
            get {
                return this.электроннаяПодписьField;
            }
            set {
                this.электроннаяПодписьField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Значение", IsNullable=false)]
        public BaseType_СостояниеЗначение[] ВозможныеЗначенияСостоянияОбъекта {
            get {
                return this.возможныеЗначенияСостоянияОбъектаField;
            }
            set {
                this.возможныеЗначенияСостоянияОбъектаField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_Состояние", IsNullable=false)]
        public BaseType_Состояние_Состояние[] СледующиеСостояния {
            get {
                return this.следующиеСостоянияField;
            }
            set {
                this.следующиеСостоянияField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int inID {
            get {
                return this.inIDField;
            }
            set {
                this.inIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inIDSpecified {
            get {
                return this.inIDFieldSpecified;
            }
            set {
                this.inIDFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Состояние {
            get {
                return this.состояниеField;
            }
            set {
                this.состояниеField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Версии {
            get {
                return this.версииField;
            }
            set {
                this.версииField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ИспользованиеЭлектроннойПодписи {
            get {
                return this.использованиеЭлектроннойПодписиField;
            }
            set {
                this.использованиеЭлектроннойПодписиField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ИспользованиеЭлектроннойПодписиSpecified {
            get {
                return this.использованиеЭлектроннойПодписиFieldSpecified;
            }
            set {
                this.использованиеЭлектроннойПодписиFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Унаследован {
            get {
                return this.унаследованField;
            }
            set {
                this.унаследованField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class BaseType_Состояние_ДоступКСостоянию {
        
        private string рольField;
        
        private AccessLevel уровеньДоступаField;
        
        private AccessLevel максимальныйДоступField;
        
        private YesNo созданиеField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Роль {
            get {
                return this.рольField;
            }
            set {
                this.рольField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AccessLevel УровеньДоступа {
            get {
                return this.уровеньДоступаField;
            }
            set {
                this.уровеньДоступаField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AccessLevel МаксимальныйДоступ {
            get {
                return this.максимальныйДоступField;
            }
            set {
                this.максимальныйДоступField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Создание {
            get {
                return this.созданиеField;
            }
            set {
                this.созданиеField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class BaseType_Состояние_Состояние {
        
        private BaseType_Состояние_Состояние_ПереходыСостояния[] переходыСостоянияField;
        
        private BaseType_Состояние_СостояниеПереходыХарактерРаботДляЭП[] переходыЭлектроннаяПодписьField;
        
        private string состояниеField;
        
        private byte использованиеЭПField;
        
        private bool использованиеЭПFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_ПереходыСостояния", IsNullable=false)]
        public BaseType_Состояние_Состояние_ПереходыСостояния[] ПереходыСостояния {
            get {
                return this.переходыСостоянияField;
            }
            set {
                this.переходыСостоянияField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ПереходыХарактерРаботДляЭП", IsNullable=false)]
        public BaseType_Состояние_СостояниеПереходыХарактерРаботДляЭП[] ПереходыЭлектроннаяПодпись {
            get {
                return this.переходыЭлектроннаяПодписьField;
            }
            set {
                this.переходыЭлектроннаяПодписьField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Состояние {
            get {
                return this.состояниеField;
            }
            set {
                this.состояниеField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ИспользованиеЭП {
            get {
                return this.использованиеЭПField;
            }
            set {
                this.использованиеЭПField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ИспользованиеЭПSpecified {
            get {
                return this.использованиеЭПFieldSpecified;
            }
            set {
                this.использованиеЭПFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class BaseType_Связь {
        
        private BaseType_Связь_Атрибут[] атрибутыField;
        
        private BaseType_Связь_ЕдиницаИзмерения[] единицыИзмеренияField;
        
        private int idField;
        
        private bool idFieldSpecified;
        
        private string типСвязиField;
        
        private string типField;
        
        private YesNo количествоField;
        
        private YesNo передаетField;
        
        private bool передаетFieldSpecified;
        
        private YesNo унаследованField;
        
        private LinkRule правилоField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_Атрибут", IsNullable=false)]
        public BaseType_Связь_Атрибут[] Атрибуты {
            get {
                return this.атрибутыField;
            }
            set {
                this.атрибутыField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("_ЕдиницаИзмерения", IsNullable=false)]
        public BaseType_Связь_ЕдиницаИзмерения[] ЕдиницыИзмерения {
            get {
                return this.единицыИзмеренияField;
            }
            set {
                this.единицыИзмеренияField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ТипСвязи {
            get {
                return this.типСвязиField;
            }
            set {
                this.типСвязиField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Тип {
            get {
                return this.типField;
            }
            set {
                this.типField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Количество {
            get {
                return this.количествоField;
            }
            set {
                this.количествоField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Передает {
            get {
                return this.передаетField;
            }
            set {
                this.передаетField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ПередаетSpecified {
            get {
                return this.передаетFieldSpecified;
            }
            set {
                this.передаетFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNo Унаследован {
            get {
                return this.унаследованField;
            }
            set {
                this.унаследованField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LinkRule Правило {
            get {
                return this.правилоField;
            }
            set {
                this.правилоField = value;
            }
        }
    }
}

#pragma warning restore 1591
