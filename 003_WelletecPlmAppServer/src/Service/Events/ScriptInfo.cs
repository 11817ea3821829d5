/*
 * Envelope pairing a script identifier with its ScriptContext, sent to the hub as JSON.
 */
namespace Welletec.Plm.AppServer.Service.Events
{
    public class ScriptInfo
    {
        public int ScriptId { get; set; }
        public ScriptContext Context { get; set; }
    }

}
