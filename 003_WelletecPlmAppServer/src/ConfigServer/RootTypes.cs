using System;

namespace Welletec.Plm.AppServer.ConfigServer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RootЕдиницаИзмерения
    {

        private int inIDField;

        private string названиеField;

        private string описаниеField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int inID
        {
            get
            {
                return this.inIDField;
            }
            set
            {
                this.inIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Описание
        {
            get
            {
                return this.описаниеField;
            }
            set
            {
                this.описаниеField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ПравилоСортировкиАтрибут
    {

        private string атрибутField;

        private int порядокСортировкиField;

        private bool порядокСортировкиFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Атрибут
        {
            get
            {
                return this.атрибутField;
            }
            set
            {
                this.атрибутField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ПорядокСортировки
        {
            get
            {
                return this.порядокСортировкиField;
            }
            set
            {
                this.порядокСортировкиField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ПорядокСортировкиSpecified
        {
            get
            {
                return this.порядокСортировкиFieldSpecified;
            }
            set
            {
                this.порядокСортировкиFieldSpecified = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Скрипт
    {

        private int inIdField;

        private int типСкриптаField;

        private string названиеField;

        private string переменныеField;

        private int системнаяField;

        private string содержимоеField;

        private int разрешенаField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ТипСкрипта
        {
            get
            {
                return this.типСкриптаField;
            }
            set
            {
                this.типСкриптаField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Системная
        {
            get
            {
                return this.системнаяField;
            }
            set
            {
                this.системнаяField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Содержимое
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Разрешена
        {
            get
            {
                return this.разрешенаField;
            }
            set
            {
                this.разрешенаField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Root
    {

        private RootЕдиницаИзмерения[] единицыИзмеренияField;

        private RootБизнесОбъект[] бизнесОбъектыField;

        private RootМодульПросмотра[] просмотрДокументовField;

        private RootАтрибут[] атрибутыField;

        private RootСостояние[] состоянияField;

        private RootТипСвязи[] типыСвязейField;

        private Документ[] документыField;

        private Тип[] типыField;

        private RootПрофиль[] профилиField;

        private RootПользователь[] пользователиField;

        private RootГруппа[] группыField;

        private RootОрганизационнаяЕдиница[] организационнаяСтруктураField;

        private RootБазовыйКалендарь базовыйКалендарьField;

        private КорневойБП[] типовыеБПField;

        private Скрипт[] автоОперField;

        private Скрипт[] условияПереходаField;

        private RootАтрибутЗадания[] атрибутыЗаданийField;

        private RootПравилоСортировки[] сортировкаField;

        private RootНаборСвойств[] наборыСвойствField;

        private RootКарточка[] карточкиField;

        private RootЗапрос[] запросыField;

        private RootШаблон[] шаблоныField;

        private RootОтчет[] отчетыField;

        private RootПрокси[] проксиField;

        private RootНумератор[] нумераторыField;

        private RootШаблонВвода[] шаблоныВводаField;

        private RootОбработчик[] серверныеСобытияField;

        private RootХарактерРаботы[] характерыРаботыField;

        private RootПараметрЭП[] параметрыЭлектроннойПодписиField;

        private RootПереименование переименованиеField;
        [System.Xml.Serialization.XmlArrayItemAttribute("ЕдиницаИзмерения", IsNullable = false)]
        public RootЕдиницаИзмерения[] ЕдиницыИзмерения
        {
            get
            {
                return this.единицыИзмеренияField;
            }
            set
            {
                this.единицыИзмеренияField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("БизнесОбъект", IsNullable = false)]
        public RootБизнесОбъект[] БизнесОбъекты
        {
            get
            {
                return this.бизнесОбъектыField;
            }
            set
            {
                this.бизнесОбъектыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("МодульПросмотра", IsNullable = false)]
        public RootМодульПросмотра[] ПросмотрДокументов
        {
            get
            {
                return this.просмотрДокументовField;
            }
            set
            {
                this.просмотрДокументовField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Атрибут", IsNullable = false)]
        public RootАтрибут[] Атрибуты
        {
            get
            {
                return this.атрибутыField;
            }
            set
            {
                this.атрибутыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Состояние", IsNullable = false)]
        public RootСостояние[] Состояния
        {
            get
            {
                return this.состоянияField;
            }
            set
            {
                this.состоянияField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ТипСвязи", IsNullable = false)]
        public RootТипСвязи[] ТипыСвязей
        {
            get
            {
                return this.типыСвязейField;
            }
            set
            {
                this.типыСвязейField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public Документ[] Документы
        {
            get
            {
                return this.документыField;
            }
            set
            {
                this.документыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public Тип[] Типы
        {
            get
            {
                return this.типыField;
            }
            set
            {
                this.типыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Профиль", IsNullable = false)]
        public RootПрофиль[] Профили
        {
            get
            {
                return this.профилиField;
            }
            set
            {
                this.профилиField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Пользователь", IsNullable = false)]
        public RootПользователь[] Пользователи
        {
            get
            {
                return this.пользователиField;
            }
            set
            {
                this.пользователиField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Группа", IsNullable = false)]
        public RootГруппа[] Группы
        {
            get
            {
                return this.группыField;
            }
            set
            {
                this.группыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ОрганизационнаяЕдиница", IsNullable = false)]
        public RootОрганизационнаяЕдиница[] ОрганизационнаяСтруктура
        {
            get
            {
                return this.организационнаяСтруктураField;
            }
            set
            {
                this.организационнаяСтруктураField = value;
            }
        }

        public RootБазовыйКалендарь БазовыйКалендарь
        {
            get
            {
                return this.базовыйКалендарьField;
            }
            set
            {
                this.базовыйКалендарьField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("КорневойТиповойБП", IsNullable = false)]
        public КорневойБП[] ТиповыеБП
        {
            get
            {
                return this.типовыеБПField;
            }
            set
            {
                this.типовыеБПField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public Скрипт[] АвтоОпер
        {
            get
            {
                return this.автоОперField;
            }
            set
            {
                this.автоОперField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public Скрипт[] УсловияПерехода
        {
            get
            {
                return this.условияПереходаField;
            }
            set
            {
                this.условияПереходаField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("АтрибутЗадания", IsNullable = false)]
        public RootАтрибутЗадания[] АтрибутыЗаданий
        {
            get
            {
                return this.атрибутыЗаданийField;
            }
            set
            {
                this.атрибутыЗаданийField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ПравилоСортировки", IsNullable = false)]
        public RootПравилоСортировки[] Сортировка
        {
            get
            {
                return this.сортировкаField;
            }
            set
            {
                this.сортировкаField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("НаборСвойств", IsNullable = false)]
        public RootНаборСвойств[] НаборыСвойств
        {
            get
            {
                return this.наборыСвойствField;
            }
            set
            {
                this.наборыСвойствField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Карточка", IsNullable = false)]
        public RootКарточка[] Карточки
        {
            get
            {
                return this.карточкиField;
            }
            set
            {
                this.карточкиField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Запрос", IsNullable = false)]
        public RootЗапрос[] Запросы
        {
            get
            {
                return this.запросыField;
            }
            set
            {
                this.запросыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Шаблон", IsNullable = false)]
        public RootШаблон[] Шаблоны
        {
            get
            {
                return this.шаблоныField;
            }
            set
            {
                this.шаблоныField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Отчет", IsNullable = false)]
        public RootОтчет[] Отчеты
        {
            get
            {
                return this.отчетыField;
            }
            set
            {
                this.отчетыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Прокси", IsNullable = false)]
        public RootПрокси[] Прокси
        {
            get
            {
                return this.проксиField;
            }
            set
            {
                this.проксиField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Нумератор", IsNullable = false)]
        public RootНумератор[] Нумераторы
        {
            get
            {
                return this.нумераторыField;
            }
            set
            {
                this.нумераторыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ШаблонВвода", IsNullable = false)]
        public RootШаблонВвода[] ШаблоныВвода
        {
            get
            {
                return this.шаблоныВводаField;
            }
            set
            {
                this.шаблоныВводаField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Обработчик", IsNullable = false)]
        public RootОбработчик[] СерверныеСобытия
        {
            get
            {
                return this.серверныеСобытияField;
            }
            set
            {
                this.серверныеСобытияField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ХарактерРаботы", IsNullable = false)]
        public RootХарактерРаботы[] ХарактерыРаботы
        {
            get
            {
                return this.характерыРаботыField;
            }
            set
            {
                this.характерыРаботыField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ПараметрЭП", IsNullable = false)]
        public RootПараметрЭП[] ПараметрыЭлектроннойПодписи
        {
            get
            {
                return this.параметрыЭлектроннойПодписиField;
            }
            set
            {
                this.параметрыЭлектроннойПодписиField = value;
            }
        }

        public RootПереименование Переименование
        {
            get
            {
                return this.переименованиеField;
            }
            set
            {
                this.переименованиеField = value;
            }
        }
    }
}
