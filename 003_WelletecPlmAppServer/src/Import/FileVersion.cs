using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// One file belonging to a version.
    /// </summary>
    public class FileVersion
    {
        [XmlAttribute]
        public string FileName { get; set; }
        
        /// <summary>
        /// Наименование файла.
        /// </summary>
        /// <example>Файл.png</example>
        [XmlAttribute]
        public string Name { get; set; }
                
        /// <summary>
        /// Путь до папки, содержащей файл.
        /// </summary>
        [XmlAttribute]
        public string Path { get; set; }
        				
        /// <summary>
        /// Контрольная сумма файла.
        /// </summary>
        [XmlAttribute("CRC")]
        public long Crc
        {
            // The CRC attribute is written only while CrcSpecified is true, following the
            // XmlSerializer Specified pattern.
            get => _crc;
			set
			{
				_crc = value;
				// Any assignment, zero included, marks the CRC as present, so a 0 read from XML is
				// written back.
				CrcSpecified = true;
			}
        }

		private long _crc;

        /// <summary>
        /// Проверяет, используется ли тег Crc
        /// </summary>
		[XmlIgnore]
		public bool CrcSpecified { get; set; }

        /// <summary>
        /// Дата создания файла.
        /// </summary>
        [XmlAttribute]
        public string CreateDate { get; set; }
        
        /// <summary>
        /// Дата изменения файла.
        /// </summary>
        [XmlAttribute]
        public string ModifyDate { get; set; }
    }
}
