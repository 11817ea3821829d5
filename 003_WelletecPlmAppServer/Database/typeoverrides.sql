-- What a type overrides of its attributes, and a link between types of the attributes of its links
-- (ConfigServer/ConfMetaDataSystem, DbLoodsmanSession.ConfMetaDataExt.cs): the default value, the list, whether only
-- the list's items may be given and the description; and the measures, one of them the default, in place of the
-- attribute's own (md_measures.attr_measures): the rows of type_measures.sql's type_attr_units and
-- type_link_attr_units, which keep the default unit of each. Without an override an attribute answers its own
-- (_ISOVERRIDE false). Booleans come as smallint (0 or 1), as DbSession sends them.
create table if not exists md_types.type_attr_overrides (
   id_type         integer not null references md_types.types (id) on delete cascade,
   id_attr         integer not null references md_types.attributes (id) on delete cascade,
   default_value   text,
   list_value      text,
   only_list_items smallint not null default 0,
   description     text,
   primary key (id_type, id_attr)
);
create table if not exists md_types.type_link_attr_overrides (
   id_type_link    integer not null references md_types.type_links (id) on delete cascade,
   id_attr         integer not null references md_types.attributes (id) on delete cascade,
   default_value   text,
   list_value      text,
   only_list_items smallint not null default 0,
   description     text,
   primary key (id_type_link, id_attr)
);
alter table md_measures.type_attr_units add column if not exists is_default smallint not null default 0;
alter table md_measures.type_link_attr_units add column if not exists is_default smallint not null default 0;

-- p_delete 1 drops the override.
create or replace function md_conf.prSetOverrideTypeAndAttribute(p_type text, p_attr text, p_default text, p_list text,
   p_onlyListItems smallint, p_description text, p_delete smallint) returns void language plpgsql as $$
declare v_type integer := md_conf.type_id(p_type); v_attr integer := md_conf.type_attr_id(p_type, p_attr);
begin
   if p_delete <> 0 then
      delete from md_types.type_attr_overrides where id_type = v_type and id_attr = v_attr;
      if not found then raise exception 'Атрибут [%] типа [%] не переопределён.', p_attr, p_type; end if;
   else
      insert into md_types.type_attr_overrides values (v_type, v_attr, p_default, p_list, p_onlyListItems, p_description)
      on conflict (id_type, id_attr) do update set default_value = excluded.default_value, list_value = excluded.list_value,
         only_list_items = excluded.only_list_items, description = excluded.description;
   end if;
end $$;

create or replace function md_conf.prGetOverrideTypeAndAttribute(p_type text, p_attr text, cr refcursor) returns refcursor language plpgsql as $$
declare v_type integer := md_conf.type_id(p_type); v_attr integer := md_conf.type_attr_id(p_type, p_attr);
begin
   open cr for
      select (select x.id from md_types.type_ancestors(v_type) y join md_types.type_attrs x on x.id_type = y.id and x.id_attr = v_attr
              order by y.depth limit 1) as "_TYPEANDATTRID", v_type as "_TYPEID", p_type as "_TYPENAME", a.id as "_ATTRID",
             a.name as "_ATTRNAME", o.id_type is not null as "_ISOVERRIDE",
             case when o.id_type is null then a.default_value else o.default_value end as "_DEFAULT",
             case when o.id_type is null then a.list_value else o.list_value end as "_LIST",
             coalesce(o.only_list_items, a.only_list_items)::smallint as "_ONLYLISTITEMS",
             case when o.id_type is null then a.description else o.description end as "_DESCRIPTION"
      from md_types.attributes a left join md_types.type_attr_overrides o on o.id_type = v_type and o.id_attr = a.id
      where a.id = v_attr;
   return cr;
end $$;

create or replace function md_conf.prSetOverrideTypesAndLinkAttrs(p_idTypeLink integer, p_attr text, p_default text, p_list text,
   p_onlyListItems smallint, p_description text, p_delete smallint) returns void language plpgsql as $$
declare v_attr integer := md_conf.type_link_attr_id(p_idTypeLink, p_attr);
begin
   if p_delete <> 0 then
      delete from md_types.type_link_attr_overrides where id_type_link = p_idTypeLink and id_attr = v_attr;
      if not found then raise exception 'Атрибут [%] связи типов % не переопределён.', p_attr, p_idTypeLink; end if;
   else
      insert into md_types.type_link_attr_overrides values (p_idTypeLink, v_attr, p_default, p_list, p_onlyListItems, p_description)
      on conflict (id_type_link, id_attr) do update set default_value = excluded.default_value, list_value = excluded.list_value,
         only_list_items = excluded.only_list_items, description = excluded.description;
   end if;
end $$;

