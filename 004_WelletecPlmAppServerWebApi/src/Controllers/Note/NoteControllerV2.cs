using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Note
{
    /// <summary>
    /// Класс операций облегченного сервиса для работы с замечаниями с версионированием API
    /// </summary>
    [Tags("Note")]
    [Route("api/v{version:apiVersion}/Note")]
    [ApiVersion("2.0")]
    public class NoteControllerV2: NoteControllerV1
    {
		/// <summary>
		/// Adds nothing. It only exposes the V1 note actions under the versioned route for 2.0.
		/// </summary>
		public NoteControllerV2(INoteContract noteSystem)
			: base(noteSystem)
		{ }
	}
}
