-- The measures (kinds of physical quantity) of the database (DbLoodsmanSession.Measures.cs), each named by its
-- code in the MDM classifier of units, and the measures of attributes and of links between types, one of them
-- the default, each with its default unit (a unit's code in that classifier); a type, or a link between
-- types, may override an attribute's default unit. Booleans come as smallint (0 or 1), as DbSession sends them.
create schema if not exists md_measures;

create table if not exists md_measures.measures (
   id      serial primary key,
   guid    text not null unique,
   display text not null
);
create table if not exists md_measures.attr_measures (
   id_attr           integer not null references md_types.attributes (id) on delete cascade,
   id_measure        integer not null references md_measures.measures (id) on delete cascade,
   is_default        smallint not null default 0,
   default_unit_code text,
   primary key (id_attr, id_measure)
);
create table if not exists md_measures.link_measures (
   id_type_link      integer not null references md_types.type_links (id) on delete cascade,
   id_measure        integer not null references md_measures.measures (id) on delete cascade,
   is_default        smallint not null default 0,
   default_unit_code text,
   primary key (id_type_link, id_measure)
);
create table if not exists md_measures.type_attr_units (
   id_type           integer not null references md_types.types (id) on delete cascade,
   id_attr           integer not null references md_types.attributes (id) on delete cascade,
   id_measure        integer not null references md_measures.measures (id) on delete cascade,
   default_unit_code text,
   primary key (id_type, id_attr, id_measure)
);
create table if not exists md_measures.type_link_attr_units (
   id_type_link      integer not null references md_types.type_links (id) on delete cascade,
   id_attr           integer not null references md_types.attributes (id) on delete cascade,
   id_measure        integer not null references md_measures.measures (id) on delete cascade,
   default_unit_code text,
   primary key (id_type_link, id_attr, id_measure)
);

create or replace function md_measures.measure_id(p_guid text) returns integer language plpgsql stable as $$
declare
   v_id integer := (select id from md_measures.measures where guid = p_guid);
begin
   if v_id is null then raise exception 'Measure "%" not found', p_guid; end if;
   return v_id;
end $$;

create or replace function md_measures.attr_id(p_name text) returns integer language plpgsql stable as $$
declare
   v_id integer := (select id from md_types.attributes where name = p_name);
begin
   if v_id is null then raise exception 'Attribute "%" not found', p_name; end if;
   return v_id;
end $$;

create or replace function md_measures.type_link_id(p_parent text, p_child text, p_link text) returns integer language plpgsql stable as $$
declare
   v_id integer := (select l.id from md_types.type_links l
                    join md_types.types p on p.id = l.id_parent_type and p.name = p_parent
                    join md_types.types c on c.id = l.id_child_type and c.name = p_child
                    join md_types.link_types t on t.id = l.id_link_type and t.name = p_link);
begin
   if v_id is null then raise exception 'Link "%" between "%" and "%" not found', p_link, p_parent, p_child; end if;
   return v_id;
end $$;

create or replace function md_measures.prAddMeasure(p_guid text, p_display text) returns void language sql as $$
   insert into md_measures.measures (guid, display) values (p_guid, p_display)
$$;

create or replace function md_measures.prEditMeasure(p_guid text, p_display text, p_id integer) returns void language sql as $$
   update md_measures.measures set guid = p_guid, display = p_display where id = p_id
$$;

create or replace function md_measures.prDelMeasure(p_id integer) returns void language sql as $$
   delete from md_measures.measures where id = p_id
$$;

create or replace function md_measures.prGetMeasures(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", guid as "_GUID", display as "_DISPLAY" from md_measures.measures order by display;
   return cr;
end $$;

-- A measure given as the default takes that mark from the attribute's other measures.
create or replace function md_measures.prAddAttrMeasurement(p_attr text, p_measure text, p_default integer) returns void language plpgsql as $$
declare
   v_attr integer := md_measures.attr_id(p_attr);
   v_measure integer := md_measures.measure_id(p_measure);
begin
   if p_default <> 0 then
      update md_measures.attr_measures set is_default = 0 where id_attr = v_attr;
   end if;
   insert into md_measures.attr_measures (id_attr, id_measure, is_default) values (v_attr, v_measure, p_default)
   on conflict (id_attr, id_measure) do update set is_default = excluded.is_default;
end $$;

create or replace function md_measures.prDelAttrMeasurement(p_attr text, p_measure text) returns void language sql as $$
   delete from md_measures.attr_measures where id_attr = md_measures.attr_id(p_attr) and id_measure = md_measures.measure_id(p_measure)
$$;

create or replace function md_measures.prAddLinkMeasurement(p_parent text, p_child text, p_link text, p_measure text, p_default integer) returns void language plpgsql as $$
declare
   v_link integer := md_measures.type_link_id(p_parent, p_child, p_link);
   v_measure integer := md_measures.measure_id(p_measure);
begin
   if p_default <> 0 then
      update md_measures.link_measures set is_default = 0 where id_type_link = v_link;
   end if;
   insert into md_measures.link_measures (id_type_link, id_measure, is_default) values (v_link, v_measure, p_default)
   on conflict (id_type_link, id_measure) do update set is_default = excluded.is_default;
end $$;

create or replace function md_measures.prDelLinkMeasurement(p_parent text, p_child text, p_link text, p_measure text) returns void language sql as $$
   delete from md_measures.link_measures
   where id_type_link = md_measures.type_link_id(p_parent, p_child, p_link) and id_measure = md_measures.measure_id(p_measure)
$$;

create or replace function md_measures.prGetAttrEntitys(p_idAttr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select m.id as "_ID", m.guid as "_ID_MEASURE", m.display as "_NAME", x.is_default as "_DEFAULT", x.default_unit_code as "_DEFAULT_UNIT_CODE"
               from md_measures.attr_measures x join md_measures.measures m on m.id = x.id_measure
               where x.id_attr = p_idAttr order by m.display;
   return cr;
end $$;

create or replace function md_measures.prGetTypeTypeEntitys(p_idParent integer, p_idChild integer, p_linkName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select m.guid as "_ID_MEASURE", m.display as "_NAME", x.is_default as "_DEFAULT", x.default_unit_code as "_DEFAULT_UNIT_CODE"
               from md_measures.link_measures x
               join md_measures.measures m on m.id = x.id_measure
               join md_types.type_links l on l.id = x.id_type_link
               join md_types.link_types t on t.id = l.id_link_type
               where l.id_parent_type = p_idParent and l.id_child_type = p_idChild and t.name = p_linkName
               order by m.display;
   return cr;
end $$;

create or replace function md_measures.prSetAttrMeasurementDefaultUnit(p_attr text, p_measure text, p_unit text) returns void language sql as $$
   update md_measures.attr_measures set default_unit_code = p_unit
   where id_attr = md_measures.attr_id(p_attr) and id_measure = md_measures.measure_id(p_measure)
$$;

create or replace function md_measures.prSetLinkMeasurementDefaultUnit(p_parent text, p_child text, p_link text, p_measure text, p_unit text) returns void language sql as $$
   update md_measures.link_measures set default_unit_code = p_unit
   where id_type_link = md_measures.type_link_id(p_parent, p_child, p_link) and id_measure = md_measures.measure_id(p_measure)
$$;

create or replace function md_measures.prSetOverrideTypeAndAttributeMeasurementDefaultUnit(p_type text, p_attr text, p_measure text, p_unit text) returns void language plpgsql as $$
declare
   v_type integer := (select id from md_types.types where name = p_type);
begin
   if v_type is null then raise exception 'Type "%" not found', p_type; end if;
   insert into md_measures.type_attr_units (id_type, id_attr, id_measure, default_unit_code)
   values (v_type, md_measures.attr_id(p_attr), md_measures.measure_id(p_measure), p_unit)
   on conflict (id_type, id_attr, id_measure) do update set default_unit_code = excluded.default_unit_code;
end $$;

create or replace function md_measures.prSetOverrideTypesLinkAttrMeasurementDefaultUnit(p_typeAndTypeId integer, p_attr text, p_measure text, p_unit text) returns void language sql as $$
   insert into md_measures.type_link_attr_units (id_type_link, id_attr, id_measure, default_unit_code)
   values (p_typeAndTypeId, md_measures.attr_id(p_attr), md_measures.measure_id(p_measure), p_unit)
   on conflict (id_type_link, id_attr, id_measure) do update set default_unit_code = excluded.default_unit_code
$$;
