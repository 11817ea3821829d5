-- Display options (DbLoodsmanSession.DisplayOptions.cs): profiles (users.profile_id), sort cases of a
-- profile, type and link type (each part may be absent) for a use (table, tree ...), the attribute and
-- type orders of each case, and the meta files of profiles (a file with no profile is a system file that
-- every profile has until it adds its own file under the same key).
create schema if not exists md_display;

create table if not exists md_display.profiles (
   id        serial primary key,
   name      text not null unique,
   is_system integer not null default 0
);

create table if not exists md_display.sort_cases (
   id         serial primary key,
   id_profile integer references md_display.profiles (id) on delete cascade,
   id_type    integer references md_types.types (id) on delete cascade,
   id_link    integer references md_types.link_types (id) on delete cascade,
   using_index integer not null
);
create table if not exists md_display.sort_table (
   id_case    integer not null references md_display.sort_cases (id) on delete cascade,
   attr_name  text not null,
   sort_order integer not null,
   sort_dir   integer,
   primary key (id_case, attr_name)
);
create table if not exists md_display.sort_tree (
   id_case    integer not null references md_display.sort_cases (id) on delete cascade,
   attr_name  text not null,
   sort_order integer not null,
   primary key (id_case, attr_name)
);
create table if not exists md_display.sort_types (
   id_case    integer not null references md_display.sort_cases (id) on delete cascade,
   type_name  text not null,
   sort_order integer not null,
   primary key (id_case, type_name)
);

create table if not exists md_display.meta_files (
   id                  serial primary key,
   id_profile          integer references md_display.profiles (id) on delete cascade,
   key                 text not null,
   source_file_name    text,
   target_file_name    text,
   content             bytea,
   size                bigint not null default 0,
   is_active           boolean not null default true,
   last_change_date    timestamp,
   last_change_user_id integer
);

create or replace view md_display.sort_case_rows as
   select c.id as "_ID", c.id_profile as "_ID_PROFILE", c.id_type as "_ID_TYPE", c.id_link as "_ID_LINK",
      p.name as "_PROFILE", t.name as "_TYPE", l.name as "_LINK", c.using_index as "_USING"
   from md_display.sort_cases c
   left join md_display.profiles p on p.id = c.id_profile
   left join md_types.types t on t.id = c.id_type
   left join md_types.link_types l on l.id = c.id_link;

-- The order of a type (p_typeName) among the versions linked to a version of the type p_parentType by the link type
-- p_idLink: its place in the type sort (use 0) of the case that fits them and the session user's profile closest (a
-- case's unset profile, type or link fits any); null when that case does not sort the type.
create or replace function md_display.fnTypeOrder(p_parentType text, p_idLink integer, p_typeName text) returns integer
language sql stable as $$
   select (select s.sort_order from md_display.sort_types s where s.id_case = c.id and s.type_name = p_typeName)
   from md_display.sort_cases c
   where c.using_index = 0 and (c.id_link is null or c.id_link = p_idLink)
     and (c.id_type is null or c.id_type = (select t.id from md_types.types t where t.name = p_parentType))
     and (c.id_profile is null or c.id_profile = (select u.profile_id from md_types.users u
                                                  where u.id = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer))
   order by c.id_profile is null, c.id_type is null, c.id_link is null
   limit 1
$$;

-- The case of a profile, type and link (null or empty names: not set) for a use.
create or replace function md_display.case_id(p_profileName text, p_typeName text, p_linkName text, p_usingIndex integer)
returns integer language sql stable as $$
   select "_ID" from md_display.sort_case_rows
   where "_PROFILE" is not distinct from nullif(p_profileName, '') and "_TYPE" is not distinct from nullif(p_typeName, '')
     and "_LINK" is not distinct from nullif(p_linkName, '') and "_USING" = p_usingIndex
$$;

-- A null order puts the entry last.
create or replace function md_display.prAddAttrSortTable(p_idCase integer, p_attrName text, p_order integer, p_sortOrder integer)
returns void language sql as $$
   insert into md_display.sort_table values (p_idCase, p_attrName,
      coalesce(p_order, (select coalesce(max(sort_order), 0) + 1 from md_display.sort_table where id_case = p_idCase)), p_sortOrder)
   on conflict (id_case, attr_name) do update set sort_order = excluded.sort_order, sort_dir = excluded.sort_dir
$$;

