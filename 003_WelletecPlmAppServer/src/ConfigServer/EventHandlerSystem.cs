/*
 * Maintains events, handlers and the bindings between them through database calls on the shared
 * session, and keeps the injected MetaCacheSystem in step with those changes. Every method that
 * writes calls _metaCache.UpdateCache() right after its database call, so the cache reloads only
 * after the change has been made. If the database call throws, the refresh line is never reached.
 * The list and content reads go straight to the database and leave the cache untouched.
 */
using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class EventHandlerSystem : ServiceComponentBase, IEventHandlerContract
    {
        /// <summary>
        /// Shared metadata cache, refreshed after each write in this class.
        /// </summary>
        private readonly MetaCacheSystem _metaCache;

        public EventHandlerSystem(DbSessionProvider dbSessionProvider, MetaCacheSystem metaCacheSystem)
            : base(dbSessionProvider)
        {
            _metaCache = metaCacheSystem;
        }

        /// <summary>
        /// Deletes a single event-to-handler binding by its id. DeleteHandler below deletes a
        /// handler by its own id.
        /// </summary>
        public object DeleteEventHandler(int inEhId)
        {
            DbLoodsmanSession.CED_DeleteEventHandler(db, inEhId);
            _metaCache.UpdateCache();

            return 1;
        }

        public object DeleteHandler(int inHandlerId)
        {
            DbLoodsmanSession.CED_DeleteHandler(db, inHandlerId);
            _metaCache.UpdateCache();

            return 1;
        }

        public TableResult GetEventHandlersList()
        {
            return DbLoodsmanSession.CVI_GetEventHandlersList(db, MethodResult);
        }

        public TableResult GetEventHandlersListAll()
        {
            return DbLoodsmanSession.CVI_GetEventHandlersListAll(db, MethodResult);
        }

        public TableResult GetEventsList()
        {
            return DbLoodsmanSession.CVI_GetEventsList(db, MethodResult);
        }

        /// <summary>
        /// Reads the stored content of one handler by its id.
        /// </summary>
        public TableResult GetHandlerContent(int inHandlerId)
        {
            return DbLoodsmanSession.CVI_GetHandlerContent(db, inHandlerId, MethodResult);
        }

        public TableResult GetHandlersList()
        {
            return DbLoodsmanSession.CVI_GetHandlersList(db, MethodResult);
        }

        public object NewEventHandler(int inEventId, int inHandlerId, int inTimeOut, sbyte inStatus)
        {
            // The database result is kept, the cache is refreshed, and the result is then returned
            // instead of a fixed 1.
            var result = DbLoodsmanSession.CED_NewEventHandler(db, inEventId, inHandlerId, inTimeOut, inStatus);
            _metaCache.UpdateCache();

            return result;
        }

        public object NewHandler(string stHandlerName, string stFileName, DateTime dtLastModified, string stCLSID, object imFileContent)
        {
            // imFileContent is cast to byte[]. A null passes through as null. Any other non-byte[]
            // object throws InvalidCastException before the database is touched.
            var result = DbLoodsmanSession.CED_NewHandler(db, stHandlerName, stFileName, dtLastModified, stCLSID, (byte[])imFileContent);
            _metaCache.UpdateCache();

            return result;
        }

        public object UpdateEventHandler(int inEhId, int inEventId, int inHandlerId, int inTimeOut, sbyte inStatus)
        {
            DbLoodsmanSession.CED_UpdateEventHandler(db, inEhId, inEventId, inHandlerId, inTimeOut, inStatus);
            _metaCache.UpdateCache();

            return 1;
        }

        public object UpdateHandler(int inHandlerId, string stHandlerName, string stFileName, DateTime dtLastModified, string stCLSID, object imFileContent)
        {
            // The file content goes through the same byte[] cast as in NewHandler.
            DbLoodsmanSession.CED_UpdateHandler(db, inHandlerId, stHandlerName, stFileName, dtLastModified, stCLSID, (byte[])imFileContent);
            _metaCache.UpdateCache();

            return 1;
        }

        /// <summary>
        /// Changes only the name. UpdateHandler sends the file name, date, CLSID and content as
        /// well.
        /// </summary>
        public object UpdateHandlerName(int inHandlerId, string stHandlerName)
        {
            DbLoodsmanSession.CED_UpdateHandlerName(db, inHandlerId, stHandlerName);
            _metaCache.UpdateCache();

            return 1;
        }
    }
}
