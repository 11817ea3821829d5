using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Welletec.Plm.AppServer.ConfigServer
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlIncludeAttribute(typeof(КорневойБП))]
    [SerializableAttribute()]
    public class БизнесПроцесс
    {

        private БизнесПроцессДоступ[] праваField;

        private БизнесПроцессОбработчикСобытияТБП[] обработчикиСобытийТБПField;

        private БизнесПроцессИнициатор инициаторField;

        private БизнесПроцессСодержимое содержимоеField;

        private ushort типField;

        private string названиеField;

        private byte состояниеField;

        private bool состояниеFieldSpecified;

        private string датаСозданияField;

        private string датаИзмененияField;

        private byte наследоватьПраваField;

        private byte наименованиеОтАтооперацииField;

        private string путьField;

        [XmlArrayItemAttribute("Доступ", IsNullable = false)]
        public БизнесПроцессДоступ[] Права
        {
            get
            {
                return this.праваField;
            }
            set
            {
                this.праваField = value;
            }
        }

        [XmlArrayItemAttribute("ОбработчикСобытияТБП", IsNullable = false)]
        public БизнесПроцессОбработчикСобытияТБП[] ОбработчикиСобытийТБП
        {
            get
            {
                return this.обработчикиСобытийТБПField;
            }
            set
            {
                this.обработчикиСобытийТБПField = value;
            }
        }

        public БизнесПроцессИнициатор Инициатор
        {
            get
            {
                return this.инициаторField;
            }
            set
            {
                this.инициаторField = value;
            }
        }

        public БизнесПроцессСодержимое Содержимое
        {
            get
            {
                return this.содержимоеField;
            }
            set
            {
                this.содержимоеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort Тип
        {
            get
            {
                return this.типField;
            }
            set
            {
                this.типField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Название
        {
            get
            {
                return this.названиеField;
            }
            set
            {
                this.названиеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Состояние
        {
            get
            {
                return this.состояниеField;
            }
            set
            {
                this.состояниеField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool СостояниеSpecified
        {
            get
            {
                return this.состояниеFieldSpecified;
            }
            set
            {
                this.состояниеFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ДатаСоздания
        {
            get
            {
                return this.датаСозданияField;
            }
            set
            {
                this.датаСозданияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ДатаИзменения
        {
            get
            {
                return this.датаИзмененияField;
            }
            set
            {
                this.датаИзмененияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte НаследоватьПрава
        {
            get
            {
                return this.наследоватьПраваField;
            }
            set
            {
                this.наследоватьПраваField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte НаименованиеОтАтооперации
        {
            get
            {
                return this.наименованиеОтАтооперацииField;
            }
            set
            {
                this.наименованиеОтАтооперацииField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Путь
        {
            get
            {
                return this.путьField;
            }
            set
            {
                this.путьField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессДоступ
    {

        private byte типЭлементаField;

        private string названиеЭлементаField;

        private byte разрешениеНаИзменениеField;

        [XmlAttributeAttribute()]
        public byte ТипЭлемента
        {
            get
            {
                return this.типЭлементаField;
            }
            set
            {
                this.типЭлементаField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string НазваниеЭлемента
        {
            get
            {
                return this.названиеЭлементаField;
            }
            set
            {
                this.названиеЭлементаField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte РазрешениеНаИзменение
        {
            get
            {
                return this.разрешениеНаИзменениеField;
            }
            set
            {
                this.разрешениеНаИзменениеField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессОбработчикСобытияТБП
    {

        private string операцияField;

        private ushort типField;

        private ushort кодField;

        private string переменныеField;

        [XmlAttributeAttribute()]
        public string Операция
        {
            get
            {
                return this.операцияField;
            }
            set
            {
                this.операцияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort Тип
        {
            get
            {
                return this.типField;
            }
            set
            {
                this.типField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort Код
        {
            get
            {
                return this.кодField;
            }
            set
            {
                this.кодField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Переменные
        {
            get
            {
                return this.переменныеField;
            }
            set
            {
                this.переменныеField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессИнициатор
    {

        private ushort leftValueField;

        private ushort widthValueField;

        private ushort topValueField;

        private ushort heightValueField;

        private ushort angleValueField;

        [XmlAttributeAttribute()]
        public ushort LeftValue
        {
            get
            {
                return this.leftValueField;
            }
            set
            {
                this.leftValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort WidthValue
        {
            get
            {
                return this.widthValueField;
            }
            set
            {
                this.widthValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort TopValue
        {
            get
            {
                return this.topValueField;
            }
            set
            {
                this.topValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort HeightValue
        {
            get
            {
                return this.heightValueField;
            }
            set
            {
                this.heightValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort AngleValue
        {
            get
            {
                return this.angleValueField;
            }
            set
            {
                this.angleValueField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессСодержимое
    {

        private object[] itemsField;

        [XmlElementAttribute("ОперацияТБП", typeof(БизнесПроцессСодержимоеОперацияТБП))]
        [XmlElementAttribute("Подпроцесс", typeof(БизнесПроцессСодержимоеПодпроцесс))]
        [XmlElementAttribute("Связь", typeof(БизнесПроцессСодержимоеСвязь))]
        [XmlElementAttribute("Стадия", typeof(БизнесПроцессСодержимоеСтадия))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессСодержимоеОперацияТБП
    {

        private int inIdField;

        private string названиеField;

        private byte состояниеField;

        private byte типField;

        private byte операцияОжиданияField;

        private string переменныеField;

        private ushort leftValueField;

        private ushort widthValueField;

        private ushort topValueField;

        private ushort heightValueField;

        private ushort angleValueField;

        [XmlAttributeAttribute()]
        public int inId
        {
            get
            {
                return this.inIdField;
            }
            set
            {
                this.inIdField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Название
        {
            get
            {
                return this.названиеField;
            }
            set
            {
                this.названиеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Состояние
        {
            get
            {
                return this.состояниеField;
            }
            set
            {
                this.состояниеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Тип
        {
            get
            {
                return this.типField;
            }
            set
            {
                this.типField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte ОперацияОжидания
        {
            get
            {
                return this.операцияОжиданияField;
            }
            set
            {
                this.операцияОжиданияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Переменные
        {
            get
            {
                return this.переменныеField;
            }
            set
            {
                this.переменныеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort LeftValue
        {
            get
            {
                return this.leftValueField;
            }
            set
            {
                this.leftValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort WidthValue
        {
            get
            {
                return this.widthValueField;
            }
            set
            {
                this.widthValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort TopValue
        {
            get
            {
                return this.topValueField;
            }
            set
            {
                this.topValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort HeightValue
        {
            get
            {
                return this.heightValueField;
            }
            set
            {
                this.heightValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort AngleValue
        {
            get
            {
                return this.angleValueField;
            }
            set
            {
                this.angleValueField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессСодержимоеПодпроцесс
    {

        private int inIdField;

        private byte состояниеField;

        private string заданиеField;

        private int продолжительностьField;

        private bool продолжительностьFieldSpecified;

        private string критДатаЗавершенияField;

        private string датаОтправленияField;

        private string датаПринятияField;

        private string датаВыполненияField;

        private int ограничениеПродолжительностиField;

        private bool ограничениеПродолжительностиFieldSpecified;

        private int типОтсчетаField;

        private bool типОтсчетаFieldSpecified;

        private int управлятьАктивностьюField;

        private bool управлятьАктивностьюFieldSpecified;

        private int активностьField;

        private bool активностьFieldSpecified;

        private int преобразованиеField;

        private bool преобразованиеFieldSpecified;

        private int типДочернегоField;

        private bool типДочернегоFieldSpecified;

        private string имяДочернегоField;

        private int остановкаДочернегоField;

        private bool остановкаДочернегоFieldSpecified;

        private string исполнительField;

        private string характерРаботField;

        private int инициаторИсполнительField;

        private bool инициаторИсполнительFieldSpecified;

        private YesNo автозавершениеField;

        private bool автозавершениеFieldSpecified;

        private string должностьField;

        [XmlAttributeAttribute()]
        public int inId
        {
            get
            {
                return this.inIdField;
            }
            set
            {
                this.inIdField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Состояние
        {
            get
            {
                return this.состояниеField;
            }
            set
            {
                this.состояниеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Задание
        {
            get
            {
                return this.заданиеField;
            }
            set
            {
                this.заданиеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Продолжительность
        {
            get
            {
                return this.продолжительностьField;
            }
            set
            {
                this.продолжительностьField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ПродолжительностьSpecified
        {
            get
            {
                return this.продолжительностьFieldSpecified;
            }
            set
            {
                this.продолжительностьFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public string КритДатаЗавершения
        {
            get
            {
                return this.критДатаЗавершенияField;
            }
            set
            {
                this.критДатаЗавершенияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ДатаОтправления
        {
            get
            {
                return this.датаОтправленияField;
            }
            set
            {
                this.датаОтправленияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ДатаПринятия
        {
            get
            {
                return this.датаПринятияField;
            }
            set
            {
                this.датаПринятияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ДатаВыполнения
        {
            get
            {
                return this.датаВыполненияField;
            }
            set
            {
                this.датаВыполненияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int ОграничениеПродолжительности
        {
            get
            {
                return this.ограничениеПродолжительностиField;
            }
            set
            {
                this.ограничениеПродолжительностиField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ОграничениеПродолжительностиSpecified
        {
            get
            {
                return this.ограничениеПродолжительностиFieldSpecified;
            }
            set
            {
                this.ограничениеПродолжительностиFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int ТипОтсчета
        {
            get
            {
                return this.типОтсчетаField;
            }
            set
            {
                this.типОтсчетаField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ТипОтсчетаSpecified
        {
            get
            {
                return this.типОтсчетаFieldSpecified;
            }
            set
            {
                this.типОтсчетаFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int УправлятьАктивностью
        {
            get
            {
                return this.управлятьАктивностьюField;
            }
            set
            {
                this.управлятьАктивностьюField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool УправлятьАктивностьюSpecified
        {
            get
            {
                return this.управлятьАктивностьюFieldSpecified;
            }
            set
            {
                this.управлятьАктивностьюFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Активность
        {
            get
            {
                return this.активностьField;
            }
            set
            {
                this.активностьField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool АктивностьSpecified
        {
            get
            {
                return this.активностьFieldSpecified;
            }
            set
            {
                this.активностьFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Преобразование
        {
            get
            {
                return this.преобразованиеField;
            }
            set
            {
                this.преобразованиеField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ПреобразованиеSpecified
        {
            get
            {
                return this.преобразованиеFieldSpecified;
            }
            set
            {
                this.преобразованиеFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int ТипДочернего
        {
            get
            {
                return this.типДочернегоField;
            }
            set
            {
                this.типДочернегоField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ТипДочернегоSpecified
        {
            get
            {
                return this.типДочернегоFieldSpecified;
            }
            set
            {
                this.типДочернегоFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ИмяДочернего
        {
            get
            {
                return this.имяДочернегоField;
            }
            set
            {
                this.имяДочернегоField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int ОстановкаДочернего
        {
            get
            {
                return this.остановкаДочернегоField;
            }
            set
            {
                this.остановкаДочернегоField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ОстановкаДочернегоSpecified
        {
            get
            {
                return this.остановкаДочернегоFieldSpecified;
            }
            set
            {
                this.остановкаДочернегоFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Исполнитель
        {
            get
            {
                return this.исполнительField;
            }
            set
            {
                this.исполнительField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ХарактерРабот
        {
            get
            {
                return this.характерРаботField;
            }
            set
            {
                this.характерРаботField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int ИнициаторИсполнитель
        {
            get
            {
                return this.инициаторИсполнительField;
            }
            set
            {
                this.инициаторИсполнительField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ИнициаторИсполнительSpecified
        {
            get
            {
                return this.инициаторИсполнительFieldSpecified;
            }
            set
            {
                this.инициаторИсполнительFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public YesNo Автозавершение
        {
            get
            {
                return this.автозавершениеField;
            }
            set
            {
                this.автозавершениеField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool АвтозавершениеSpecified
        {
            get
            {
                return this.автозавершениеFieldSpecified;
            }
            set
            {
                this.автозавершениеFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Должность
        {
            get
            {
                return this.должностьField;
            }
            set
            {
                this.должностьField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессСодержимоеСвязь
    {

        private БизнесПроцессСодержимоеСвязьКлючевыеТочки[] ключевыеТочкиField;

        private ushort источникField;

        private ushort приемникField;

        private ushort типField;

        private byte видField;

        private byte точкаПривязкиКИсточникуField;

        private byte точкаПривязкиКПриемникуField;

        [XmlElementAttribute("КлючевыеТочки")]
        public БизнесПроцессСодержимоеСвязьКлючевыеТочки[] КлючевыеТочки
        {
            get
            {
                return this.ключевыеТочкиField;
            }
            set
            {
                this.ключевыеТочкиField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort Источник
        {
            get
            {
                return this.источникField;
            }
            set
            {
                this.источникField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort Приемник
        {
            get
            {
                return this.приемникField;
            }
            set
            {
                this.приемникField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort Тип
        {
            get
            {
                return this.типField;
            }
            set
            {
                this.типField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Вид
        {
            get
            {
                return this.видField;
            }
            set
            {
                this.видField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte ТочкаПривязкиКИсточнику
        {
            get
            {
                return this.точкаПривязкиКИсточникуField;
            }
            set
            {
                this.точкаПривязкиКИсточникуField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte ТочкаПривязкиКПриемнику
        {
            get
            {
                return this.точкаПривязкиКПриемникуField;
            }
            set
            {
                this.точкаПривязкиКПриемникуField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессСодержимоеСвязьКлючевыеТочки
    {

        private byte индексКлючевойТочкиField;

        private ushort posXField;

        private ushort posYField;

        [XmlAttributeAttribute()]
        public byte ИндексКлючевойТочки
        {
            get
            {
                return this.индексКлючевойТочкиField;
            }
            set
            {
                this.индексКлючевойТочкиField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort PosX
        {
            get
            {
                return this.posXField;
            }
            set
            {
                this.posXField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort PosY
        {
            get
            {
                return this.posYField;
            }
            set
            {
                this.posYField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессСодержимоеСтадия
    {

        private БизнесПроцессСодержимоеСтадияОперация[] операцияField;

        private int inIdField;

        private byte состояниеField;

        private string заданиеField;

        private byte критПродолжительностьField;

        private string критДатаЗавершенияField;

        private byte ограничениеПродолжительностиField;

        private byte типОтсчетаField;

        private byte управлятьАктивностьюField;

        private byte преобразованиеField;

        private byte активностьField;

        private byte инициаторИсполнительField;

        private string должностьField;

        private ushort leftValueField;

        private ushort widthValueField;

        private ushort topValueField;

        private ushort heightValueField;

        private ushort angleValueField;

        private string характерРаботField;

        [XmlElementAttribute("Операция")]
        public БизнесПроцессСодержимоеСтадияОперация[] Операция
        {
            get
            {
                return this.операцияField;
            }
            set
            {
                this.операцияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int inId
        {
            get
            {
                return this.inIdField;
            }
            set
            {
                this.inIdField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Состояние
        {
            get
            {
                return this.состояниеField;
            }
            set
            {
                this.состояниеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Задание
        {
            get
            {
                return this.заданиеField;
            }
            set
            {
                this.заданиеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte КритПродолжительность
        {
            get
            {
                return this.критПродолжительностьField;
            }
            set
            {
                this.критПродолжительностьField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string КритДатаЗавершения
        {
            get
            {
                return this.критДатаЗавершенияField;
            }
            set
            {
                this.критДатаЗавершенияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte ОграничениеПродолжительности
        {
            get
            {
                return this.ограничениеПродолжительностиField;
            }
            set
            {
                this.ограничениеПродолжительностиField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte ТипОтсчета
        {
            get
            {
                return this.типОтсчетаField;
            }
            set
            {
                this.типОтсчетаField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte УправлятьАктивностью
        {
            get
            {
                return this.управлятьАктивностьюField;
            }
            set
            {
                this.управлятьАктивностьюField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Преобразование
        {
            get
            {
                return this.преобразованиеField;
            }
            set
            {
                this.преобразованиеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte Активность
        {
            get
            {
                return this.активностьField;
            }
            set
            {
                this.активностьField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte ИнициаторИсполнитель
        {
            get
            {
                return this.инициаторИсполнительField;
            }
            set
            {
                this.инициаторИсполнительField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Должность
        {
            get
            {
                return this.должностьField;
            }
            set
            {
                this.должностьField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort LeftValue
        {
            get
            {
                return this.leftValueField;
            }
            set
            {
                this.leftValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort WidthValue
        {
            get
            {
                return this.widthValueField;
            }
            set
            {
                this.widthValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort TopValue
        {
            get
            {
                return this.topValueField;
            }
            set
            {
                this.topValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort HeightValue
        {
            get
            {
                return this.heightValueField;
            }
            set
            {
                this.heightValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort AngleValue
        {
            get
            {
                return this.angleValueField;
            }
            set
            {
                this.angleValueField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ХарактерРабот
        {
            get
            {
                return this.характерРаботField;
            }
            set
            {
                this.характерРаботField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class БизнесПроцессСодержимоеСтадияОперация
    {

        private ushort типСобытияField;

        private byte кодСобытияField;

        private string названиеField;

        private ushort типField;

        private byte операцияОжиданияField;

        private string переменныеField;

        [XmlAttributeAttribute()]
        public ushort ТипСобытия
        {
            get
            {
                return this.типСобытияField;
            }
            set
            {
                this.типСобытияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte КодСобытия
        {
            get
            {
                return this.кодСобытияField;
            }
            set
            {
                this.кодСобытияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Название
        {
            get
            {
                return this.названиеField;
            }
            set
            {
                this.названиеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public ushort Тип
        {
            get
            {
                return this.типField;
            }
            set
            {
                this.типField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte ОперацияОжидания
        {
            get
            {
                return this.операцияОжиданияField;
            }
            set
            {
                this.операцияОжиданияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Переменные
        {
            get
            {
                return this.переменныеField;
            }
            set
            {
                this.переменныеField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [SerializableAttribute()]
    public class КлассБизнесОбъекта
    {

        private КлассБизнесОбъектаАтрибутКласса[] _АтрибутыКлассаField;

        private КлассБизнесОбъектаСостояниеТипа[] _СостоянияТипаField;

        private КлассБизнесОбъектаСвязьКласса[] _СвязиКлассаField;

        private int идентификаторField;

        private string названиеField;

        private string классСправочникаField;

        private string источникЗначенияКлючевогоАтрибутаField;

        private string источникЗначенияСостоянияField;

        private string идентификаторУзлаСправочникаField;

        [XmlArrayItemAttribute("АтрибутКласса", IsNullable = false)]
        public КлассБизнесОбъектаАтрибутКласса[] _АтрибутыКласса
        {
            get
            {
                return this._АтрибутыКлассаField;
            }
            set
            {
                this._АтрибутыКлассаField = value;
            }
        }

        [XmlArrayItemAttribute("СостояниеТипа", IsNullable = false)]
        public КлассБизнесОбъектаСостояниеТипа[] _СостоянияТипа
        {
            get
            {
                return this._СостоянияТипаField;
            }
            set
            {
                this._СостоянияТипаField = value;
            }
        }

        [XmlArrayItemAttribute("СвязьКласса", IsNullable = false)]
        public КлассБизнесОбъектаСвязьКласса[] _СвязиКласса
        {
            get
            {
                return this._СвязиКлассаField;
            }
            set
            {
                this._СвязиКлассаField = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Идентификатор
        {
            get
            {
                return this.идентификаторField;
            }
            set
            {
                this.идентификаторField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Название
        {
            get
            {
                return this.названиеField;
            }
            set
            {
                this.названиеField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string КлассСправочника
        {
            get
            {
                return this.классСправочникаField;
            }
            set
            {
                this.классСправочникаField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ИсточникЗначенияКлючевогоАтрибута
        {
            get
            {
                return this.источникЗначенияКлючевогоАтрибутаField;
            }
            set
            {
                this.источникЗначенияКлючевогоАтрибутаField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ИсточникЗначенияСостояния
        {
            get
            {
                return this.источникЗначенияСостоянияField;
            }
            set
            {
                this.источникЗначенияСостоянияField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ИдентификаторУзлаСправочника
        {
            get
            {
                return this.идентификаторУзлаСправочникаField;
            }
            set
            {
                this.идентификаторУзлаСправочникаField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [SerializableAttribute()]
    public class КлассБизнесОбъектаАтрибутКласса
    {

        private string имяАтрибутаField;

        private string атрибутБОField;

        [XmlAttributeAttribute()]
        public string ИмяАтрибута
        {
            get
            {
                return this.имяАтрибутаField;
            }
            set
            {
                this.имяАтрибутаField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string АтрибутБО
        {
            get
            {
                return this.атрибутБОField;
            }
            set
            {
                this.атрибутБОField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    [SerializableAttribute()]
    public class КорневойБП : БизнесПроцесс
    {

        private БизнесПроцесс[] типовойБПField;

        [XmlElementAttribute("ТиповойБП")]
        public БизнесПроцесс[] ТиповойБП
        {
            get
            {
                return this.типовойБПField;
            }
            set
            {
                this.типовойБПField = value;
            }
        }
    }
}