create or replace function md_display.prAddAttrSortTree(p_idCase integer, p_attrName text, p_order integer) returns void language sql as $$
   insert into md_display.sort_tree values (p_idCase, p_attrName,
      coalesce(p_order, (select coalesce(max(sort_order), 0) + 1 from md_display.sort_tree where id_case = p_idCase)))
   on conflict (id_case, attr_name) do update set sort_order = excluded.sort_order
$$;

create or replace function md_display.prAddTypeSort(p_idCase integer, p_typeName text, p_order integer) returns void language sql as $$
   insert into md_display.sort_types values (p_idCase, p_typeName,
      coalesce(p_order, (select coalesce(max(sort_order), 0) + 1 from md_display.sort_types where id_case = p_idCase)))
   on conflict (id_case, type_name) do update set sort_order = excluded.sort_order
$$;

-- A new case; with p_fromId > 0 it starts with the orders of that case.
create or replace function md_display.prAddSortCase(p_profileName text, p_typeName text, p_linkName text, p_usingIndex integer,
   p_fromId integer) returns void language plpgsql as $$
declare v_id integer;
begin
   insert into md_display.sort_cases (id_profile, id_type, id_link, using_index)
   values ((select id from md_display.profiles where name = nullif(p_profileName, '')),
           (select id from md_types.types where name = nullif(p_typeName, '')),
           (select id from md_types.link_types where name = nullif(p_linkName, '')), p_usingIndex)
   returning id into v_id;
   if p_fromId > 0 then
      insert into md_display.sort_table select v_id, attr_name, sort_order, sort_dir from md_display.sort_table where id_case = p_fromId;
      insert into md_display.sort_tree select v_id, attr_name, sort_order from md_display.sort_tree where id_case = p_fromId;
      insert into md_display.sort_types select v_id, type_name, sort_order from md_display.sort_types where id_case = p_fromId;
   end if;
end $$;

create or replace function md_display.prDelSortCase(p_profileName text, p_typeName text, p_linkName text, p_usingIndex integer)
returns void language sql as $$
   delete from md_display.sort_cases where id = md_display.case_id(p_profileName, p_typeName, p_linkName, p_usingIndex)
$$;

