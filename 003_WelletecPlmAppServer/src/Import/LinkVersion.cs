/*
 * XML shape of one link version. It holds identifiers, a measure, link attributes and min/max
 * quantities. The quantities are kept as doubles but exposed to XmlSerializer as string
 * attributes, and both default to 1 when the attribute is absent, because the setter is then never
 * called.
 */
using System;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Import
{
    public class LinkVersion
    {
        /// <summary>
        /// Идентификатор связи.
        /// </summary>
		[XmlAttribute("sID")]
		public string LinkId { get; set; }
		
        /// <summary>
        /// Идентификатор конфигурации.
        /// </summary>
		[XmlAttribute("uIDVer")]
		public string Id { get; set;}

        /// <summary>
        /// Минимальное значение кратности связи.
        /// </summary>		
        [XmlIgnore]
        public double MinQuantity { get;set;}  = 1;

        /// <summary>
        /// Максимальное значение кратности связи.
        /// </summary>
        [XmlIgnore]
        public double MaxQuantity {get; set;} = 1;

        /// <summary>
        /// Минимальное значение кратности связи.
        /// </summary>
        [XmlAttribute("MinQuantity")]
        public string MinQuantityStr
        {
			// ToString uses the current culture, so 1.5 is written as "1,5" under a comma-decimal
			// culture; the setter accepts that form back.
			get => MinQuantity.ToString();
            set
            {
                // Parsing tries the current culture with Float first, then ru-RU with Any. For
                // example, under en-US "2,5" fails the first attempt, since Float allows no group
                // separator, but the ru-RU attempt parses it as 2.5. A null value fails both
                // attempts.
                if (!(double.TryParse(value, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.CurrentCulture, out var result) || double.TryParse(value,
                    System.Globalization.NumberStyles.Any,
                    new System.Globalization.CultureInfo("ru-RU"), out result)))
                {
                    // The exception carries no message; it surfaces from deserialization of the
                    // whole document.
                    throw new ArgumentException();
                }

                // The stored quantity changes only after a successful parse, so a rejected value
                // leaves the previous one in place.
                MinQuantity = result;
            }

        }

        /// <summary>
        /// Максимальное значение кратности связи.
        /// </summary>
        [XmlAttribute("MaxQuantity")]
        public string MaxQuantityStr
		{
			get => MaxQuantity.ToString();
			set
			{
                // Same two-step parse as MinQuantityStr: the current culture with Float, then
                // ru-RU with Any.
                if(!(double.TryParse(value, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.CurrentCulture, out var result) || double.TryParse(value, 
                    System.Globalization.NumberStyles.Any, 
                    new System.Globalization.CultureInfo("ru-RU"), out result)))
                {
                    throw new ArgumentException();
                }

                MaxQuantity = result;
            }
		}

        /// <summary>
        /// Единица измерения мульти-ресурса.
        /// </summary>
		[XmlAttribute]
		public string MUnit { get; set; }

        /// <summary>
        /// Мульти-ресурс.
        /// </summary>
        [XmlAttribute]
        public string Measure { get; set; }

        /// <summary>
        /// Атрибуты связи.
        /// </summary>
        [XmlElement("Attribute")]
        public Attribute[] Attributes {get; set;} 
    }
}
