/*
 * Shared directory names for reports and uploads, and the file name for stored content.
 */
namespace Welletec.Plm.AppServer.Report.Infrastucture.Shared
{
    public static class ServiceData
    {
        public static readonly string ReportsDirectory = "reports";
        public static readonly string UploadsDirectory = "uploads";
        public static readonly string ContentFilename = "content";
    }
}
