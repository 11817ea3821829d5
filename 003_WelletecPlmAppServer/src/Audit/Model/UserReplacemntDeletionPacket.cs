/*
 * Deletion audit record: writes only the shared replacement attributes and errors, under
 * DeleteUserReplacement.
 */
namespace Welletec.Plm.AppServer.Audit.Model
{
    public class UserReplacemntDeletionPacket : UserReplacementPacket
    {
        protected override string ElementName => "DeleteUserReplacement";

        public UserReplacemntDeletionPacket(string database, string user) : base(database, user)
        {
        }
    }
}
