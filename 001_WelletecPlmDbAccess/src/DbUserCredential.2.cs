/*
 * Holds one user's login data and the ids that the session writes into the server context.
 */
namespace Welletec.Plm.DbAccess
{
    using System;

    public class DbUserCredential
    {
        public bool IsWindowsAuth { get; set; }
        public byte[] NtUserSid { get; set; }
        public string SqlUserId { get; set; }
        public string SqlPassword { get; set; }
        public int UserId { get; set; }
        public string Username { get; set; }
        public Guid UserSession { get; set; }

        /// <summary>
        /// MemberwiseClone copies references, so the copy shares the same NtUserSid array.
        /// </summary>
        public DbUserCredential ShallowCopy()
        {
            var copy = (DbUserCredential)this.MemberwiseClone();
            return copy;
        }
    }
}
