using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Numerator;

/// <summary>
/// Класс функций облегченного сервиса для работы со справочником "Последовательности нумерации" с версионированием API
/// </summary>
[Tags("Numerator")]
[Route("api/v{version:apiVersion}/Numerator")]
[ApiVersion("2.0")]
public class NumeratorControllerV2: NumeratorControllerV1
{
	/// <summary>
	/// Adds no actions. It only exposes the V1 actions under the versioned route for 2.0.
	/// </summary>
	public NumeratorControllerV2(INumeratorContract numeratorSystem)
		: base(numeratorSystem)
	{ }
}
