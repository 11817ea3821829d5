/*
 * Declares plain holders for organisation properties, configuration rename history and sync
 * settings, plus a service component for task attribute metadata. Each method of
 * TaskAttributeMetaDataSystem hands its arguments, together with db, to the DbLoodsmanSession
 * method of the same name and returns that call's result unchanged. The component keeps no state
 * of its own.
 */
using Welletec.Plm.AppServer.Service;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.DbAccess;
using CSharpFunctionalExtensions;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace Welletec.Plm.AppServer.ConfigServer;

#nullable disable warnings

#region Internal classes

class OrgPropertiesRecord
{
    public string stGUID;
    public string stParamName;
    public string stParamValue;
    public int inParamType;
    public bool biReadOnly;
    public int inType;
}

class RenameConfRecord
{
    public int inIdRenameHistory { get; set; }
    public int code { get; set; }
    public string oldname { get; set; }
    public string newname { get; set; }
    public int confversion { get; set; }
}

class SyncSettingsRecord
{
    public string _PARAMNAME;
    public string _PARAMVALUE;
    public int _PARAMTYPE;
    public int _READONLY;
}

#endregion

class TaskAttributeMetaDataSystem : ServiceComponentBase, ITaskAttributeMetaDataContract
{
    /// <summary>
    /// The provider goes only to the base constructor; this class declares no fields.
    /// </summary>
    public TaskAttributeMetaDataSystem(DbSessionProvider dbSessionProvider)
        : base(dbSessionProvider)
    {

    }
    /// <summary>
    /// Arguments are not checked here. The returned integer is whatever the database call yields.
    /// </summary>
    public int suNewTaskAttribute(string name, int attrType, string list, bool onlyListItems)
    {
        return DbLoodsmanSession.suNewTaskAttribute(db, name, attrType, list, onlyListItems);
    }

    public void suUpdateTaskAttribute(int id, string name, int attrType, string list, bool onlyListItems)
    {
        DbLoodsmanSession.suUpdateTaskAttribute(db, id, name, attrType, list, onlyListItems);
    }

    public void suSetTaskAttributeUsed(int id, int usedFor)
    {
        DbLoodsmanSession.suSetTaskAttributeUsed(db, id, usedFor);
    }

    public void suDeleteTaskAttribute(int id)
    {
        DbLoodsmanSession.suDeleteTaskAttribute(db, id);
    }

    public TableResult suGetTaskAttributes()
    {
        // The table is produced as a TableResult, with the _LIST column named through
        // MethodResultLongColumns.
        return DbLoodsmanSession.suGetTaskAttributes<TableResult>(db, MethodResultLongColumns("_LIST"));
    }

    public TableResult suGetTaskPlanAttributes(int usedFor)
    {
        // Same result shaping as suGetTaskAttributes, with usedFor passed straight to the database
        // call.
        return DbLoodsmanSession.suGetTaskPlanAttributes<TableResult>(db, usedFor, MethodResultLongColumns("_LIST"));
    }
}
