-- The structures of versions as effectivities and rules configure them (MainSystem/EffectivitySystem.Structures.cs,
-- DbLoodsmanSession.EffectivityStructures.cs), over versions_effectivity.sql and the links of objects (import.sql,
-- objectwrite.sql). No structure types are kept (ConfigEffectivity makes none): each version has its base structure (type
-- 0), whose id and state are the version's; its occurrences are the version's links to its children (an occurrence's id is
-- its link's). An abs link (an abs occurrence) is a link placed in a structure: the path of links from the root version
-- down to it; it holds effectivities, attribute values and fixed versions of its own.
--
-- A rule selects versions: a version passes by the first rule string (component, by position) whose scope holds its type
-- (or an ancestor of it; an empty scope holds every type) and each of whose parameters holds for it: a version state (type
-- 0) the version's state, an effectivity attribute (type 1) a value of that attribute in the effectivities that speak for
-- the version (one value or a range "begin-end", compared as the attribute's type: numbers, dates DD.MM.YYYY, else text);
-- "any value" always holds, "no value" holds when there is none. The quick parameter values given ([type, name, value,
-- isAnyValue]) replace the values of the rule's quick-change parameters (a state whatever its name). The effectivities
-- that speak for a version at a place are those of its abs link, else of its link, else (not by exact structure: the call's
-- or the rule string's) the version's own; only those of the final product or of none. A rule that selects a single version
-- keeps the last passed one of each object, by creation (1), change (2) or number (3).
create table if not exists dt_effectivity.abs_links (
   id         serial primary key,
   path       integer[] not null unique,
   id_version integer not null
);
create table if not exists dt_effectivity.abs_link_effs (
   id_eff      integer primary key references dt_effectivity.effs (id) on delete cascade,
   id_abs_link integer not null references dt_effectivity.abs_links (id) on delete cascade,
   id_version  integer not null
);
create table if not exists dt_effectivity.abs_link_attr_values (
   id_abs_link integer not null references dt_effectivity.abs_links (id) on delete cascade,
   id_attr     integer not null references md_types.attributes (id) on delete cascade,
   value       text,
   content     bytea,
   unit        text,
   primary key (id_abs_link, id_attr)
);
create table if not exists dt_effectivity.fixed_abs_links (
   id_context  integer not null references dt_effectivity.fixed_contexts (id) on delete cascade,
   id_abs_link integer not null references dt_effectivity.abs_links (id) on delete cascade,
   id_version  integer not null,
   primary key (id_context, id_abs_link)
);

-- Structures and occurrences.

create or replace function dt_effectivity.prGetVersionStructures(p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_STRUCTURE_ID", 0 as "_STRUCTURE_TYPE_ID", '' as "_STRUCTURE_TYPE_NAME", i.id_state as "_STRUCTURE_STATE_ID",
                      1 as "_IS_BASE_STRUCTURE", i.access_level as "_ACCESSLEVEL"
               from dt_objects.version_info i where i.id = p_inIdVersion and i.access_level > 0;
   return cr;
end $$;

create or replace function dt_effectivity.prGetVersionStructure(p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select l.id as "_OCCURRENCE_ID", i.id_main as "_MAIN_ID", i.product as "_PRODUCT", i.product as "_ORIGINAL_PRODUCT",
                      i.id_type as "_TYPE_ID", i.type_name as "_TYPE_NAME", i.is_document as "_DOCUMENT", coalesce(l.id_link_type, 0) as "_LINK_TYPE_ID",
                      l.min_quantity as "_MIN_QUANTITY", l.max_quantity as "_MAX_QUANTITY", l.unit as "_ID_UNIT", l.unit as "_UNIT",
                      (select m.display from md_measures.measures m where m.guid = l.measure) as "_MEASURE", i.id as "_VERSION_ID"
               from dt_objects.links l join dt_objects.version_info i on i.id = l.child_id
               where l.parent_id = p_inIdVersion and dt_objects.fnAccessLevel(p_inIdVersion) > 0 and i.access_level > 0
               order by l.id;
   return cr;
end $$;

-- The states the structure (its version) may go to from its state.
create or replace function dt_effectivity.prGetStructureNextStates(p_inIdStructure integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select s.id as "_STATE_ID", s.name as "_STATE_NAME"
               from dt_objects.version_info i
               join md_types.state_transitions x on x.id_type = i.id_type and x.id_state = i.id_state
               join md_types.states s on s.id = x.id_next_state
               where i.id = p_inIdStructure and i.access_level > 0
               order by s.name;
   return cr;
end $$;

-- The effectivities of an occurrence (p_inIdLink) or of an abs occurrence (p_inIdLink 0) for each version, with whether each
-- attribute of its type has a value.
create or replace function dt_effectivity.prGetPlaceEffs(p_inIdLink integer, p_inIdAbsLink integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select e.id as "_EFF_ID", t.id as "_EFF_TYPE_ID", t.name as "_EFFNAME", coalesce(e.id_final_product, 0) as "_CONTEXT_ID",
                      x.id_version as "_VERSION_ID",
                      (not exists (select 1 from md_effectivity.eff_type_attrs ta where ta.id_eff_type = t.id
                                   and not exists (select 1 from dt_effectivity.eff_attr_values v where v.id_eff = e.id and v.id_attr = ta.id_attr)))::integer
                      as "_HAS_ALL_ATTRS"
               from (select l.id_eff, l.id_version from dt_effectivity.link_effs l where l.id_link = p_inIdLink and p_inIdLink <> 0
                     union all
                     select a.id_eff, a.id_version from dt_effectivity.abs_link_effs a where a.id_abs_link = p_inIdAbsLink and p_inIdLink = 0) x
               join dt_effectivity.effs e on e.id = x.id_eff
               join md_effectivity.eff_types t on t.id = e.id_eff_type
               order by x.id_version, t.name, e.id;
   return cr;
end $$;

-- Abs links.

-- The abs link of a path (comma-separated link ids from the root version down, each below the one before it): the one the
-- path has, else a new one.
create or replace function dt_effectivity.prAddAbsLink(p_stPath text, out p_result integer) language plpgsql as $$
declare
   v_path integer[] := string_to_array(p_stPath, ',')::integer[];
   v_bad integer := (select min(p.n) from unnest(v_path) with ordinality p(id, n) left join dt_objects.links l on l.id = p.id
                     where l.id is null or (p.n > 1 and l.parent_id is distinct from (select c.child_id from dt_objects.links c where c.id = v_path[p.n - 1])));
begin
   if v_bad is not null then raise exception 'Link % is not found or does not continue the path of the abs link', v_path[v_bad]; end if;
   select a.id into p_result from dt_effectivity.abs_links a where a.path = v_path;
   if p_result is null then
      insert into dt_effectivity.abs_links (path, id_version) select v_path, l.parent_id from dt_objects.links l where l.id = v_path[1]
      returning id into p_result;
   end if;
end $$;

create or replace function dt_effectivity.prDelAbsLink(p_inIdAbsLink integer) returns void language sql as $$
   delete from dt_effectivity.effs e using dt_effectivity.abs_link_effs a where a.id_eff = e.id and a.id_abs_link = p_inIdAbsLink;
   delete from dt_effectivity.abs_links where id = p_inIdAbsLink;
$$;

-- The abs links (abs occurrences) of a link: those whose path ends with it; the structure is the root version's.
create or replace function dt_effectivity.prGetAbsLinks(p_inIdLink integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ABS_LINK_ID", a.id as "_ABS_OCCURRENCE_ID", p_inIdLink as "_LINK_ID", a.id_version as "_VERSION_ID",
                      a.id_version as "_STRUCTURE_ID", array_to_string(a.path, ',') as "_PATH"
               from dt_effectivity.abs_links a where a.path[cardinality(a.path)] = p_inIdLink order by a.id;
   return cr;
end $$;

create or replace function dt_effectivity.prAddAbsLinkEff(p_inIdAbsLink integer, p_inIdEffType integer, p_inIdVersion integer, out p_result integer)
language plpgsql as $$
begin
   insert into dt_effectivity.effs (id_eff_type) values (p_inIdEffType) returning id into p_result;
   insert into dt_effectivity.abs_link_effs (id_eff, id_abs_link, id_version) values (p_result, p_inIdAbsLink, p_inIdVersion);
end $$;

create or replace function dt_effectivity.prDelAbsLinkEff(p_inIdEff integer) returns void language sql as $$
   delete from dt_effectivity.effs e where e.id = p_inIdEff and exists (select 1 from dt_effectivity.abs_link_effs a where a.id_eff = e.id)
$$;

create or replace function dt_effectivity.prGetAbsLinkEffs(p_inIdAbsLink integer, p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select e.id as "_EFF_ID", t.id as "_EFF_TYPE_ID", t.name as "_EFF_TYPE_NAME", coalesce(e.id_final_product, 0) as "_FINAL_PRODUCT_ID"
               from dt_effectivity.abs_link_effs a
               join dt_effectivity.effs e on e.id = a.id_eff
               join md_effectivity.eff_types t on t.id = e.id_eff_type
               where a.id_abs_link = p_inIdAbsLink and a.id_version = p_inIdVersion
               order by t.name, e.id;
   return cr;
end $$;

create or replace function dt_effectivity.prGetAbsLinkEffAttrValues(p_inIdAbsLink integer, p_inIdVersion integer, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for select e.id as "_EFF_ID", t.id as "_EFF_TYPE_ID", t.name as "_EFF_TYPE_NAME", a.id as "_ATTR_ID", a.name as "_ATTR_NAME",
                      a.attr_type::integer as "_ATTR_TYPE", v.value as "_ATTR_VALUE"
               from dt_effectivity.abs_link_effs x
               join dt_effectivity.effs e on e.id = x.id_eff
               join md_effectivity.eff_types t on t.id = e.id_eff_type
               join dt_effectivity.eff_attr_values v on v.id_eff = e.id
               join md_types.attributes a on a.id = v.id_attr
               where x.id_abs_link = p_inIdAbsLink and x.id_version = p_inIdVersion
               order by t.name, e.id, a.name;
   return cr;
end $$;

-- The value (or the content) of an attribute of an abs link, or its removal (p_biDelete).
create or replace function dt_effectivity.prSetAbsLinkAttrValue(p_inIdAbsLink integer, p_stAttrName text, p_stValue text, p_binContent bytea,
   p_stUnit text, p_biDelete smallint) returns void language plpgsql as $$
declare
   v_attr integer := (select a.id from md_types.attributes a where a.name = p_stAttrName);
begin
   if v_attr is null then raise exception 'Attribute "%" not found', p_stAttrName; end if;
   delete from dt_effectivity.abs_link_attr_values where id_abs_link = p_inIdAbsLink and id_attr = v_attr;
   if p_biDelete = 0 then
      insert into dt_effectivity.abs_link_attr_values (id_abs_link, id_attr, value, content, unit) values (p_inIdAbsLink, v_attr, p_stValue, p_binContent, p_stUnit);
   end if;
end $$;

-- The attribute values of an abs link (p_stAttrName null), or the one of an attribute with its content.
create or replace function dt_effectivity.prGetAbsLinkAttrValues(p_inIdAbsLink integer, p_stAttrName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ID", a.name as "_NAME", a.attr_type::integer as "_ATTRTYPE", a.is_system::integer as "_SYSTEM", v.value as "_VALUE",
                      v.unit as "_ID_UNIT", v.unit as "_UNIT", null::text as "_ID_MEASURE", null::text as "_MEASURE", v.value as "_BASE_VALUE",
                      v.content as "_IMAGE"
               from dt_effectivity.abs_link_attr_values v join md_types.attributes a on a.id = v.id_attr
               where v.id_abs_link = p_inIdAbsLink and (p_stAttrName is null or a.name = p_stAttrName)
               order by a.name;
   return cr;
end $$;

create or replace function dt_effectivity.prFixAbsLink(p_inIdContext integer, p_inIdAbsLink integer, p_inIdVersion integer) returns void language sql as $$
   insert into dt_effectivity.fixed_abs_links values (p_inIdContext, p_inIdAbsLink, p_inIdVersion)
   on conflict (id_context, id_abs_link) do update set id_version = excluded.id_version
$$;

create or replace function dt_effectivity.prUnfixAbsLink(p_inIdContext integer, p_inIdAbsLink integer) returns void language sql as $$
   delete from dt_effectivity.fixed_abs_links where id_context = p_inIdContext and id_abs_link = p_inIdAbsLink
$$;

-- The evaluation of rules.

create or replace function dt_effectivity.fnNumber(p_stValue text) returns numeric language sql immutable as $$
   select replace(regexp_replace(p_stValue, '\s', '', 'g'), ',', '.')::numeric
$$;

-- Whether a value of an effectivity attribute (one value or a range "begin-end") holds the parameter's value.
create or replace function dt_effectivity.fnValueHolds(p_inAttrType integer, p_stValue text, p_stParam text) returns boolean
language plpgsql immutable as $$
declare
   v_range text[] := coalesce(regexp_match(p_stValue, '^\s*(-?[^-]+?)\s*-\s*(-?[^-]+?)\s*$'), array[p_stValue, p_stValue]);
begin
   if trim(p_stValue) = trim(p_stParam) then return true; end if;
   if p_inAttrType in (1, 2) then
      return dt_effectivity.fnNumber(p_stParam) between dt_effectivity.fnNumber(v_range[1]) and dt_effectivity.fnNumber(v_range[2]);
   elsif p_inAttrType = 3 then
      return to_date(p_stParam, 'DD.MM.YYYY') between to_date(v_range[1], 'DD.MM.YYYY') and to_date(v_range[2], 'DD.MM.YYYY');
   end if;
   return trim(p_stParam) between trim(v_range[1]) and trim(v_range[2]);
exception when others then
   return false;
end $$;

-- The effectivities that speak for a version at a place (a link and its abs link; 0: none) in the final product (0: any).
create or replace function dt_effectivity.fnPlaceEffs(p_inIdVersion integer, p_inIdLink integer, p_inIdAbsLink integer, p_inIdFinal integer,
   p_biExact smallint) returns setof integer language sql stable as $$
   with x as (
      select 1 as k, a.id_eff from dt_effectivity.abs_link_effs a where a.id_abs_link = p_inIdAbsLink and a.id_version = p_inIdVersion
      union all
      select 2, l.id_eff from dt_effectivity.link_effs l where l.id_link = p_inIdLink and l.id_version = p_inIdVersion
      union all
      select 3, v.id_eff from dt_effectivity.version_effs v where v.id_version = p_inIdVersion and p_biExact = 0),
   c as (select x.* from x join dt_effectivity.effs e on e.id = x.id_eff
         where coalesce(p_inIdFinal, 0) = 0 or coalesce(e.id_final_product, 0) in (0, p_inIdFinal))
   select c.id_eff from c where c.k = (select min(k) from c)
$$;

create or replace function dt_effectivity.fnParamHolds(p_inParamType integer, p_stName text, p_stValue text, p_isAny boolean, p_isNo boolean,
   p_inIdVersion integer, p_effs integer[]) returns boolean language sql stable as $$
   select coalesce((select p_isAny or case
             when p_inParamType = 0 then case when p_isNo then coalesce(v.state, '') = '' else v.state = p_stValue end
             when p_isNo then not exists (select 1 from dt_effectivity.eff_attr_values x join md_types.attributes a on a.id = x.id_attr
                                          where x.id_eff = any(p_effs) and a.name = p_stName)
             else exists (select 1 from dt_effectivity.eff_attr_values x join md_types.attributes a on a.id = x.id_attr
                          where x.id_eff = any(p_effs) and a.name = p_stName and dt_effectivity.fnValueHolds(a.attr_type, x.value, p_stValue)) end
           from dt_objects.versions v where v.id = p_inIdVersion), false)
$$;

-- The rule string a version passes the rule by at a place; 0 when it does not pass.
create or replace function dt_effectivity.fnPassedBy(p_inIdRule integer, p_inIdVersion integer, p_inIdLink integer, p_inIdAbsLink integer,
   p_inIdFinal integer, p_biExact smallint, p_jsQuick jsonb) returns integer language sql stable as $$
   select coalesce((
      select c.id from dt_effectivity.rule_components c
      cross join lateral (select array(select dt_effectivity.fnPlaceEffs(p_inIdVersion, p_inIdLink, p_inIdAbsLink, p_inIdFinal,
                                                                         greatest(p_biExact, c.exact_structure))) as effs) e
      where c.id_rule = p_inIdRule
        and (not exists (select 1 from dt_effectivity.component_scope s where s.id_component = c.id)
             or exists (select 1 from dt_effectivity.component_scope s
                        join md_types.type_ancestors((select t.id from dt_objects.versions v join md_types.types t on t.name = v.type_name
                                                      where v.id = p_inIdVersion)) a on a.id = s.id_type
                        where s.id_component = c.id))
        and not exists (
           select 1 from dt_effectivity.component_params p
           left join dt_effectivity.rule_params r on r.id_rule = c.id_rule and r.param_type = p.param_type and r.param_name = p.param_name
           left join lateral (select j as q from jsonb_array_elements(coalesce(p_jsQuick, '[]')) j
                              where coalesce(r.is_quick_change, 0) <> 0 and (j->>0)::integer = p.param_type
                                and (p.param_type = 0 or j->>1 = p.param_name)
                              limit 1) q on true
           where p.id_component = c.id
             and not dt_effectivity.fnParamHolds(p.param_type, p.param_name, case when q.q is null then p.param_value else q.q->>2 end,
                                                 case when q.q is null then p.is_any_value <> 0 else coalesce((q.q->>3)::boolean, false) end,
                                                 q.q is null and p.is_no_value <> 0, p_inIdVersion, e.effs))
      order by c.position limit 1), 0)
$$;

-- The order of the last version when a rule selects a single one (p_inSingle: by creation 1, change 2, number 3).
create or replace function dt_effectivity.fnLastKey(p_inSingle integer, p_inIdVersion integer) returns text language sql stable as $$
   select case p_inSingle when 1 then to_char(v.date_of_create, 'YYYYMMDDHH24MISSUS') when 2 then to_char(v.date_modify, 'YYYYMMDDHH24MISSUS')
                          when 3 then lpad(v.version, 30, '0') end
   from dt_objects.versions v where v.id = p_inIdVersion
$$;

-- A layer of the dynamic structure of a version: its links (down: to its children by the down link types, none named: by
-- every type but the horizontal ones; up: to its parents by the up types; horizontal: to its children by those types) and
-- for each the versions of the linked object that the session's user sees and that are selected at that place (the path of
-- links down to the version and the link): the version fixed for the abs link (fixed by 2) or else for the link (1) in the
-- fixed context; with no rule the linked version; else those passing the rule. A link with none selected has one row of its
-- linked version, not passed.
create or replace function dt_effectivity.fnDynamicLayer(p_inIdVersion integer, p_inIdRule integer, p_inIdFinal integer, p_path integer[],
   p_jsQuick jsonb, p_inIdContext integer, p_stDown text, p_stUp text, p_stHorizontal text, p_biExact smallint)
returns table (id_link integer, direction integer, id_linked integer, id_version integer, id_fixed integer, fixed_by integer,
               rule_string integer, passed integer) language sql stable as $$
   with l as (
      select k.id, 0 as direction, k.child_id as linked from dt_objects.links k
      where k.parent_id = p_inIdVersion and dt_objects.fnLinkTypeIn(k.id_link_type, p_stDown)
        and not (coalesce(p_stHorizontal, '') <> '' and dt_objects.fnLinkTypeIn(k.id_link_type, p_stHorizontal))
      union all
      select k.id, 1, k.parent_id from dt_objects.links k
      where k.child_id = p_inIdVersion and coalesce(p_stUp, '') <> '' and dt_objects.fnLinkTypeIn(k.id_link_type, p_stUp)
      union all
      select k.id, 2, k.child_id from dt_objects.links k
      where k.parent_id = p_inIdVersion and coalesce(p_stHorizontal, '') <> '' and dt_objects.fnLinkTypeIn(k.id_link_type, p_stHorizontal)),
   p as (
      select l.*, a.id as id_abs, coalesce(fa.id_version, fl.id_version) as id_fixed,
             case when fa.id_version is not null then 2 when fl.id_version is not null then 1 else 0 end as fixed_by
      from l
      left join dt_effectivity.abs_links a on a.path = coalesce(p_path, '{}') || l.id
      left join dt_effectivity.fixed_abs_links fa on fa.id_context = p_inIdContext and fa.id_abs_link = a.id
      left join dt_effectivity.fixed_links fl on fl.id_context = p_inIdContext and fl.id_link = l.id),
   c as (
      select p.*, w.id as id_version,
             case when p.fixed_by > 0 then case when w.id = p.id_fixed then 0 end
                  when coalesce(p_inIdRule, 0) = 0 then case when w.id = p.linked then 0 end
                  else nullif(dt_effectivity.fnPassedBy(p_inIdRule, w.id, p.id, p.id_abs, p_inIdFinal, p_biExact, p_jsQuick), 0) end as rule_string
      from p join dt_objects.versions o on o.id = p.linked
      join dt_objects.versions w on w.type_name = o.type_name and w.product = o.product
      where dt_objects.fnAccessLevel(w.id) > 0),
   s as (
      select c.*, row_number() over (partition by c.id, c.direction
                                     order by dt_effectivity.fnLastKey(r.single_version, c.id_version) desc nulls last, c.id_version desc) as n,
             coalesce(r.single_version, 0) as single
      from c left join dt_effectivity.rules r on r.id = p_inIdRule and c.fixed_by = 0
      where c.rule_string is not null)
   select s.id, s.direction, s.linked, s.id_version, s.id_fixed, s.fixed_by, s.rule_string, 1 from s where s.single = 0 or s.n = 1
   union all
   select p.id, p.direction, p.linked, p.linked, p.id_fixed, p.fixed_by, 0, 0 from p
   where not exists (select 1 from s where s.id = p.id and s.direction = p.direction)
$$;

-- GetDynamicTree: the layer's rows with their versions and links (p_biOnlyPassed: the passed ones only).
create or replace function dt_effectivity.prGetDynamicTree(p_inIdVersion integer, p_inIdRule integer, p_inIdFinal integer, p_stPath text,
   p_jsQuick text, p_inIdContext integer, p_stDown text, p_stUp text, p_stHorizontal text, p_biExact smallint, p_biOnlyPassed smallint,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select y.id_link as "_LINK_ID", i.id_main as "_MAIN_ID", i.product as "_PRODUCT", i.id_type as "_TYPE_ID", i.type_name as "_TYPE_NAME",
                      i.is_document <> 0 as "_IS_DOCUMENT", i.id as "_VERSION_ID", i.id_state as "_ID_STATE", i.state as "_STATE_NAME",
                      i.version as "_VERSION", i.date_of_create as "_DATEOFCREATE", i.date_modify as "_MODIFIED", i.owner_id as "_OWNER_ID",
                      coalesce(l.id_link_type, 0) as "_LINK_TYPE_ID", coalesce(y.id_fixed, 0) as "_FIXED_VERSION_ID", y.id_linked as "_LINKED_VERSION_ID",
                      i.id_lock as "_ID_LOCK", i.access_level as "_ACCESSLEVEL", y.direction as "_LINK_DIRECTION", l.min_quantity as "_MIN_QUANTITY",
                      l.max_quantity as "_MAX_QUANTITY", l.measure as "_ID_MEASURE", l.unit as "_ID_UNIT", l.unit as "_UNIT",
                      (select m.display from md_measures.measures m where m.guid = l.measure) as "_MEASURE", i.guid as "_GUID",
                      y.passed <> 0 as "_PASSED", y.rule_string as "_RULE_STRING_ID", y.fixed_by as "_FIXED_BY"
               from dt_effectivity.fnDynamicLayer(p_inIdVersion, p_inIdRule, p_inIdFinal, string_to_array(p_stPath, ',')::integer[], p_jsQuick::jsonb,
                                                  p_inIdContext, p_stDown, p_stUp, p_stHorizontal, p_biExact) y
               join dt_objects.links l on l.id = y.id_link
               join dt_objects.version_info i on i.id = y.id_version
               where p_biOnlyPassed = 0 or y.passed <> 0
               order by y.direction, i.type_name, i.product, i.version;
   return cr;
end $$;

-- GetDynamicLinkedObjects: one row a link with its linked object and the versions selected (ids and numbers, comma-separated).
create or replace function dt_effectivity.prGetDynamicLinkedObjects(p_inIdVersion integer, p_inIdRule integer, p_inIdFinal integer, p_stPath text,
   p_jsQuick text, p_inIdContext integer, p_stDown text, p_stUp text, p_stHorizontal text, p_biExact smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      with y as (
         select y.id_link, y.direction, y.id_linked, max(y.fixed_by) as fixed_by, max(y.passed) as passed,
                min(y.rule_string) filter (where y.passed <> 0) as rule_string,
                string_agg(y.id_version::text, ',' order by y.id_version) filter (where y.passed <> 0) as ids,
                string_agg(w.version, ',' order by y.id_version) filter (where y.passed <> 0) as versions
         from dt_effectivity.fnDynamicLayer(p_inIdVersion, p_inIdRule, p_inIdFinal, string_to_array(p_stPath, ',')::integer[], p_jsQuick::jsonb,
                                            p_inIdContext, p_stDown, p_stUp, p_stHorizontal, p_biExact) y
         join dt_objects.versions w on w.id = y.id_version
         group by y.id_link, y.direction, y.id_linked)
      select y.id_link as "_LINK_ID", i.id_main as "_MAIN_ID", i.product as "_PRODUCT", i.id_type as "_TYPE_ID", i.type_name as "_TYPE_NAME",
             i.is_document as "_IS_DOCUMENT", coalesce(y.ids, '') as "_ID_VERSIONS", i.id_state as "_ID_STATE", i.state as "_STATE_NAME",
             coalesce(y.versions, '') as "_VERSIONS", i.date_of_create as "_DATEOFCREATE", i.date_modify as "_MODIFIED", i.owner_id as "_OWNER_ID",
             coalesce(l.id_link_type, 0) as "_LINK_TYPE_ID", y.id_linked as "_LINKED_VERSION_ID", i.id_lock as "_ID_LOCK", i.access_level as "_ACCESSLEVEL",
             null::integer as "_LINK_ORDER", y.direction as "_LINK_DIRECTION", l.min_quantity as "_MIN_QUANTITY", l.max_quantity as "_MAX_QUANTITY",
             l.measure as "_ID_MEASURE", l.unit as "_ID_UNIT", l.unit as "_UNIT", (select m.display from md_measures.measures m where m.guid = l.measure) as "_MEASURE",
             coalesce(y.rule_string, 0) as "_RULE_STRING_ID", y.fixed_by as "_FIXED_BY", y.passed as "_PASSED_VERSIONS", '' as "_OBJECT_LOCATION"
      from y join dt_objects.links l on l.id = y.id_link join dt_objects.version_info i on i.id = y.id_linked
      order by y.direction, i.type_name, i.product;
   return cr;
end $$;

-- The root of GetDynamicFullTree for the session (p_jsQuick: the quick parameter values), read by prGetDynamicTreeThrough.
create or replace function dt_effectivity.prSetDynamicTreeRoot(p_inIdVersion integer, p_inIdRule integer, p_inIdFinal integer, p_jsQuick text,
   p_biIncludeRoot smallint, p_biOnlyPassed smallint) returns void language plpgsql as $$
begin
   create temporary table if not exists tmpDynamicTreeRoot (id_version integer, id_rule integer, id_final integer, quick jsonb,
      include_root smallint, only_passed smallint) on commit preserve rows;
   delete from tmpDynamicTreeRoot;
   insert into tmpDynamicTreeRoot values (p_inIdVersion, p_inIdRule, p_inIdFinal, p_jsQuick::jsonb, p_biIncludeRoot, p_biOnlyPassed);
end $$;

-- GetDynamicFullTree: every level of the dynamic structure below the root, following the selected versions down by the
-- link types (none: every type); the root's row first when asked, the versions not passed as leaves unless only passed ones
-- are asked. No configuration objects are kept.
create or replace function dt_effectivity.prGetDynamicTreeThrough(p_biExactStructure smallint, p_stLinkTypes text, p_biUseConf smallint,
   p_inIdVersionConf integer, p_inIdLock integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   r record;
begin
   if p_biUseConf <> 0 then raise exception 'Configuration object % is not found', p_inIdVersionConf; end if;
   select * into r from tmpDynamicTreeRoot;
   open cr for
      with recursive t(id_link, id_parent, id_child, id_linked, id_fixed, direction, passed, path) as (
         select 0, 0, r.id_version, r.id_version, 0, 0, 1, '{}'::integer[]
         union all
         select y.id_link, t.id_child, y.id_version, y.id_linked, y.id_fixed, y.direction, y.passed, t.path || y.id_link
         from t cross join lateral dt_effectivity.fnDynamicLayer(t.id_child, r.id_rule, r.id_final, t.path, r.quick, 0, p_stLinkTypes, '', '',
                                                                p_biExactStructure) y
         where t.passed <> 0 and not y.id_link = any(t.path))
      select t.id_link as "_LINK_ID", t.id_parent as "_PARENT_ID", t.id_child as "_CHILD_ID", i.id_main as "_MAIN_ID", i.product as "_PRODUCT",
             i.id_type as "_TYPE_ID", i.type_name as "_TYPE_NAME", i.id_state as "_STATE_ID", i.state as "_STATE_NAME", i.version as "_VERSION",
             i.date_of_create as "_DATEOFCREATE", i.date_modify as "_MODIFIED", coalesce(l.id_link_type, 0) as "_LINK_TYPE_ID",
             coalesce(t.id_fixed, 0) as "_FIXED_VERSION_ID", t.id_linked as "_LINKED_VERSION_ID", t.direction as "_LINK_DIRECTION"
      from t join dt_objects.version_info i on i.id = t.id_child left join dt_objects.links l on l.id = t.id_link
      where (t.id_link <> 0 or r.include_root <> 0) and (t.passed <> 0 or r.only_passed = 0)
      order by t.path;
   return cr;
end $$;

-- CheckObjectByEffRule(WithRootVersion): the versions of the objects of the type (none: any) whose product matches the mask
-- (* any characters, ? one) that pass the rule in the context (the final product), with the rule string; with a root version
-- only the objects standing in its structure (below it by every link type), each judged at the places where it stands.
create or replace function dt_effectivity.prCheckObjectByEffRule(p_stType text, p_stProduct text, p_inIdRule integer, p_inIdContext integer,
   p_jsQuick text, p_inIdRoot integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive t(id_link, child, path) as (
         select l.id, l.child_id, array[l.id] from dt_objects.links l where l.parent_id = p_inIdRoot
         union all
         select l.id, l.child_id, t.path || l.id from t join dt_objects.links l on l.parent_id = t.child where not l.id = any(t.path)),
      places as (
         select t.id_link, coalesce(a.id, 0) as id_abs, o.type_name, o.product
         from t join dt_objects.versions o on o.id = t.child left join dt_effectivity.abs_links a on a.path = t.path
         union all
         select 0, 0, null, null where coalesce(p_inIdRoot, 0) = 0),
      c as (
         select v.id, v.type_name, v.product,
                (select min(nullif(dt_effectivity.fnPassedBy(p_inIdRule, v.id, x.id_link, x.id_abs, p_inIdContext, 0::smallint, p_jsQuick::jsonb), 0))
                 from places x where x.type_name is null or (x.type_name = v.type_name and x.product = v.product)) as rule_string
         from dt_objects.versions v
         where (coalesce(p_stType, '') = '' or v.type_name = p_stType)
           and v.product like replace(replace(coalesce(nullif(p_stProduct, ''), '*'), '*', '%'), '?', '_')
           and dt_objects.fnAccessLevel(v.id) > 0),
      s as (
         select c.*, row_number() over (partition by c.type_name, c.product
                                        order by dt_effectivity.fnLastKey(r.single_version, c.id) desc nulls last, c.id desc) as n,
                coalesce(r.single_version, 0) as single
         from c left join dt_effectivity.rules r on r.id = p_inIdRule
         where c.rule_string is not null)
      select s.id as "_VERSION_ID", s.rule_string as "_RULE_STRING_ID" from s where s.single = 0 or s.n = 1 order by s.id;
   return cr;
end $$;
