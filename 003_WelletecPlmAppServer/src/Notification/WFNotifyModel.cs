/*
 * Maps a notification to an XML document whose "root" element holds info, content and footer
 * sections, and the constructor creates all three so a new model has no null sections.
 */
using Welletec.Plm.AppServer.Driver;
using Welletec.Plm.Common;
using System.Xml.Serialization;


namespace Welletec.Plm.AppServer.Notification
{
    [XmlRoot("root")]
    public class WFNotifyModel
    {
        [XmlElement("info")]
        public Info InfoSection { get; set; }

        [XmlElement("content")]
        public Content ContentSection { get; set; }

        [XmlElement("footer")]
        public Footer FooterSection { get; set; } 

        /// <summary>
        /// XmlSerializer checks this "Specified" property and writes the footer element only when
        /// it has at least one parameter, so an empty footer is left out.
        /// </summary>
        [XmlIgnore]
        public bool FooterSectionSpecified { get { return FooterSection.Parameters.Count > 0; } }

        public WFNotifyModel()
        {
            InfoSection = new Info();
            ContentSection = new Content();
            FooterSection = new Footer();
        }
    }
}
