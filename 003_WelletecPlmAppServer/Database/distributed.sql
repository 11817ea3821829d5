-- Distributed data (DbLoodsmanSession.Distributed.cs): which participant an object (type and product) comes
-- from, a version's identifier shared between databases and whether it is only a stub here, the log of
-- publications and packages, and the distributed privileges of users and roles (user groups) on versions.
-- The input lists come in the session's temporary tables that the DS_Create* wrappers make.
create schema if not exists dt_distr;

alter table dt_objects.versions add column if not exists guid uuid not null default gen_random_uuid();
alter table dt_objects.versions add column if not exists is_stub boolean not null default false;

create table if not exists dt_distr.objects (
   type_name   text not null,
   product     text not null,
   is_origin   boolean not null,
   participant text not null default '',
   primary key (type_name, product)
);

create table if not exists dt_distr.package_log (
   id             serial primary key,
   status         smallint not null,
   operation      smallint not null,
   id_publication integer not null,
   id_package     integer not null,
   message        text,
   user_name      text,
   create_date    timestamp not null default localtimestamp,
   id_sync_log    integer
);

-- subject_type 0: a user (md_types.users), 1: a role (md_types.groups).
create table if not exists dt_distr.privileges (
   id_version   integer not null,
   subject_type smallint not null,
   id_subject   integer not null,
   level        integer not null,
   primary key (id_version, subject_type, id_subject)
);

-- An object's family id is the id of its first version.
create or replace view dt_distr.versions as
   select v.id, v.type_name, v.product, v.version, v.guid, v.is_stub,
          min(v.id) over (partition by v.type_name, v.product) as id_main,
          coalesce(o.is_origin, true) as is_origin, coalesce(o.participant, '') as participant
   from dt_objects.versions v
   left join dt_distr.objects o on o.type_name = v.type_name and o.product = v.product;

create or replace function dt_objects.prReCreateTableIds() returns void language plpgsql as $$
begin
   drop table if exists pg_temp.tmpids;
   create temp table tmpids (id integer not null);
end $$;

