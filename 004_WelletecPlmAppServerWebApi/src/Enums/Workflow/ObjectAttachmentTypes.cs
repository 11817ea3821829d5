/*
 * Attachment kinds for an object: Main (0), Route (1) and Stage (2).
 */
namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum ObjectAttachmentTypes
    {
        Main = 0,
        Route,
        Stage
    }
}
