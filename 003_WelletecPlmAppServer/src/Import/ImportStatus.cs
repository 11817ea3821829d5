using System;

namespace Welletec.Plm.AppServer.Import
{
    /// <summary>
    /// What StartImport answers: the session that identifies the import (for pause, resume and cancel) and the
    /// state it is in.
    /// </summary>
    public sealed class ImportStatus
    {
        public ImportStatus(Guid sessionId, ImportState state)
        {
            SessionId = sessionId;
            State = state;
        }

        public Guid SessionId { get; }

        public ImportState State { get; }
    }
}
