/*
 * Defines the object tree that XmlSerializer writes as a notification document under a root
 * element with info, content and footer sections. Info carries header fields and a recipient list.
 * Content holds blocks, and each block has string entries (each with status entries) and commands.
 * The footer holds parameters. Recipients writes its own XML, so the element names of recipient
 * entries are chosen at run time rather than fixed by attributes. The footer element is left out
 * when it has no parameters.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Notification
{
    public class Recipients : IXmlSerializable
    {
        public List<RecInfo> RecipientsInfo;
        
        /// <summary>
        /// The serializer writes the enclosing to element, and this method writes only its
        /// children. Each entry becomes one element in list order, named by TagName with TagValue
        /// as text: Add("user", "42") gives &lt;user&gt;42&lt;/user&gt;. TagName must therefore be
        /// a valid XML element name.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var n = RecipientsInfo.Count;
            for (int i = 0; i < n; i++)
            {
                writer.WriteStartElement(RecipientsInfo[i].TagName);
                writer.WriteString(RecipientsInfo[i].TagValue);
                writer.WriteEndElement();
            }
        }
        
        public void ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// Returning null is the usual result for IXmlSerializable implementations.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The list is created here, so Add and WriteXml work on a new instance without further
        /// setup.
        /// </summary>
        public Recipients()
        {
            RecipientsInfo = new List<RecInfo>();
        }

        public void Add(string tagName, string tagValue)
        {
            var rec = new RecInfo {TagName = tagName, TagValue = tagValue};
            RecipientsInfo.Add(rec);
        }
        
        public class RecInfo
        {
            public string TagName { get; set; }
            public string TagValue { get; set; }
        }
    }

    public class Info
    {
        [XmlElement("notiname")] public string NotifyName { get; set; }
        [XmlElement("generatetime")] public string GenerateTime { get; set; }
        [XmlElement("subject")] public string Subject { get; set; }
        [XmlElement("from")] public string From { get; set; }
        [XmlElement("dialoglabel")] public string DialogLabel { get; set; }
        /// <summary>
        /// XmlIgnore keeps this value in memory only, and it is never written to the document.
        /// </summary>
        [XmlIgnore] public TBPRoles BpRole { get; set; }

        /// <summary>
        /// Serialized through the custom WriteXml of Recipients.
        /// </summary>
        [XmlElement("to")]
        public Recipients RecipientSection { get; set; }

        public Info()
        {
            RecipientSection = new Recipients();
        }
    }

    public class Content
    {
        [XmlAttribute("caption")]
        public string Caption { get; set; }

        /// <summary>
        /// Because the list has XmlElement and no wrapper, each block is written directly inside
        /// content as a repeated block element.
        /// </summary>
        [XmlElement("block")]
        public List<Block> Blocks { get; set; }

        public Content()
        {
            Blocks = new List<Block>();
        }
    }

    public class Block
    {
        [XmlAttribute("tag")]
        public int Tag { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlElement("string")]
        public List<StringElement> Strings { get; set; }

        [XmlElement("command")]
        public List<Command> Commands { get; set; }

        public Block(int tag, string caption)
        {
            Tag = tag;
            Caption = caption;
            Strings = new List<StringElement>();
            Commands = new List<Command>();
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor. This one leaves Strings and Commands
        /// null, unlike the two-argument constructor.
        /// </summary>
        public Block()
        {
        }
    }

    public class StatusElement
    {
        /// <summary>
        /// XmlText makes Value the element's text, while Tag becomes an attribute.
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute("tag")]
        public int Tag { get; set; }
    }

    public class StringElement
    {
        [XmlText]
        public string StringValue { get; set; }

        [XmlAttribute("type")]
        public int Type { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlAttribute("action")]
        public string Action { get; set; }

        [XmlElement("status")]
        public List<StatusElement> Status { get; set; }

        public StringElement()
        {
            Status = new List<StatusElement>();
        }
    }

    public class Command
    {
        [XmlAttribute("action")]
        public string Action { get; set; }

        [XmlAttribute("tag")]
        public int Tag { get; set; }

        [XmlText]
        public string Value { get; set; }

        public Command(string action, int tag, string value)
        {
            Action = action;
            Tag = tag;
            Value = value;
        }

        public Command()
        {
        }
    }

    public class Parameter
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute("action")]
        public string Action { get; set; }

        /// <summary>
        /// Unlike the int tags on Block, Command and StatusElement, this tag is a string.
        /// </summary>
        [XmlAttribute("tag")]
        public string Tag { get; set; }
    }

    public class Footer
    {
        [XmlElement("parameter")]
        public List<Parameter> Parameters { get; set; }

        public Footer()
        {
            Parameters = new List<Parameter>();
        }
    }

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
        /// XmlSerializer checks a bool property named after a member plus Specified. When this is
        /// false, the footer element is omitted, so an empty parameter list writes no footer. The
        /// property relies on FooterSection being non-null.
        /// </summary>
        [XmlIgnore]
        public bool FooterSectionSpecified => FooterSection.Parameters.Count > 0;

        /// <summary>
        /// All three sections are created up front, so callers can fill them in without null
        /// checks.
        /// </summary>
        public WFNotifyModel()
        {
            InfoSection = new Info();
            ContentSection = new Content();
            FooterSection = new Footer();
        }
    }
}
