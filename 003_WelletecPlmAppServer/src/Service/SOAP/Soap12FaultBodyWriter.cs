/*
 * Writes a SOAP 1.2 Fault body from a FaultException: a Code element with a Value and any chain of
 * nested Subcode elements, then a Reason holding one Text element tagged with the current
 * culture's language. Passing true to the base constructor marks the body as buffered.
 */
using System;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace Welletec.Plm.AppServer.Service.SOAP;

public class Soap12FaultBodyWriter : BodyWriter
{
    private const string Soap12EnvelopeNamespace = "http://www.w3.org/2003/05/soap-envelope";

    private readonly FaultException _fault;

    public Soap12FaultBodyWriter(FaultException fault)
        : base(true)
    {
        _fault = fault ?? throw new ArgumentNullException(nameof(fault));
    }

    protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
    {
        // Local function to write a fault code element using SOAP 1.2
        void WriteCode(XmlDictionaryWriter xmlWriter, FaultCode code, string elementName)
        {
            // Recursion stops here once a code has no SubCode.
            if (code == null) return;
            xmlWriter.WriteStartElement(elementName, Soap12EnvelopeNamespace);
            // Predefined codes use the SOAP 1.2 envelope namespace; custom codes keep their own
            // namespace.
            var codeNamespace = code.IsPredefinedFault ? Soap12EnvelopeNamespace : code.Namespace;
            xmlWriter.WriteStartElement("Value", codeNamespace);
            // Sender and receiver faults are written as "Client" and "Server"; any other code is
            // written under its own name.
            var value = code.IsSenderFault ? "Client" :
                code.IsReceiverFault ? "Server" : code.Name;
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement();
            WriteCode(xmlWriter, code.SubCode, "Subcode");
            xmlWriter.WriteEndElement();
        }

        writer.WriteStartElement("Fault", Soap12EnvelopeNamespace);
        WriteCode(writer, _fault.Code, "Code");

        // Write the fault reason
        writer.WriteStartElement("Reason", Soap12EnvelopeNamespace);
        writer.WriteStartElement("Text", Soap12EnvelopeNamespace);
        // The translation is chosen to match the current culture, and the xml:lang attribute below
        // is set from that same culture.
        var reasonText = _fault.Reason.GetMatchingTranslation();
        writer.WriteAttributeString("xml", "lang", null, CultureInfo.CurrentCulture.IetfLanguageTag);
        writer.WriteString(reasonText.Text);
        writer.WriteEndElement(); // Text
        writer.WriteEndElement(); // Reason
        writer.WriteEndElement(); // Fault
    }
}
