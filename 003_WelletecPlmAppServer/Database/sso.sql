-- Synchronisation with the single sign-on (SSO) service, as the COMM_ SSO wrappers of DbLoodsmanSession call them:
-- the database property "SSOSync" (1: the database follows the SSO service) and the version (timestamp) of the
-- last SSO message applied.
create schema if not exists dt_sso;

create table if not exists dt_sso.properties (
   name  text primary key,
   value text
);

insert into dt_sso.properties (name, value) values ('SSOSync', '0') on conflict do nothing;

create table if not exists dt_sso.sync_version (
   id      smallint primary key default 1 check (id = 1),
   version timestamp not null
);

create or replace function dt_sso.prGetDbPropertySSOSync(cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select p.value as "_PARAMVALUE" from dt_sso.properties p where p.name = 'SSOSync';
   return cr;
end $$;

create or replace function dt_sso.prGetSSOSyncVersion(cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select v.version as "_SYNC_VERSION" from dt_sso.sync_version v;
   return cr;
end $$;

create or replace function dt_sso.prSetSSOSyncVersion(p_dtVersion timestamp)
returns void language sql as $$
   insert into dt_sso.sync_version (id, version) values (1, p_dtVersion)
   on conflict (id) do update set version = excluded.version;
$$;
