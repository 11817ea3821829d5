namespace Welletec.Plm.AppServer.Audit.Model.Common;

/// <summary> A typed key of an audited entity that wraps its raw value (LinkId, AttributeName). </summary>
internal interface IIdentifier<out T>
{
   T Value { get; }
}
