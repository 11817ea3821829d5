/*
 * Adds a nested two-value Mode enum to the partial EditObjectSystem class, with nullable reference
 * annotations disabled.
 */
#nullable disable

using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
    partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
    {
        public enum Mode { IgnoreMetadataSettings, UseMetadataSettings };
    }
}