create or replace function md_display.prGetAllSortCase(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from md_display.sort_case_rows order by "_ID";
   return cr;
end $$;

create or replace function md_display.prGetIndexSortCase(p_usingIndex integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from md_display.sort_case_rows where "_USING" = p_usingIndex order by "_ID";
   return cr;
end $$;

create or replace function md_display.prGetSortCase(p_profileName text, p_typeName text, p_linkName text, p_usingIndex integer,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select * from md_display.sort_case_rows
   where "_ID" = md_display.case_id(p_profileName, p_typeName, p_linkName, p_usingIndex);
   return cr;
end $$;

create or replace function md_display.prGetSortTable(p_idCase integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select attr_name as "_NAME", sort_order as "_ORDER", sort_dir as "_SORTORDER"
   from md_display.sort_table where id_case = p_idCase order by sort_order;
   return cr;
end $$;

create or replace function md_display.prGetSortTree(p_idCase integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select attr_name as "_NAME", sort_order as "_ORDER" from md_display.sort_tree where id_case = p_idCase order by sort_order;
   return cr;
end $$;

create or replace function md_display.prGetSortTypes(p_idCase integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select type_name as "_NAME", sort_order as "_ORDER" from md_display.sort_types where id_case = p_idCase order by sort_order;
   return cr;
end $$;

create or replace function md_display.prDelAttrSortTable(p_idCase integer, p_attrName text) returns void language sql as $$
   delete from md_display.sort_table where id_case = p_idCase and attr_name = p_attrName
$$;

create or replace function md_display.prDelAttrSortTree(p_idCase integer, p_attrName text) returns void language sql as $$
   delete from md_display.sort_tree where id_case = p_idCase and attr_name = p_attrName
$$;

create or replace function md_display.prDelTypeSort(p_idCase integer, p_typeName text) returns void language sql as $$
   delete from md_display.sort_types where id_case = p_idCase and type_name = p_typeName
$$;

create or replace function md_display.prDelProfile(p_name text) returns void language sql as $$
   delete from md_display.profiles where name = p_name and is_system = 0
$$;

create or replace function md_display.prGetProfiles(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", is_system as "_IS_SYSTEM" from md_display.profiles order by name;
   return cr;
end $$;

create or replace function md_display.prNewProfile(p_name text, out p_result integer) language sql as $$
   insert into md_display.profiles (name) values (p_name) returning id
$$;

-- A new profile with the sort cases and meta files of the base profile.
create or replace function md_display.prCopyProfile(p_baseProfileName text, p_newProfileName text, out p_result integer)
language plpgsql as $$
declare v_base integer := (select id from md_display.profiles where name = p_baseProfileName);
        v_case record;
begin
   insert into md_display.profiles (name) values (p_newProfileName) returning id into p_result;
   for v_case in select * from md_display.sort_cases where id_profile = v_base loop
      perform md_display.prAddSortCase(p_newProfileName, (select name from md_types.types where id = v_case.id_type),
         (select name from md_types.link_types where id = v_case.id_link), v_case.using_index, v_case.id);
   end loop;
   insert into md_display.meta_files (id_profile, key, source_file_name, target_file_name, content, size, is_active)
   select p_result, key, source_file_name, target_file_name, content, size, is_active from md_display.meta_files where id_profile = v_base;
end $$;

create or replace function md_display.prUpdateProfile(p_name text, p_newName text) returns void language sql as $$
   update md_display.profiles set name = p_newName where name = p_name
$$;

-- Resetting drops the profile's own files, so the system files show again.
create or replace function md_display.prResetProfileMetaFiles(p_profileId integer) returns void language sql as $$
   delete from md_display.meta_files where id_profile = p_profileId
$$;

create or replace function md_display.prResetProfileMetaFile(p_profileId integer, p_metafileId integer) returns void language sql as $$
   delete from md_display.meta_files where id_profile = p_profileId and id = p_metafileId
$$;

create or replace function md_display.prGetProfileMetaFiles(p_profileId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select f.id as "_ID", f.key as "_KEY", f.target_file_name as "_TARGET_FILE_NAME",
      f.source_file_name as "_SOURCE_FILE_NAME", f.size as "_SIZE", (f.id_profile is null) as "_IS_SYSTEM",
      f.is_active as "_IS_ACTIVE", f.last_change_date as "_LAST_CHANGE_DATE", f.last_change_user_id as "_LAST_CHANGE_USER_ID",
      coalesce(u.name, '') as "_LAST_CHANGE_USER_NAME", coalesce(u.fullname, '') as "_LAST_CHANGE_USER_FULLNAME"
   from md_display.meta_files f left join md_types.users u on u.id = f.last_change_user_id
   where f.id_profile = p_profileId
      or f.id_profile is null and not exists (select 1 from md_display.meta_files o where o.id_profile = p_profileId and o.key = f.key)
   order by f.key;
   return cr;
end $$;

create or replace function md_display.prAddProfileMetaFile(p_profileId integer, p_key text, p_sourceFileName text, p_content bytea,
   p_targetFileName text, p_size integer, out p_result integer) language sql as $$
   insert into md_display.meta_files (id_profile, key, source_file_name, target_file_name, content, size, last_change_date, last_change_user_id)
   values (p_profileId, p_key, p_sourceFileName, p_targetFileName, p_content, p_size, localtimestamp,
      nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
   returning id
$$;

-- A null content keeps the content and size.
create or replace function md_display.prUpdateProfileMetaFile(p_metafileId integer, p_sourceFileName text, p_targetFileName text,
   p_content bytea, p_size integer) returns void language sql as $$
   update md_display.meta_files set source_file_name = p_sourceFileName, target_file_name = p_targetFileName,
      content = coalesce(p_content, content), size = coalesce(p_size, size), last_change_date = localtimestamp,
      last_change_user_id = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
   where id = p_metafileId
$$;

create or replace function md_display.prDeleteProfileMetaFile(p_metafileId integer) returns void language sql as $$
   delete from md_display.meta_files where id = p_metafileId
$$;

create or replace function md_display.prGetProfileUsers(p_profileId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select p.name as "_PROFILE_NAME", u.id_actor as "_ACTOR_ID", u.name as "_USER_NAME", u.fullname as "_USER_FULL_NAME"
   from md_types.users u join md_display.profiles p on p.id = u.profile_id
   where u.profile_id = p_profileId order by u.name;
   return cr;
end $$;

create or replace function md_display.prGetProfileMetaFileContent(p_metafileId integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select content as "_CONTENT" from md_display.meta_files where id = p_metafileId;
   return cr;
end $$;
