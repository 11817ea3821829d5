using System;

namespace Welletec.Plm.AppServer.Common;

/// <summary>
/// Содержит информацию об ошибке
/// </summary>
public class PdmException: Exception
{
    public int ErrorCode { get; }

    /// <summary>
    /// ErrorCode is set once here and cannot be changed afterwards.
    /// </summary>
    public PdmException(int errorCode, string message):base(message)
    {
        ErrorCode = errorCode;
    }
}
