-- The configuration connection (DbLoodsmanSession.Connection.cs): administrator checks of the session's
-- user (dt_id.lv_current_uid), the organizations of distributed synchronization, database properties by
-- group (0 common, 1 digital signature), organization properties, and clearing a database's data (dt_*
-- schemas) or metadata (md_* schemas).
create table if not exists md_types.db_properties (
   group_id  integer not null,
   name      text not null,
   value     text,
   type      integer not null default 0,
   read_only boolean not null default false,
   primary key (group_id, name)
);
create table if not exists md_types.org_properties (
   id_org     integer not null,
   param_type integer not null,
   name       text not null,
   value      text,
   type       integer not null default 0,
   primary key (id_org, param_type, name)
);
create table if not exists md_types.synch_members (
   id_org     integer primary key,
   is_current integer not null default 0,
   is_dpc     integer not null default 0
);

create or replace function md_types.current_user_is_admin() returns integer language sql stable as $$
   select coalesce((select is_admin from md_types.users
                    where id = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer), 0)
$$;

create or replace function md_types.prIsRoot(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select md_types.current_user_is_admin() as "_ISROOT";
   return cr;
end $$;

-- Without a distributed centre the administrators of the database are its root; in a distributed
-- structure only those of the centre are.
create or replace function md_types.prIsRootDPC(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select case when not exists (select 1 from md_types.synch_members)
                             or exists (select 1 from md_types.synch_members where is_current = 1 and is_dpc = 1)
                           then md_types.current_user_is_admin() else 0 end as "_ISROOT";
   return cr;
end $$;

create or replace function md_types.prGetBiDPC(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select (exists (select 1 from md_types.synch_members where is_current = 1 and is_dpc = 1))::integer as "_RES";
   return cr;
end $$;

create or replace function md_types.prUseSync(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select (exists (select 1 from md_types.synch_members))::integer as "_RES";
   return cr;
end $$;

create or replace function md_types.prGetSynchMembers(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id_org as "_IDORG", is_current as "_CURRENT" from md_types.synch_members order by id_org;
   return cr;
end $$;

create or replace function md_types.prGetOrgProperties(p_idOrg integer, p_paramType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select name as "_PARAMNAME", coalesce(value, '') as "_PARAMVALUE", type as "_PARAMTYPE"
   from md_types.org_properties where id_org = p_idOrg and param_type = p_paramType order by name;
   return cr;
end $$;

create or replace function md_types.prGetDBPropertiesEx(p_propertyGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select name as "_PARAMNAME", coalesce(value, '') as "_PARAMVALUE", type as "_PARAMTYPE"
   from md_types.db_properties where group_id = p_propertyGroup order by name;
   return cr;
end $$;

-- A digital-signature setting (group 1) that exists and is not read-only.
create or replace function md_types.prSetSignSettings(p_property text, p_value text) returns void language sql as $$
   update md_types.db_properties set value = p_value where group_id = 1 and name = p_property and not read_only
$$;

create or replace function md_types.truncate_schemas(p_prefix text, p_keep text[]) returns void language plpgsql as $$
declare t record;
begin
   for t in select schemaname, tablename from pg_tables
            where schemaname like p_prefix || '%' and not (schemaname || '.' || tablename = any (p_keep)) loop
      execute format('truncate table %I.%I restart identity cascade', t.schemaname, t.tablename);
   end loop;
end $$;

create or replace function md_types.prClearDbData() returns void language sql as $$
   select md_types.truncate_schemas('dt\_', array[]::text[])
$$;

-- The metadata version survives and grows, so caches of the metadata are dropped.
create or replace function md_types.prClearDbMetaData() returns void language sql as $$
   select md_types.truncate_schemas('md\_', array['md_types.metadata_version']);
   update md_types.metadata_version set version = version + 1
$$;
