using System.ComponentModel;
using System.Xml.Serialization;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.AppServer.MainSystem.XmlSearchModel
{
    /// <summary>
    /// Модель данных поиска
    /// </summary>
    [XmlRoot("FIND")]
    public class XmlFind
    {
        /// <summary>
        /// Флаг того, что поиск является поиском последних версий
        /// </summary>
        [XmlAttribute("findLastVersion")]
        public bool FindLastVersion { get; set; }

        /// <summary>
        /// Список этапов поиска
        /// </summary>
        [XmlElement("FilterStep", typeof(FilterStep))]
        [XmlElement("ResultStep", typeof(ResultStep))]
        [XmlElement("LinksStep", typeof(LinksStep))]
        public List<FindStep> Steps { get; set; }
    }

    #region Steps

    /// <summary>
    /// Базовый класс для этапов поиска
    /// </summary>
    public class FindStep
    {
        /// <summary>
        /// Id этапа
        /// </summary>
        [XmlAttribute("id")]
        public int Id { get; set; }
        
        /// <summary>
        /// Название этапа
        /// </summary>
        [XmlAttribute("stepname")]
        public string? StepName { get; set; }

        /// <summary>
        /// Список дочерних этапов
        /// </summary>
        [XmlElement("FilterStep", typeof(FilterStep))]
        [XmlElement("ResultStep", typeof(ResultStep))]
        [XmlElement("LinksStep", typeof(LinksStep))]
        public List<FindStep> Steps { get; set; }
    }

    /// <summary>
    /// Модель данных этапа фильтрации
    /// </summary>
    public class FilterStep : FindStep
    {
        #region Masks

        /// <summary>
        /// Маска наименования ПИ
        /// </summary>
        [XmlElement("ObjName")]
        public FindMask ProductMask { get; set; }

        /// <summary>
        /// Маска маркировки версии ПИ
        /// </summary>
        [XmlElement("VerNum")]
        public FindMask VersionMask { get; set; }

        /// <summary>
        /// Маска идентификаторов (ID, GUID)
        /// </summary>
        [XmlElement("GUID")]
        public FindId IdMask { get; set; }

        /// <summary>
        /// Маска создания версии ПИ
        /// </summary>
        [XmlElement("CreatedDate")]
        public DateMask CreatedDate { get; set; }

        /// <summary>
        /// Маска изменения версии ПИ 
        /// </summary>
        [XmlElement("ChangedDate")]
        public DateMask ChangedDate { get; set; }

        /// <summary>
        /// Маска владельца (пользователя или группы)
        /// </summary>
        [XmlElement("Owner")]
        public OwnerMask Owner { get; set; }


        /// <summary>
        /// Маска типов версий
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Type")]
        public List<VersionType> TypeList { get; set; }


        /// <summary>
        /// Маска состояний версий ПИ
        /// </summary>
        [XmlArray]
        [XmlArrayItem("State")]
        public List<VersionState> StateList { get; set; }

        /// <summary>
        /// Маска атрибутов ПИ
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Attribute")]
        public List<AttributeValue> AttrList { get; set; }

        /// <summary>
        /// Информация о файлах
        /// </summary>
        [XmlElement]
        public FileList FileList { get; set; }

        #endregion
    }
    
    /// <summary>
    /// Модель данных этапа выбора результирующей выборки
    /// </summary>
    public class ResultStep : FindStep
    {
        /// <summary>
        /// Операция выбора результирующей выборки - заменить, пересекать, вычесть
        /// </summary>
        [XmlAttribute]
        public FindResultOperation AllResult { get; set; }

        /// <summary>
        /// Объединить с результирующим, пересекать, вычесть
        /// </summary>
        [XmlAttribute]
        public FindResultOperation AddResult { get; set; }
        
        /// <summary>
        /// Номер этапа дополнительного контекста для объединения c результирующим
        /// </summary>
        [XmlAttribute("add_ctx_id")]
        public int AddResultContextId { get; set; }
        
        #region ShouldSerializeAddResultContextId
        /// <summary>
        /// XmlSerializer calls this by naming convention; the add_ctx_id attribute is written only
        /// when it is non-zero, so 0 means no additional context.
        /// </summary>
        public bool ShouldSerializeAddResultContextId()
        {
            return AddResultContextId != 0;
        }
        #endregion
    }

    /// <summary>
    /// Модель данных этапа формирования выборки исходя из связей
    /// </summary>
    public class LinksStep : FindStep
    {
        /// <summary>
        /// Направление связей
        /// </summary>
        [XmlAttribute("direction")]
        public FindLinkDirection Direction { get; set; }

        /// <summary>
        /// Рекурсивный поиск
        /// </summary>
        [XmlAttribute("recursive")]
        [DefaultValue(true)]
        public bool Recursive { get; set; } = true;

        /// <summary>
        /// Список типов связей
        /// </summary>
        [XmlArray]
        [XmlArrayItem("LinkType")]
        public List<FindLinkType> LinkList { get; set; }
    }

    #endregion

    #region Masks

    /// <summary>
    /// Маска поиска по параметру с маской
    /// </summary>
    public class FindMask
    {
        /// <summary>
        /// Значение маски
        /// </summary>
        [XmlAttribute("mask")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Маска по идентоификатору объекта
    /// </summary>
    public class FindId
    {
        /// <summary>
        /// Значение маски
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }


        /// <summary>
        /// Тип идентификатора 0 - int, 1 - string
        /// </summary>
        [XmlAttribute("type")]
        public int Type { get; set; }

        /// <summary>
        /// Type 0 reads Value as an int; text that does not parse gives 0 rather than null. For any
        /// other Type the result is null.
        /// </summary>
        [XmlIgnore]
        public int? ResultId { get => Type == 0 ? (int.TryParse(Value, out int id) ? id : 0) : null; }

        /// <summary>
        /// Only type 1 exposes Value as a GUID string; type 0 gives null here.
        /// </summary>
        [XmlIgnore]
        public string? ResultGuid { get => Type == 1 ? Value : null; }
    }

    /// <summary>
    /// Маска по типу ПИ
    /// </summary>
    public class VersionType
    {
        /// <summary>
        /// Имя типа ПИ
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Маска по состоянию ПИ
    /// </summary>
    public class VersionState
    {
        /// <summary>
        /// Состояние ПИ
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
    }
    
    /// <summary>
    /// Атрибут и его значение
    /// </summary>
    public class AttributeValue
    {
        /// <summary>
        /// Имя атрибута
        /// </summary>
        [XmlAttribute] 
        public string AttrName { get; set; }

        /// <summary>
        /// Значение атрибута
        /// </summary>
        [XmlAttribute]
        public string? AttrValue { get; set; }
    }

    /// <summary>
    /// Тип связи
    /// </summary>
    public class FindLinkType
    {
        /// <summary>
        /// Имя типа связи
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Атрибуты, аннотирующие связи
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Attribute")]
        public List<AttributeValue> AttrList { get; set; }
    }

    /// <summary>
    /// Файлы ПИ
    /// </summary>
    public class FileList
    {
        /// <summary>
        /// Дата создания файла
        /// </summary>
        [XmlIgnore]
        public DateTime StartDate;

        /// <summary>
        /// Дата коцна создания файла
        /// </summary>
        [XmlIgnore]
        public DateTime EndDate;

        #region StartDateEndDate
        /// <summary>
        /// The DateTime fields are not serialized directly; this string wrapper writes them with
        /// the current culture's ToString format, so reading a file made under another culture can
        /// fail to parse.
        /// </summary>
        [XmlAttribute("StartDate")]
        public string? _StartDateSerializable
        {
            get => StartDate.ToString();
            // A value that does not parse leaves StartDate at DateTime.MinValue, because TryParse
            // writes default on failure.
            set => DateTime.TryParse(value, out StartDate);
        }


        [XmlAttribute("EndDate")]
        public string? _EndDateSerializable
        {
            get => EndDate.ToString();
            // A failed parse sets EndDate to DateTime.MinValue.
            set => DateTime.TryParse(value, out EndDate);
        }
        #endregion

        /// <summary>
        /// Размер файла
        /// </summary>
        [XmlAttribute]
        public long FileSize1 { get; set; }

        /// <summary>
        /// Paired with FileSize1 as the second bound of the size range.
        /// </summary>
        [XmlAttribute]
        public long FileSize2 { get; set; }


        #region FileCount
        /// <summary>
        /// Null means no file count condition; the serializable wrappers below carry the value.
        /// </summary>
        [XmlIgnore]
        public int? FileCount1 { get; set; }
        [XmlIgnore]
        public int? FileCount2 { get; set; }

        [XmlAttribute("FileCount1")]
        public int FileCount1Serializable { get => FileCount1.Value; set => FileCount1 = value; }

        [XmlIgnore]
        public bool FileCount1SerializableSpecified => FileCount1.HasValue;

        [XmlAttribute("FileCount2")]
        public int FileCount2Serializable { get => FileCount2.Value; set => FileCount2 = value; }

        [XmlIgnore]
        public bool FileCount2SerializableSpecified => FileCount2.HasValue;
        #endregion


        /// <summary>
        /// Расширения файлов
        /// </summary>
        [XmlElement("FileMask")]
        public List<FileMask> FileMaskList { get; set; }
    }

    /// <summary>
    /// Тип файла
    /// </summary>
    public class FileMask
    {
        /// <summary>
        /// Расширение файла
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Маска даты создания или изменения объекта
    /// </summary>
    public class DateMask
    {
        /// <summary>
        /// Значение маски начала даты
        /// </summary>
        [XmlAttribute("startDate")]
        public string StartDate;

        /// <summary>
        /// Значение маски окончания даты
        /// </summary>
        [XmlAttribute("endDate")]
        public string EndDate;

        /// <summary>
        /// Keywords are matched case-sensitively; anything else is parsed as a date with the
        /// current culture, and unparseable text gives null.
        /// </summary>
        public static DateTime? ParseDateMask(string value, bool startDate)
        {
            switch (value)
            {
                case "TODAY":
                    // For an end bound TODAY means 23:59:59 today, so the whole day falls inside
                    // the range.
                    return startDate ? DateTime.Today : DateTime.Today.WithTime(23, 59, 59);
                case "STARTOFWEEK":
                    // The week, month, quarter and year keywords ignore startDate and take the
                    // current local time from DateTime.Now.
                    return DateTime.Now.StartOfWeek();
                case "ENDOFWEEK":
                    return DateTime.Now.EndOfWeek();
                case "STARTOFMONTH":
                    return DateTime.Now.StartOfMonth();
                case "ENDOFMONTH":
                    return DateTime.Now.EndOfMonth();
                case "STARTOFQUARTER":
                    return DateTime.Now.StartOfQuarter();
                case "ENDOFQUARTER":
                    return DateTime.Now.EndOfQuarter();
                case "STARTOFYEAR":
                    return DateTime.Now.StartOfYear();
                case "ENDOFYEAR":
                    return DateTime.Now.EndOfYear();
            }

            // A plain date without time parses to midnight, so as an end bound it excludes the
            // rest of that day, unlike TODAY.
            if (DateTime.TryParse(value, out DateTime date))
                return date; 
            
            return null;
        }
    }

    /// <summary>
    /// Маска владельца
    /// </summary>
    public class OwnerMask
    {
        /// <summary>
        /// Имя владельца
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
    }
    #endregion
}