create or replace function md_conf.prGetOverrideTypeAndLinkAttr(p_idTypeLink integer, p_attr text, cr refcursor) returns refcursor
language plpgsql as $$
declare v_attr integer := md_conf.type_link_attr_id(p_idTypeLink, p_attr);
begin
   open cr for
      select tl.id as "_TYPEANDTYPEID", a.id as "_ATTRID", a.name as "_ATTRNAME", x.id as "_TYPESANDLINKATTRID",
             o.id_type_link is not null as "_ISOVERRIDE",
             case when o.id_type_link is null then a.default_value else o.default_value end as "_DEFAULT",
             case when o.id_type_link is null then a.list_value else o.list_value end as "_LIST",
             coalesce(o.only_list_items, a.only_list_items)::smallint as "_ONLYLISTITEMS",
             case when o.id_type_link is null then a.description else o.description end as "_DESCRIPTION"
      from md_types.type_links tl
      join md_types.type_link_attrs x on x.id_parent_type = tl.id_parent_type and x.id_child_type = tl.id_child_type
         and x.id_link_type = tl.id_link_type and x.id_attr = v_attr
      join md_types.attributes a on a.id = v_attr
      left join md_types.type_link_attr_overrides o on o.id_type_link = tl.id and o.id_attr = v_attr
      where tl.id = p_idTypeLink;
   return cr;
end $$;

-- The measure of an attribute a type (p_idTypeLink null) or a link between types overrides: added (p_delete 0; the
-- default takes that mark from the others) or dropped (1).
create or replace function md_conf.prSetOverrideMeasurement(p_type text, p_idTypeLink integer, p_attr text, p_measure text,
   p_default smallint, p_delete smallint) returns void language plpgsql as $$
declare
   v_type integer := case when p_idTypeLink is null then md_conf.type_id(p_type) end;
   v_attr integer := case when p_idTypeLink is null then md_conf.type_attr_id(p_type, p_attr) else md_conf.type_link_attr_id(p_idTypeLink, p_attr) end;
   v_measure integer := md_measures.measure_id(p_measure);
begin
   if p_delete = 0 and p_default <> 0 then
      update md_measures.type_attr_units set is_default = 0 where id_type = v_type and id_attr = v_attr;
      update md_measures.type_link_attr_units set is_default = 0 where id_type_link = p_idTypeLink and id_attr = v_attr;
   end if;
   if p_delete <> 0 and p_idTypeLink is null then
      delete from md_measures.type_attr_units where id_type = v_type and id_attr = v_attr and id_measure = v_measure;
   elsif p_delete <> 0 then
      delete from md_measures.type_link_attr_units where id_type_link = p_idTypeLink and id_attr = v_attr and id_measure = v_measure;
   elsif p_idTypeLink is null then
      insert into md_measures.type_attr_units (id_type, id_attr, id_measure, is_default) values (v_type, v_attr, v_measure, p_default)
      on conflict (id_type, id_attr, id_measure) do update set is_default = excluded.is_default;
   else
      insert into md_measures.type_link_attr_units (id_type_link, id_attr, id_measure, is_default) values (p_idTypeLink, v_attr, v_measure, p_default)
      on conflict (id_type_link, id_attr, id_measure) do update set is_default = excluded.is_default;
   end if;
   if not found then raise exception 'Величина [%] атрибута [%] не переопределена.', p_measure, p_attr; end if;
end $$;

-- The measures of the attribute of the type (p_idTypeLink null) or of the link between types: those overridden, else the
-- attribute's own.
create or replace function md_conf.prGetOverrideMeasurement(p_type text, p_idTypeLink integer, p_attr text, cr refcursor)
returns refcursor language plpgsql as $$
declare
   v_type integer := case when p_idTypeLink is null then md_conf.type_id(p_type) end;
   v_attr integer := case when p_idTypeLink is null then md_conf.type_attr_id(p_type, p_attr) else md_conf.type_link_attr_id(p_idTypeLink, p_attr) end;
begin
   open cr for
      with o as (select id_measure, is_default, default_unit_code from md_measures.type_attr_units where id_type = v_type and id_attr = v_attr
                 union all
                 select id_measure, is_default, default_unit_code from md_measures.type_link_attr_units
                 where id_type_link = p_idTypeLink and id_attr = v_attr),
           m as (select id_measure, is_default, default_unit_code, true as is_override from o
                 union all
                 select id_measure, is_default, default_unit_code, false from md_measures.attr_measures
                 where id_attr = v_attr and not exists (select 1 from o))
      select p_type as "_TYPENAME", p_idTypeLink as "_TYPEANDTYPEID", a.id as "_ATTRID", a.name as "_ATTRNAME",
             (select x.id from md_types.type_links tl join md_types.type_link_attrs x on x.id_parent_type = tl.id_parent_type
              and x.id_child_type = tl.id_child_type and x.id_link_type = tl.id_link_type and x.id_attr = v_attr
              where tl.id = p_idTypeLink) as "_TYPESANDLINKATTRID",
             m.is_override as "_ISOVERRIDE", ms.id as "_IDMEASURE", ms.guid as "_CODEMEASURE", ms.display as "_NAMEMEASURE",
             m.is_default <> 0 as "_DEFAULTMEASURE", m.default_unit_code as "_DEFAULT_UNIT_CODE"
      from m join md_measures.measures ms on ms.id = m.id_measure join md_types.attributes a on a.id = v_attr
      order by ms.display;
   return cr;
end $$;
