/*
 * Nests a two-value enum in the edit-object service class, naming how metadata settings are
 * treated.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;

namespace Welletec.Plm.AppServer.MainSystem
{
    internal partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
    {
        public enum Mode
        {
            /// <summary>
            /// Listed first, so this is the value zero and the enum's default.
            /// </summary>
            IgnoreMetadataSettings,
            UseMetadataSettings
        }
    }
}
