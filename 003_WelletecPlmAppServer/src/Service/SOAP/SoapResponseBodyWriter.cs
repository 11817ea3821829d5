/*
 * Writes the body of a SOAP reply: a wrapper element holding the serialized return value, followed
 * by one element for each output parameter, all in the service namespace and using the same known
 * types. Passing true to the base constructor marks the body as buffered.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace Welletec.Plm.AppServer.Service.SOAP;

public class SoapResponseBodyWriter : BodyWriter
{
    private IReadOnlyCollection<Type> KnownTypes { get; }
    public string ServiceNamespace { get; }
    public string EnvelopeName { get; }
    public string ResultName { get; }
    public object Result { get; }
    public Type OperationReturnType { get; }
    public IReadOnlyDictionary<ParameterInfo, object> OutputParameters { get; }

    public SoapResponseBodyWriter(string serviceNamespace, string responseEnvelopeName, string resultName, object result,
        Type operationReturnType, Type[] knownTypes, IReadOnlyDictionary<ParameterInfo, object> outputParameters)
        : base(true)
    {
        ServiceNamespace = serviceNamespace;
        EnvelopeName = responseEnvelopeName;
        ResultName = resultName;
        Result = result;
        OperationReturnType = operationReturnType;
        OutputParameters = outputParameters;
        KnownTypes = knownTypes ?? Array.Empty<Type>();
    }

    /// <inheritdoc />
    protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
    {
        writer.WriteStartElement(EnvelopeName, ServiceNamespace);
        // The serializer is built for the declared return type, so a runtime value of a derived
        // type must be among the known types.
        new DataContractSerializer(OperationReturnType, ResultName, ServiceNamespace, KnownTypes)
            .WriteObject(writer, Result);
        // With no output parameters, only the result element is written inside the wrapper.
        if (OutputParameters is not null)
        {
            // Out and ref parameter types are by-reference, so GetElementType gives the type to
            // serialize, and each element takes the parameter's own name.
            foreach (var (param, value) in OutputParameters)
                new DataContractSerializer(param.ParameterType.GetElementType(), param.Name, ServiceNamespace, KnownTypes)
                    .WriteObject(writer, value);
        }
        writer.WriteEndElement();
    }   
}
