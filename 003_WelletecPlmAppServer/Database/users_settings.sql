-- The user properties of the session's user (dt_id.lv_current_uid; MainSystem/UserPropertySystem) and the
-- system settings (MainSystem/SystemSettingsSystem): values are raw bytes keyed by name.
create table if not exists md_types.user_properties (
   id_user integer not null references md_types.users (id) on delete cascade,
   name    text not null,
   value   bytea,
   primary key (id_user, name)
);

create or replace function md_types.prGetUserProperty(p_name text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select name as "_NAME", value as "_VALUE" from md_types.user_properties
      where id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer and name = p_name;
   return cr;
end $$;

create or replace function md_types.prSetUserProperty(p_name text, p_value bytea) returns void language sql as $$
   insert into md_types.user_properties (id_user, name, value)
   values (nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_name, p_value)
   on conflict (id_user, name) do update set value = excluded.value
$$;

create or replace function md_types.prDelUserProperty(p_name text) returns void language sql as $$
   delete from md_types.user_properties
   where id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer and name = p_name
$$;

create table if not exists md_types.system_settings (
   id    serial primary key,
   name  text not null unique,
   value bytea not null
);

create or replace function md_types.prGetSystemSettingList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", length(value)::bigint as "_SIZE" from md_types.system_settings order by name;
   return cr;
end $$;

create or replace function md_types.prGetSystemSetting(p_name text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select name as "_NAME", value as "_VALUE" from md_types.system_settings where name = p_name;
   return cr;
end $$;

-- A null value removes the setting.
create or replace function md_types.prSetSystemSetting(p_name text, p_value bytea) returns void language plpgsql as $$
begin
   if p_value is null then
      delete from md_types.system_settings where name = p_name;
   else
      insert into md_types.system_settings (name, value) values (p_name, p_value)
      on conflict (name) do update set value = excluded.value;
   end if;
end $$;

create or replace function md_types.prSetSystemSettingName(p_oldName text, p_newName text) returns void language sql as $$
   update md_types.system_settings set name = p_newName where name = p_oldName
$$;
