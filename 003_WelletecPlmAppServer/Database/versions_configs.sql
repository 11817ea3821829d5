-- The configurations of versions (MainSystem/ObjectConfigurationSystem, DbLoodsmanSession.ObjectConfiguration.cs): a
-- design object (a version) has change groups, a group has change variants, a variant holds links of the composition
-- (dt_objects.links) as its members; versions are assigned to a group (basic or not). A link that is a member of a
-- variant belongs to the composition only when one of its variants is in the session's user's current configuration;
-- a link of no variant always does. A version keeps named configurations (sets of variants) that are copied to and
-- from the current one.
create schema if not exists dt_config;

create table if not exists dt_config.change_groups (
   id         serial primary key,
   id_version integer not null,
   name       text not null default '',
   group_type integer not null default 0
);
create table if not exists dt_config.change_variants (
   id       serial primary key,
   id_group integer not null references dt_config.change_groups (id) on delete cascade,
   name     text not null default '',
   is_basic boolean not null default false
);
create table if not exists dt_config.variant_links (
   id_variant integer not null references dt_config.change_variants (id) on delete cascade,
   id_link    integer not null,
   primary key (id_variant, id_link)
);
create table if not exists dt_config.group_objects (
   id_group   integer not null references dt_config.change_groups (id) on delete cascade,
   id_version integer not null,
   is_basic   boolean not null default false,
   primary key (id_group, id_version)
);
create table if not exists dt_config.current_config (
   id_user    integer not null,
   id_variant integer not null references dt_config.change_variants (id) on delete cascade,
   primary key (id_user, id_variant)
);
create table if not exists dt_config.user_settings (
   id_user            integer primary key,
   use_current_config boolean not null default false
);
create table if not exists dt_config.object_configs (
   id         serial primary key,
   id_version integer not null,
   name       text not null default '',
   ins_user   integer,
   ins_date   timestamp not null default localtimestamp
);
create table if not exists dt_config.object_config_variants (
   id_config  integer not null references dt_config.object_configs (id) on delete cascade,
   id_variant integer not null references dt_config.change_variants (id) on delete cascade,
   primary key (id_config, id_variant)
);

create or replace function dt_config.fnUser() returns integer language sql stable as $$
   select nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
$$;

-- The variant ids of a list separated by commas that name variants.
create or replace function dt_config.fnVariants(p_stVariants text) returns setof integer language sql stable as $$
   select v.id from dt_config.change_variants v
   where v.id in (select trim(s)::integer from unnest(string_to_array(coalesce(p_stVariants, ''), ',')) s where trim(s) ~ '^[0-9]+$')
$$;

