/*
 * ASP.NET Core middleware that serves one SOAP endpoint. Requests to any other path go on to the
 * next middleware. A request to the endpoint path is decoded, matched to an operation by its
 * action, and bound to method arguments. The operation then runs on a service resolved from the
 * request's service provider, and the middleware answers with a reply or a fault. Derived classes
 * can wrap the service call through InvokeMethod and change outgoing messages through
 * AugmentResponse and AugmentFault, which run after the status code is set and before the message
 * is encoded.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using AppServer.Service.SOAP;

namespace Welletec.Plm.AppServer.Service.SOAP;

public class SoapMiddleware
{
    private const string SoapActionHeaderKey = "SOAPAction";
    private readonly RequestDelegate _next;
    private readonly ServiceDescription _service;
    private readonly string _serviceEndpointPath;
    private readonly MessageEncoder _messageEncoder;
    private readonly AppServerFaultProvider _faultProvider;
    private readonly Type[] _contractKnownTypes;

    public SoapMiddleware(RequestDelegate next, ServiceDescription serviceDescription, string serviceEndpointPath, MessageEncoder messageEncoder, Type[] contractKnownTypes)
    {
        _next = next ?? throw new ArgumentNullException(nameof(next));
        _service = serviceDescription ?? throw new ArgumentNullException(nameof(serviceDescription));
        _serviceEndpointPath = serviceEndpointPath ?? throw new ArgumentNullException(nameof(serviceEndpointPath));
        _messageEncoder = messageEncoder ?? throw new ArgumentNullException(nameof(messageEncoder));
        // A null list of known types becomes an empty array, so the serializers never receive
        // null.
        _contractKnownTypes = contractKnownTypes ?? Array.Empty<Type>();
        _faultProvider = new AppServerFaultProvider();
    }

    public async Task InvokeAsync(HttpContext httpContext, IServiceProvider serviceProvider)
    {
        // Отрабатываем запросы, направленные на сервис, остальные пропускаем.
        var path = httpContext.Request.Path;
        // The comparison ignores case, so a request path differing from the endpoint path only in
        // letter case is still served here.
        if (!path.Equals(_serviceEndpointPath, StringComparison.OrdinalIgnoreCase))
        {
            await _next.Invoke(httpContext);
            return;
        }
        // Both stay null if reading the message or finding the operation fails, so the fault path
        // below has to cope with a missing request and operation.
        Message requestMessage = null;
        OperationDescription operation = null;
        try
        {
            requestMessage = ReadMessage(httpContext, _messageEncoder);
            var action = requestMessage.Headers.Action;

            if (!_service.TryGetOperationDescription(action, out operation))
                throw new InvalidOperationException("Вызываемый метод " + new UriBuilder(action).Uri.LocalPath.Trim('/') + " недоступен");
            var operationParameters = GetOperationArguments(requestMessage, operation);
            var operationResult = InvokeMethod(httpContext, requestMessage.Headers, operation, operationParameters, serviceProvider);
            WriteResultResponse(httpContext, operation, operationResult, operationParameters, requestMessage);

        }
        catch (TargetInvocationException ex)
            when (ex.InnerException is AuthenticationRequiredException)
        {
            // Reflection wraps the service's AuthenticationRequiredException in
            // TargetInvocationException, and the client gets the default authentication challenge
            // instead of a SOAP fault.
            await httpContext.ChallengeAsync();
        }
        catch (Exception e)
        {
            // The service's own exception is unwrapped before the fault is built; requestMessage
            // and operation may still be null here.
            WriteExceptionResponse(httpContext, e is TargetInvocationException ? e.InnerException : e, requestMessage, operation);
        }
    }

    protected virtual object InvokeMethod(HttpContext httpContext, MessageHeaders headers, OperationDescription operation, object[] parameters, IServiceProvider serviceProvider)
    {
        // args holds the contract implementation resolved from the request's services, and the
        // target method is invoked on that instance.
        var args = serviceProvider.GetService(operation.Contract.ContractType);
        if (args == null)
            throw new InvalidOperationException("Запрошенный контракт [" + operation.Contract.Name + "] Сервера приложений не найден");
        // Reflection writes ref and out values back into parameters, and WriteResultResponse later
        // reads them from there by position.
        return operation.TargetMethod.Invoke(args, parameters);
    }

    protected virtual void AugmentResponse(Message message)
    {

    }

    protected virtual void AugmentFault(Message message)
    {

    }

    /// <summary>
    /// Reads the wrapper element named after the operation, then fills one slot for each method
    /// parameter in declaration order by matching the parameter against the next body element. Out
    /// parameters stay null. An element that names no parameter is skipped and the same parameter
    /// is tried again. For parameters (a, b) and body &lt;x/&gt;&lt;a/&gt;, x is skipped, a goes
    /// into slot 0, and b gets a default.
    /// </summary>
    private object[] GetOperationArguments(Message requestMessage, OperationDescription operation)
    {
        var parameters = operation.ContractMethod.GetParameters();
        var allNames = parameters.Select(p => p.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var result = new object[parameters.Length];
        using (var reader = requestMessage.GetReaderAtBodyContents())
        {
            reader.ReadStartElement(operation.Name, operation.Contract.Namespace);
            for (var i = 0; i < parameters.Length; i++)
            {
                var parameterType = parameters[i].ParameterType;
                // Ref and out parameters report a by-reference type, but the serializer needs the
                // underlying element type.
                if (parameterType.IsByRef) parameterType = parameterType.GetElementType();

                object parameterValue = null;
                if (!parameters[i].IsOut)
                {
                    var attribute = parameters[i].GetCustomAttribute<MessageParameterAttribute>();
                    // A MessageParameter name overrides the parameter's own name as the element to
                    // look for.
                    var parameterName = string.IsNullOrWhiteSpace(attribute?.Name) ? parameters[i].Name : attribute.Name;
                    if (reader.IsStartElement(parameterName, operation.Contract.Namespace))
                    {
                        reader.MoveToStartElement(parameterName, operation.Contract.Namespace);
                        parameterValue = new DataContractSerializer(parameterType, parameterName, operation.Contract.Namespace, _contractKnownTypes)
                            .ReadObject(reader, true);
                    }
                    else if (!reader.IsStartElement() || allNames.Contains(reader.Name))
                    {
                        // If this parameter's element is missing and another parameter's element
                        // or no element is next, arrays and strings get null. Other types get a new default
                        // instance, which needs a parameterless constructor.
                        if (parameterType.IsArray || parameterType == typeof(string))
                        {
                            parameterValue = null;
                        }
                        else
                        {
                            // Value types become zero-filled; a reference type without a public
                            // parameterless constructor throws here, and that error is returned as
                            // a fault.
                            parameterValue = Activator.CreateInstance(parameterType);
                        }
                    }
                    else
                    {
                        reader.Skip(); i--; continue;
                    }
                }
                result[i] = parameterValue;
            }
        }
        return result;
    }

    private static Message ReadMessage(HttpContext httpContext, MessageEncoder messageEncoder)
    {
        // 65536 caps the size of the headers the encoder buffers while reading the request body.
        return messageEncoder.ReadMessage(httpContext.Request.Body, 65536, httpContext.Request.ContentType);
    }

    private void WriteExceptionResponse(HttpContext httpContext, Exception exception, Message requestMessage, OperationDescription operation)
    {
        var responseMessage = _faultProvider.ProvideFault(exception, _messageEncoder.MessageVersion, operation);
        // A fault that carries an HTTP response property sets the status code from it; any other
        // fault gets 500.
        if (responseMessage.Properties.TryGetValue(HttpResponseMessageProperty.Name, out var property)
            && property is HttpResponseMessageProperty httpResponse)
        {
            httpContext.Response.StatusCode = (int)httpResponse.StatusCode;
        }
        else
        {
            httpContext.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
        }

        AugmentFault(responseMessage);

        WriteMessage(httpContext, responseMessage, requestMessage);
    }

    private void WriteResultResponse(HttpContext httpContext, OperationDescription operation, object operationResult, object[] operationParameters, Message requestMessage)
    {
        // One-way operations get 202 Accepted with no body, so the result and any out values are
        // not sent.
        if (operation.IsOneWay)
        {
            httpContext.Response.StatusCode = (int)HttpStatusCode.Accepted;
            return;
        }

        httpContext.Response.StatusCode = (int)HttpStatusCode.OK;

        // Each output parameter is paired with the value the invoked method left at that
        // parameter's position in the arguments array.
        var outputParameters = operation
            .OutputParameters
            .ToDictionary(param => param, param => operationParameters[param.Position]);

        // A MessageParameter name on the return value names the result element; otherwise an
        // operation GetItem yields a GetItemResult element inside GetItemResponse.
        var resultElementName =
            operation.ContractMethod.ReturnParameter.GetCustomAttribute<MessageParameterAttribute>()?.Name;
        if (string.IsNullOrWhiteSpace(resultElementName))
            resultElementName = operation.Name + "Result";

        var writer = new SoapResponseBodyWriter(
            operation.Contract.Namespace,
            operation.Name + "Response",
            resultElementName,
            operationResult,
            operation.ContractMethod.ReturnType,
            _contractKnownTypes,
            outputParameters);

        var replyMessage = Message.CreateMessage(_messageEncoder.MessageVersion, operation.ReplyAction, writer);

        AugmentResponse(replyMessage);

        WriteMessage(httpContext, replyMessage, requestMessage);
    }

    private void WriteMessage(HttpContext httpContext, Message responseMessage, Message requestMessage)
    {
        // The reply reuses the request's content type unchanged.
        httpContext.Response.ContentType = httpContext.Request.ContentType;
        if (requestMessage != null)
        {
            // Для совместимости с SoapAssign.
            httpContext.Response.Headers[SoapActionHeaderKey] = requestMessage.Headers.Action;
        }

        // Status and headers are all set before this point, because they cannot change once the
        // body starts being written.
        _messageEncoder.WriteMessage(responseMessage, httpContext.Response.Body);
    }
}