create or replace function dt_distr.prGetDistributedPropsForObjects(p_inLockId integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select v.id as "_ID_VERSION", v.is_origin as "_IS_ORIGIN", v.participant as "_PARTICIPANT", v.is_stub as "_IS_STUB"
               from dt_distr.versions v where v.id in (select id from tmpids) order by v.id;
   return cr;
end $$;

create or replace function dt_distr.prCreateDistrVersionsTable() returns void language plpgsql as $$
begin
   drop table if exists pg_temp.tmpdistrversions;
   create temp table tmpdistrversions (sttypename text not null, stkeyattr text not null, biisorigin integer not null,
                                       stparticipant text not null, inindex integer not null);
end $$;

-- Each listed object gets its origin flag and participant; one row per version of it, or an error row
-- (code 41) for an object that is not in the database. Without p_biReturnErrors the first error is raised.
create or replace function dt_distr.prSetIsOriginAndParticipantForObjects(p_inLockId integer, p_biReturnErrors smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   if p_biReturnErrors = 0 and exists (select 1 from tmpdistrversions t where not exists
         (select 1 from dt_objects.versions v where v.type_name = t.sttypename and v.product = t.stkeyattr)) then
      raise exception 'Объект не существует.';
   end if;
   insert into dt_distr.objects (type_name, product, is_origin, participant)
      select distinct on (t.sttypename, t.stkeyattr) t.sttypename, t.stkeyattr, t.biisorigin <> 0, t.stparticipant
      from tmpdistrversions t
      where exists (select 1 from dt_objects.versions v where v.type_name = t.sttypename and v.product = t.stkeyattr)
      order by t.sttypename, t.stkeyattr, t.inindex desc
   on conflict (type_name, product) do update set is_origin = excluded.is_origin, participant = excluded.participant;
   open cr for select t.sttypename as "_TYPE", t.stkeyattr as "_PRODUCT", v.id as "_ID_VERSION", v.version as "_VERSION",
                      v.is_origin as "_IS_ORIGIN", v.participant as "_PARTICIPANT",
                      case when v.id is null then 'Объект не существует.' end as "_ERRMSG",
                      case when v.id is null then 41 else 0 end as "_ERRCODE"
               from tmpdistrversions t
               left join dt_distr.versions v on v.type_name = t.sttypename and v.product = t.stkeyattr
               order by t.inindex, v.id;
   return cr;
end $$;

create or replace function dt_distr.prCreateDistrGuidsTable() returns void language plpgsql as $$
begin
   drop table if exists pg_temp.tmpdistrguids;
   create temp table tmpdistrguids (inid integer not null, stnewguid text, inindex integer not null);
end $$;

-- A version gets the given identifier, or a new one where none is given.
create or replace function dt_distr.prSetVersionGuids(p_inLockId integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   update dt_objects.versions v set guid = coalesce(t.stnewguid::uuid, gen_random_uuid())
   from tmpdistrguids t where t.inid = v.id;
   open cr for select t.inid as "_ID_OBJECT", v.guid::text as "_GUID",
                      case when v.id is null then 'Объект c идентификатором ' || t.inid || ' не существует.' end as "_ERRMSG",
                      case when v.id is null then 41 else 0 end as "_ERRCODE"
               from tmpdistrguids t left join dt_objects.versions v on v.id = t.inid
               order by t.inindex;
   return cr;
end $$;

create or replace function dt_distr.prCreateStubVersionsTable() returns void language plpgsql as $$
begin
   drop table if exists pg_temp.tmpdistrstubversions;
   create temp table tmpdistrstubversions (inid integer not null, biisstub integer not null, inindex integer not null);
end $$;

create or replace function dt_distr.prSetStubVersions(p_inLockId integer, p_biReturnErrors smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   if p_biReturnErrors = 0 and exists (select 1 from tmpdistrstubversions t where not exists
         (select 1 from dt_objects.versions v where v.id = t.inid)) then
      raise exception 'Объект не существует.';
   end if;
   update dt_objects.versions v set is_stub = t.biisstub <> 0 from tmpdistrstubversions t where t.inid = v.id;
   open cr for select t.inid as "_ID_VERSION", coalesce(v.is_stub, t.biisstub <> 0) as "_IS_STUB",
                      case when v.id is null then 'Объект c идентификатором ' || t.inid || ' не существует.' end as "_ERRMSG",
                      case when v.id is null then 41 else 0 end as "_ERRCODE"
               from tmpdistrstubversions t left join dt_objects.versions v on v.id = t.inid
               order by t.inindex;
   return cr;
end $$;

create or replace function dt_distr.prSetPackageLog(p_siStatus smallint, p_siOperation smallint, p_inIdPublication integer,
   p_inIdPackage integer, p_stMessage text, p_stUserName text, p_inIdSyncLog integer) returns void language sql as $$
   insert into dt_distr.package_log (status, operation, id_publication, id_package, message, user_name, id_sync_log)
   values (p_siStatus, p_siOperation, p_inIdPublication, p_inIdPackage, p_stMessage, p_stUserName, nullif(p_inIdSyncLog, 0))
$$;

create or replace function dt_distr.package_log_rows() returns table (
   "_STATUS" smallint, "_OPERATION" smallint, "_ID_PUBLICATION" integer, "_KEYATTR_PUBLICATION" text, "_ID_PACKAGE" integer,
   "_KEYATTR_PACKAGE" text, "_CREATE_DATE" timestamp, "_MESSAGE" text, "_USER_NAME" text, "_GUID_PUBLICATION" uuid,
   "_GUID_PACKAGE" uuid, "_ID_SYNC_LOG" integer, id integer) language sql stable as $$
   select l.status, l.operation, l.id_publication, pub.product, l.id_package, pac.product, l.create_date, l.message, l.user_name,
          pub.guid, pac.guid, l.id_sync_log, l.id
   from dt_distr.package_log l
   join dt_objects.versions pub on pub.id = l.id_publication
   join dt_objects.versions pac on pac.id = l.id_package
$$;

create or replace function dt_distr.prGetPackageLogByPublication(p_inIdPublication integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select "_STATUS", "_OPERATION", "_ID_PUBLICATION", "_KEYATTR_PUBLICATION", "_ID_PACKAGE", "_KEYATTR_PACKAGE",
                      "_CREATE_DATE", "_MESSAGE", "_USER_NAME", "_GUID_PUBLICATION", "_GUID_PACKAGE", "_ID_SYNC_LOG"
               from dt_distr.package_log_rows() where "_ID_PUBLICATION" = p_inIdPublication order by id;
   return cr;
end $$;

create or replace function dt_distr.prGetPackageLogByPackage(p_inIdPackage integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select "_STATUS", "_OPERATION", "_ID_PUBLICATION", "_KEYATTR_PUBLICATION", "_ID_PACKAGE", "_KEYATTR_PACKAGE",
                      "_CREATE_DATE", "_MESSAGE", "_USER_NAME", "_GUID_PUBLICATION", "_GUID_PACKAGE", "_ID_SYNC_LOG"
               from dt_distr.package_log_rows() where "_ID_PACKAGE" = p_inIdPackage order by id;
   return cr;
end $$;

create or replace function dt_distr.prCreateDistrPrivilegesUsersTable() returns void language plpgsql as $$
begin
   drop table if exists pg_temp.tmpdistrprivilegesusers;
   create temp table tmpdistrprivilegesusers (inliduser integer not null);
end $$;

create or replace function dt_distr.prCreateDistrPrivilegesRolesTable() returns void language plpgsql as $$
begin
   drop table if exists pg_temp.tmpdistrprivilegesroles;
   create temp table tmpdistrprivilegesroles (inidrole integer not null);
end $$;

-- Each listed user and role with the distributed level it holds on all the versions in tmpids (the lowest
-- of its levels on them; 0 where it holds none on one of them).
create or replace function dt_distr.prGetVersionsDistributedPrivileges(cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select s.id as "_ID", s.name as "_NAME", s.fullname as "_FULLNAME", s.type as "_TYPE",
                      coalesce((select min(coalesce(p.level, 0)) from tmpids i
                                left join dt_distr.privileges p on p.id_version = i.id and p.subject_type = s.type and p.id_subject = s.id), 0)
                         as "_DISTRIBUTEDLEVEL"
               from (select u.id, u.name, coalesce(u.fullname, '') as fullname, 0 as type
                     from md_types.users u where u.id in (select inliduser from tmpdistrprivilegesusers)
                     union all
                     select g.id, g.name, g.name, 1 from md_types.groups g where g.id in (select inidrole from tmpdistrprivilegesroles)) s
               order by s.type, s.id;
   return cr;
end $$;

-- The distributed properties of every version of the objects listed in tmpTypesAndProducts, for the audit.
create or replace function dt_distr.prCreateVersionFamilyListTable() returns void language plpgsql as $$
begin
   drop table if exists pg_temp.tmptypesandproducts;
   create temp table tmptypesandproducts (sttypename text not null, stkeyattr text not null);
end $$;

create or replace function dt_distr.prAudit_GetDistrObjectProperties(cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select v.type_name as "_TYPE_NAME", v.product as "_PRODUCT", v.id_main as "_ID_MAIN", v.version as "_VERSION_NUMBER",
                      v.id as "_VERSION_ID", v.guid::text as "_VERSION_GUID", v.is_origin as "_IS_ORIGIN",
                      v.participant as "_PARTICIPANT", v.is_stub as "_IS_STUB"
               from dt_distr.versions v
               where exists (select 1 from tmptypesandproducts t where t.sttypename = v.type_name and t.stkeyattr = v.product)
               order by v.id;
   return cr;
end $$;
