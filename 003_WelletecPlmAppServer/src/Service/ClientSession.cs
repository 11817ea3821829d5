using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Service
{
   /// <summary>
   /// A client's session on the server: who it is, the database it is connected to, its work
   /// project and what it keeps between calls.
   /// </summary>
   public class ClientSession : IClientSession
   {
      private readonly ConcurrentDictionary<Type, object> _states = new();

      public ClientSession(string id)
      {
         Id = id ?? throw new ArgumentNullException(nameof(id));
         DbSessionId = Guid.NewGuid();
         LastCallUtc = DateTime.UtcNow;
         IsActive = true;
      }

      public string Id { get; }

      /// <summary>
      /// The session as the log names it.
      /// </summary>
      public string LogSessionId => Id;

      /// <summary>
      /// A new id each time the session's database connection is dropped.
      /// </summary>
      public Guid DbSessionId { get; private set; }

      public DateTime LastCallUtc { get; private set; }

      public string ClientAddress { get; private set; }

      /// <summary>
      /// The unique id of the client program that opened the session.
      /// </summary>
      public string ClientId { get; set; }

      public string Username { get; set; }

      /// <summary>
      /// The logged-in user as the database session names it (dt_id.lv_current_uid); null before a login.
      /// </summary>
      public DbUserCredential UserCredential { get; set; }

      /// <summary>
      /// The database the session is connected to; null before a connection.
      /// </summary>
      public DbConnectionInfo Database { get; set; }

      /// <summary>
      /// The work project (check-out) the session works in; 0 for none.
      /// </summary>
      public int LockId { get; set; }

      /// <summary>
      /// Strings go to the client as Unicode.
      /// </summary>
      public bool IsUnicode { get; set; }

      /// <summary>
      /// Downloads prepared for this session; only they may be fetched by it.
      /// </summary>
      public ISet<Guid> Downloads { get; } = new HashSet<Guid>();

      /// <summary>
      /// Uploads started by this session for its work project.
      /// </summary>
      public ISet<Files.UploadId> ProjectUploads { get; } = new HashSet<Files.UploadId>();

      public bool IsActive { get; private set; }

      /// <summary>
      /// The open database session, kept by <see cref="DbSessionProvider"/>.
      /// </summary>
      internal DbSession DbSession { get; set; }

      /// <summary>
      /// Held by the call being served: the session's calls are served one at a time, as its database session serves
      /// one command at a time.
      /// </summary>
      internal SemaphoreSlim Turn { get; } = new(1, 1);

      internal void UpdateTime(string clientAddress, string clientId)
      {
         LastCallUtc = DateTime.UtcNow;
         if (clientAddress != null)
            ClientAddress = clientAddress;
         if (clientId != null)
            ClientId = clientId;
      }

      public void Deactivate() => IsActive = false;

      public void Reactivate() => IsActive = true;

      /// <summary>
      /// Drops the database connection and what the session kept; the session itself stays.
      /// </summary>
      public void Reset()
      {
         lock (this)
         {
            DbSession?.Dispose();
            DbSession = null;
            DbSessionId = Guid.NewGuid();
            LockId = 0;
            Downloads.Clear();
            _states.Clear();
         }
      }

      public void SetState<T>(T state) => _states[typeof(T)] = state;

      public T GetOrAddState<T>() where T : class, new() => (T)_states.GetOrAdd(typeof(T), _ => new T());

      public bool TryGetState<T>(out T state)
      {
         var found = _states.TryGetValue(typeof(T), out var value);
         state = found ? (T)value : default;
         return found;
      }
   }
}