-- The current configuration of the session's user
create or replace function dt_config.prGetCurrentConfig(p_inParams integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id as "_ID_VARIANT", v.name as "_VARIANT_NAME", v.is_basic::integer as "_BASIC"
      from dt_config.current_config c join dt_config.change_variants v on v.id = c.id_variant
      where c.id_user = dt_config.fnUser() order by v.id;
   return cr;
end $$;
create or replace function dt_config.prGetCurrentConfigObjects(p_inParams integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.product as "_PRODUCT", i.id_state as "_ID_STATE",
             i.id_lock as "_ID_LOCK", i.access_level as "_ACCESSLEVEL"
      from dt_objects.version_info i
      where i.access_level > 0 and i.id in (select g.id_version from dt_config.current_config c
                                            join dt_config.change_variants v on v.id = c.id_variant
                                            join dt_config.change_groups g on g.id = v.id_group
                                            where c.id_user = dt_config.fnUser())
      order by i.id;
   return cr;
end $$;
create or replace function dt_config.prSetCurrentConfig(p_stVariants text) returns void language sql as $$
   insert into dt_config.current_config (id_user, id_variant) select dt_config.fnUser(), v from dt_config.fnVariants(p_stVariants) v
   on conflict do nothing
$$;
create or replace function dt_config.prClearCurrentConfig() returns void language sql as $$
   delete from dt_config.current_config where id_user = dt_config.fnUser()
$$;
create or replace function dt_config.prDelConfigVariant(p_inIdItem integer, p_inParams integer) returns void language sql as $$
   delete from dt_config.current_config where id_user = dt_config.fnUser() and id_variant = p_inIdItem
$$;
create or replace function dt_config.prUseCurrentConfig(p_biUse smallint) returns void language sql as $$
   insert into dt_config.user_settings (id_user, use_current_config) values (dt_config.fnUser(), p_biUse <> 0)
   on conflict (id_user) do update set use_current_config = excluded.use_current_config
$$;
create or replace function dt_config.prIsUseCurrentConfig(out p_inUse integer) language sql stable as $$
   select coalesce((select use_current_config::integer from dt_config.user_settings where id_user = dt_config.fnUser()), 0)
$$;

-- Change groups, their variants and the variants' links
create or replace function dt_config.prNewChangeGroup(p_inIdVersion integer, p_stName text, p_inGroupType integer,
   out p_inIdGroup integer) language sql as $$
   insert into dt_config.change_groups (id_version, name, group_type) values (p_inIdVersion, coalesce(p_stName, ''), p_inGroupType)
   returning id
$$;
-- p_inGroupType null keeps the group's type; p_biDel deletes the group with its variants.
create or replace function dt_config.prUpChangeGroup(p_inIdGroup integer, p_stName text, p_inGroupType integer, p_biDel smallint)
returns void language plpgsql as $$
begin
   if p_biDel <> 0 then
      delete from dt_config.change_groups where id = p_inIdGroup;
   else
      update dt_config.change_groups set name = coalesce(p_stName, ''), group_type = coalesce(p_inGroupType, group_type)
      where id = p_inIdGroup;
   end if;
end $$;
-- A variant with its first link (none when p_inIdLink is 0).
create or replace function dt_config.prNewChangeVariant(p_inIdGroup integer, p_stName text, p_inIdLink integer, p_biBasic smallint,
   out p_inIdVariant integer) language plpgsql as $$
begin
   insert into dt_config.change_variants (id_group, name, is_basic) values (p_inIdGroup, coalesce(p_stName, ''), p_biBasic <> 0)
   returning id into p_inIdVariant;
   if coalesce(p_inIdLink, 0) <> 0 then
      insert into dt_config.variant_links (id_variant, id_link) values (p_inIdVariant, p_inIdLink);
   end if;
end $$;
create or replace function dt_config.prUpChangeVariant(p_inIdVariant integer, p_stName text, p_biBasic smallint, p_biDel smallint)
returns void language plpgsql as $$
begin
   if p_biDel <> 0 then
      delete from dt_config.change_variants where id = p_inIdVariant;
   else
      update dt_config.change_variants set name = coalesce(p_stName, ''), is_basic = p_biBasic <> 0 where id = p_inIdVariant;
   end if;
end $$;
create or replace function dt_config.prAddMemberToChangeVariant(p_inIdVariant integer, p_inIdLink integer) returns void language sql as $$
   insert into dt_config.variant_links (id_variant, id_link) values (p_inIdVariant, p_inIdLink) on conflict do nothing
$$;
create or replace function dt_config.prCutMemberFromChangeVariant(p_inIdVariant integer, p_inIdLink integer) returns void language sql as $$
   delete from dt_config.variant_links where id_variant = p_inIdVariant and id_link = p_inIdLink
$$;
create or replace function dt_config.prGetChangeVariants(p_inIdGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id as "_ID_VARIANT", v.name as "_VARIANT_NAME", v.is_basic::integer as "_BASIC"
      from dt_config.change_variants v where v.id_group = p_inIdGroup order by v.id;
   return cr;
end $$;
create or replace function dt_config.prGetVariantsForLink(p_inIdLink integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select g.id as "_ID_GROUP", g.name as "_NAME_GROUP", v.id as "_ID_VARIANT", v.name as "_NAME_VARIANT", g.id_version as "_ID_VERSION"
      from dt_config.variant_links l join dt_config.change_variants v on v.id = l.id_variant
      join dt_config.change_groups g on g.id = v.id_group
      where l.id_link = p_inIdLink order by g.id, v.id;
   return cr;
end $$;
create or replace function dt_config.prGetObjectsForVariants(p_stVariants text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id as "_ID_VARIANT", g.id_version as "_ID_VERSION"
      from dt_config.change_variants v join dt_config.change_groups g on g.id = v.id_group
      where v.id in (select dt_config.fnVariants(p_stVariants)) order by v.id;
   return cr;
end $$;

-- The versions assigned to a change group
create or replace function dt_config.prSetChangeGroupForObj(p_inIdVersion integer, p_inIdGroup integer, p_biBasic smallint)
returns void language sql as $$
   insert into dt_config.group_objects (id_group, id_version, is_basic) values (p_inIdGroup, p_inIdVersion, p_biBasic <> 0)
   on conflict (id_group, id_version) do update set is_basic = excluded.is_basic
$$;
create or replace function dt_config.prDropChangeGroupForObj(p_inIdVersion integer, p_inIdGroup integer) returns void language sql as $$
   delete from dt_config.group_objects where id_group = p_inIdGroup and id_version = p_inIdVersion
$$;
create or replace function dt_config.prGetObjectsForChangeGroup(p_inIdGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.product as "_PRODUCT", i.version as "_VERSION", i.id_state as "_ID_STATE",
             i.id_lock as "_ID_LOCK", i.access_level as "_ACCESSLEVEL", o.is_basic::integer as "_BASIC"
      from dt_config.group_objects o join dt_objects.version_info i on i.id = o.id_version
      where o.id_group = p_inIdGroup and i.access_level > 0 order by i.id;
   return cr;
end $$;

-- The named configurations of a version
create or replace function dt_config.prGetObjectConfigList(p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select c.id as "_ID_CONFIG", c.id_version as "_ID_VERSION", c.name as "_NAME", c.ins_user as "_INS_USER", c.ins_date as "_INS_DATE"
      from dt_config.object_configs c where c.id_version = p_inIdVersion order by c.id;
   return cr;
end $$;
create or replace function dt_config.prCreateObjectConfig(p_inIdVersion integer, p_stName text, p_stVariants text,
   out p_inIdConfig integer) language plpgsql as $$
begin
   insert into dt_config.object_configs (id_version, name, ins_user) values (p_inIdVersion, coalesce(p_stName, ''), dt_config.fnUser())
   returning id into p_inIdConfig;
   insert into dt_config.object_config_variants (id_config, id_variant) select p_inIdConfig, v from dt_config.fnVariants(p_stVariants) v;
end $$;
create or replace function dt_config.prDropObjectConfig(p_inIdConfig integer) returns void language sql as $$
   delete from dt_config.object_configs where id = p_inIdConfig
$$;
create or replace function dt_config.prRenameObjectConfig(p_inIdConfig integer, p_stName text) returns void language sql as $$
   update dt_config.object_configs set name = coalesce(p_stName, '') where id = p_inIdConfig
$$;
create or replace function dt_config.prGetObjectConfig(p_inIdConfig integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select c.id as "_ID_CONFIG", c.name as "_NAME", c.ins_user as "_INS_USER", c.ins_date as "_INS_DATE", v.id as "_ID_VARIANT",
             v.name as "_VARIANT_NAME", v.is_basic::integer as "_BASIC"
      from dt_config.object_configs c join dt_config.object_config_variants cv on cv.id_config = c.id
      join dt_config.change_variants v on v.id = cv.id_variant
      where c.id = p_inIdConfig order by v.id;
   return cr;
end $$;
-- The configuration's variants are added to the current configuration.
create or replace function dt_config.prObjectConfigToCurrentConfig(p_inIdConfig integer) returns void language sql as $$
   insert into dt_config.current_config (id_user, id_variant)
   select dt_config.fnUser(), id_variant from dt_config.object_config_variants where id_config = p_inIdConfig
   on conflict do nothing
$$;
-- The configuration becomes the current configuration's variants.
create or replace function dt_config.prCurrentConfigToObjectConfig(p_inIdConfig integer) returns void language plpgsql as $$
begin
   delete from dt_config.object_config_variants where id_config = p_inIdConfig;
   insert into dt_config.object_config_variants (id_config, id_variant)
   select p_inIdConfig, id_variant from dt_config.current_config where id_user = dt_config.fnUser();
end $$;

-- The composition of a version under the current configuration, down to p_inLevel levels below it (0: all).
create or replace function dt_config.prGetConfigurableObjects(p_inIdVersion integer, p_inLevel integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive tree (id_version, id_parent, level, path) as (
         select p_inIdVersion, 0, 0, array[p_inIdVersion]
         union all
         select l.child_id, l.parent_id, t.level + 1, t.path || l.child_id
         from tree t join dt_objects.links l on l.parent_id = t.id_version
         where not l.child_id = any (t.path) and (coalesce(p_inLevel, 0) <= 0 or t.level < p_inLevel)
           and (not exists (select 1 from dt_config.variant_links m where m.id_link = l.id)
                or exists (select 1 from dt_config.variant_links m join dt_config.current_config c on c.id_variant = m.id_variant
                           where m.id_link = l.id and c.id_user = dt_config.fnUser())))
      select i.id as "_ID_VERSION", t.id_parent as "_ID_PARENT", i.id_type as "_ID_TYPE", i.product as "_PRODUCT", i.version as "_VERSION",
             i.id_state as "_ID_STATE", i.id_lock as "_ID_LOCK", i.access_level as "_ACCESSLEVEL", t.level as "_LEVEL"
      from tree t join dt_objects.version_info i on i.id = t.id_version
      where i.access_level > 0 order by t.level, t.id_parent, i.id;
   return cr;
end $$;
