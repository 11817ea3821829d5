/*
 * Holds login and user-session data. ShallowCopy copies field values, so copies share the same
 * NtUserSid array.
 */
using System;

namespace Welletec.Plm.DbAccess
{
	public class DbUserCredential
	{
		public bool IsWindowsAuth { get; set; }

		public byte[] NtUserSid { get; set; }

		public string SqlUserId { get; set; }

		public string SqlPassword { get; set; }

		public int UserId { get; set; }

		public string Username { get; set; }

		public Guid UserSession { get; set; }

		public DbUserCredential ShallowCopy()
		{
			return (DbUserCredential)MemberwiseClone();
		}
	}
}
