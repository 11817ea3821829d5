/*
 * Declares one abstract asynchronous operation that subclasses implement to build an output stream
 * from input content, data and an export format.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService
{
    public abstract class BaseReportProcessor
    {
        /// <summary>
        /// Subclasses choose how the file name and data string are used.
        /// </summary>
        public abstract Task<Stream> Create(Stream content,
            string fileName, 
            string data,
            ServerReportExportFormat exportFormat);
    }
}
