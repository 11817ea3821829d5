-- Object versions as the audit log names them (type, product, version), read by the wrappers DA_GetTypeProductVersion
-- and PROC_GetObjectsAudit of DbLoodsmanSession.
create schema if not exists dt_objects;

create table if not exists dt_objects.versions (
   id        integer primary key,
   type_name text not null,
   product   text not null,
   version   text not null
);

create or replace function dt_objects.prGetTypeProductVersion(p_inIdVersion integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select v.type_name as "_TYPE", v.product as "_PRODUCT", v.version as "_VERSION"
               from dt_objects.versions v where v.id = p_inIdVersion;
   return cr;
end $$;

-- p_binIds: the version ids, four big-endian bytes each.
create or replace function dt_objects.prGetObjectsAudit(p_binIds bytea, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select v.id as "_ID_VERSION", v.type_name as "_TYPE", v.product as "_PRODUCT", v.version as "_VERSION",
                      (select min(w.id) from dt_objects.versions w where w.type_name = v.type_name and w.product = v.product) as "_ID_MAIN"
               from dt_objects.versions v
               where v.id in (select dt_wf.fnIdsOf(p_binIds));
   return cr;
end $$;

-- Links between object versions; DA_GetLinkVersions names the two versions of a link for the audit log.
create table if not exists dt_objects.links (
   id        integer primary key,
   parent_id integer not null,
   child_id  integer not null
);

create or replace function dt_objects.prGetLinkVersions(p_inIdLink integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select l.parent_id as "_ID_VERSION" from dt_objects.links l where l.id = p_inIdLink
               union all
               select l.child_id from dt_objects.links l where l.id = p_inIdLink;
   return cr;
end $$;
