/*
 * Wraps a single byte array tagged with the _VALUE column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public class GetBPBlobVariableOutputDto
{
    /// <remarks>Было параметра outValue</remarks>
    [Column("_VALUE")]
    public byte[] Value { get; set; }
}
