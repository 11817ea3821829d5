-- The effectivities (applicability) of object versions and of links (MainSystem/EffectivitySystem,
-- DbLoodsmanSession.VersionsEffectivity.cs): an effectivity is of an effectivity type (type_effectivity.sql), may name a
-- final product (a version: its context) and holds values of its type's attributes. Versions are bound to it; a link
-- effectivity is an effectivity of one link (dt_objects.links) seen from a version. Effectivity rules are kept as data:
-- their components (position, exact structure, scope of types, the scope of documents) and the parameters the components
-- set (type 0: the version state, 1: an effectivity attribute), with the rule's quick-change flag and default per parameter.
-- A rule is common or the own rule of its owner (the session's user). Booleans come as smallint (0 or 1), as DbSession
-- sends them. The versions and links are named by their ids (no foreign keys: the import truncates them).
create schema if not exists dt_effectivity;

create table if not exists dt_effectivity.effs (
   id               serial primary key,
   id_eff_type      integer not null references md_effectivity.eff_types (id) on delete cascade,
   id_final_product integer
);
create table if not exists dt_effectivity.version_effs (
   id_eff     integer not null references dt_effectivity.effs (id) on delete cascade,
   id_version integer not null,
   primary key (id_eff, id_version)
);
create table if not exists dt_effectivity.link_effs (
   id_eff     integer primary key references dt_effectivity.effs (id) on delete cascade,
   id_link    integer not null,
   id_version integer not null
);
create table if not exists dt_effectivity.eff_attr_values (
   id_eff  integer not null references dt_effectivity.effs (id) on delete cascade,
   id_attr integer not null references md_types.attributes (id) on delete cascade,
   value   text,
   primary key (id_eff, id_attr)
);

create table if not exists dt_effectivity.rules (
   id             serial primary key,
   name           text not null,
   single_version integer not null default 0,
   id_owner       integer
);
create table if not exists dt_effectivity.rule_components (
   id              serial primary key,
   id_rule         integer not null references dt_effectivity.rules (id) on delete cascade,
   position        integer not null,
   type_doc_scope  integer not null default 0,
   exact_structure smallint not null default 0
);
create table if not exists dt_effectivity.component_scope (
   id_component integer not null references dt_effectivity.rule_components (id) on delete cascade,
   id_type      integer not null references md_types.types (id) on delete cascade,
   primary key (id_component, id_type)
);
create table if not exists dt_effectivity.component_params (
   id_component integer not null references dt_effectivity.rule_components (id) on delete cascade,
   param_type   integer not null,
   param_name   text not null,
   param_value  text,
   is_any_value smallint not null default 0,
   is_no_value  smallint not null default 0,
   primary key (id_component, param_type, param_name)
);
create table if not exists dt_effectivity.rule_params (
   id_rule            integer not null references dt_effectivity.rules (id) on delete cascade,
   param_type         integer not null,
   param_name         text not null,
   is_quick_change    smallint not null default 0,
   default_value_type integer not null default 0,
   default_value      text,
   primary key (id_rule, param_type, param_name)
);

-- Versions and effectivities.

create or replace function dt_effectivity.prAddVersionEff(p_inIdVersion integer, p_inIdEffType integer, out p_result integer)
language plpgsql as $$
begin
   insert into dt_effectivity.effs (id_eff_type) values (p_inIdEffType) returning id into p_result;
   insert into dt_effectivity.version_effs (id_eff, id_version) values (p_result, p_inIdVersion);
end $$;

create or replace function dt_effectivity.prAddVersionToEff(p_inIdVersion integer, p_inIdEff integer, out p_result integer)
language plpgsql as $$
begin
   insert into dt_effectivity.version_effs (id_eff, id_version) values (p_inIdEff, p_inIdVersion) on conflict do nothing;
   p_result := p_inIdEff;
end $$;

-- The effectivity goes when its last version leaves it.
create or replace function dt_effectivity.prDelVersionEff(p_inIdVersion integer, p_inIdEff integer) returns void language plpgsql as $$
begin
   delete from dt_effectivity.version_effs where id_eff = p_inIdEff and id_version = p_inIdVersion;
   delete from dt_effectivity.effs e where e.id = p_inIdEff
      and not exists (select 1 from dt_effectivity.version_effs x where x.id_eff = e.id)
      and not exists (select 1 from dt_effectivity.link_effs l where l.id_eff = e.id);
end $$;

create or replace function dt_effectivity.prGetVersionEff(p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select e.id as "_EFF_ID", t.id as "_EFF_TYPE_ID", t.name as "_EFF_TYPE_NAME", coalesce(e.id_final_product, 0) as "_FINAL_PRODUCT_ID"
               from dt_effectivity.version_effs x
               join dt_effectivity.effs e on e.id = x.id_eff
               join md_effectivity.eff_types t on t.id = e.id_eff_type
               where x.id_version = p_inIdVersion
               order by t.name, e.id;
   return cr;
end $$;

create or replace function dt_effectivity.prGetEffVersions(p_inIdEff integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_VERSION_ID", i.id_type as "_TYPE_ID", i.id_state as "_STATE_ID", i.product as "_PRODUCT",
                      i.version as "_VERSION", i.access_level as "_ACCESSLEVEL"
               from dt_effectivity.version_effs x
               join dt_objects.version_info i on i.id = x.id_version
               where x.id_eff = p_inIdEff
               order by i.product, i.version;
   return cr;
end $$;

-- The context (final product) of an effectivity of a version or of a link.
create or replace function dt_effectivity.prSetEffFinalProduct(p_inIdEff integer, p_inIdVersion integer) returns void language sql as $$
   update dt_effectivity.effs set id_final_product = nullif(p_inIdVersion, 0) where id = p_inIdEff
$$;

-- Attribute values: the attribute must be one of the effectivity type's.
create or replace function dt_effectivity.prSetEffAttrValue(p_inIdEff integer, p_stAttrName text, p_stValue text) returns void language plpgsql as $$
declare
   v_attr integer := (select a.id from dt_effectivity.effs e
                      join md_effectivity.eff_type_attrs ta on ta.id_eff_type = e.id_eff_type
                      join md_types.attributes a on a.id = ta.id_attr
                      where e.id = p_inIdEff and a.name = p_stAttrName);
begin
   if v_attr is null then raise exception 'Attribute "%" is not an attribute of the effectivity %', p_stAttrName, p_inIdEff; end if;
   insert into dt_effectivity.eff_attr_values (id_eff, id_attr, value) values (p_inIdEff, v_attr, p_stValue)
   on conflict (id_eff, id_attr) do update set value = excluded.value;
end $$;

create or replace function dt_effectivity.prDelEffAttrValue(p_inIdEff integer, p_stAttrName text) returns void language sql as $$
   delete from dt_effectivity.eff_attr_values v using md_types.attributes a
   where v.id_eff = p_inIdEff and a.id = v.id_attr and a.name = p_stAttrName
$$;

-- The attribute values of the effectivities of a version (p_inIdLink 0) or of a link seen from a version.
create or replace function dt_effectivity.prGetEffAttrValues(p_inIdVersion integer, p_inIdLink integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select e.id as "_EFF_ID", t.id as "_EFF_TYPE_ID", t.name as "_EFF_TYPE_NAME", a.id as "_ATTR_ID", a.name as "_ATTR_NAME",
                      a.attr_type::integer as "_ATTR_TYPE", v.value as "_ATTR_VALUE"
               from dt_effectivity.effs e
               join md_effectivity.eff_types t on t.id = e.id_eff_type
               join dt_effectivity.eff_attr_values v on v.id_eff = e.id
               join md_types.attributes a on a.id = v.id_attr
               where case when coalesce(p_inIdLink, 0) = 0
                          then exists (select 1 from dt_effectivity.version_effs x where x.id_eff = e.id and x.id_version = p_inIdVersion)
                          else exists (select 1 from dt_effectivity.link_effs l where l.id_eff = e.id and l.id_link = p_inIdLink
                                       and l.id_version = p_inIdVersion) end
               order by t.name, e.id, a.name;
   return cr;
end $$;

-- The attributes of an effectivity type (p_inIdEffType 0: of every effectivity type).
create or replace function dt_effectivity.prGetEffTypeAttributes(p_inIdEffType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ATTR_ID", a.name as "_ATTR_NAME", a.attr_type::integer as "_ATTR_TYPE"
               from md_types.attributes a
               where exists (select 1 from md_effectivity.eff_type_attrs ta where ta.id_attr = a.id
                             and (coalesce(p_inIdEffType, 0) = 0 or ta.id_eff_type = p_inIdEffType))
               order by a.name;
   return cr;
end $$;

-- The effectivity types of a type (and of its ancestors) with the access the session's user holds through his roles in
-- a state of the type.
create or replace function dt_effectivity.prGetTypeStateEffAccess(p_inIdType integer, p_inIdState integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_EFF_ID", t.name as "_EFF_NAME",
                      coalesce((select max(x.access) from md_types.type_ancestors(p_inIdType) b
                                join md_effectivity.type_state_access x on x.id_type = b.id and x.id_state = p_inIdState and x.id_eff_type = t.id
                                join md_types.group_users gu on gu.id_group = x.id_group
                                where gu.id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer), 0)::smallint as "_ACCESS"
               from md_effectivity.eff_types t
               where exists (select 1 from md_types.type_ancestors(p_inIdType) a
                             join md_effectivity.type_eff_types te on te.id_type = a.id and te.id_eff_type = t.id)
               order by t.name;
   return cr;
end $$;

-- Links and effectivities.

create or replace function dt_effectivity.prAddLinkEff(p_inIdLink integer, p_inIdEffType integer, p_inIdVersion integer, out p_result integer)
language plpgsql as $$
begin
   insert into dt_effectivity.effs (id_eff_type) values (p_inIdEffType) returning id into p_result;
   insert into dt_effectivity.link_effs (id_eff, id_link, id_version) values (p_result, p_inIdLink, p_inIdVersion);
end $$;

create or replace function dt_effectivity.prDelLinkEff(p_inIdEff integer) returns void language sql as $$
   delete from dt_effectivity.effs e where e.id = p_inIdEff and exists (select 1 from dt_effectivity.link_effs l where l.id_eff = e.id)
$$;

create or replace function dt_effectivity.prGetLinkEffs(p_inIdLink integer, p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select e.id as "_EFF_ID", t.id as "_EFF_TYPE_ID", t.name as "_EFF_TYPE_NAME", coalesce(e.id_final_product, 0) as "_FINAL_PRODUCT_ID"
               from dt_effectivity.link_effs l
               join dt_effectivity.effs e on e.id = l.id_eff
               join md_effectivity.eff_types t on t.id = e.id_eff_type
               where l.id_link = p_inIdLink and l.id_version = p_inIdVersion
               order by t.name, e.id;
   return cr;
end $$;

-- Effectivity rules: the common ones and the session's user's own.

create or replace function dt_effectivity.fnCurrentUser() returns integer language sql stable as $$
   select nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
$$;

create or replace function dt_effectivity.prNewEffRule(p_stName text, p_inSingleVersion integer, out p_result integer) language sql as $$
   insert into dt_effectivity.rules (name, single_version, id_owner) values (p_stName, p_inSingleVersion, dt_effectivity.fnCurrentUser())
   returning id
$$;

create or replace function dt_effectivity.prUpdEffRule(p_inIdRule integer, p_stName text, p_inSingleVersion integer) returns void language sql as $$
   update dt_effectivity.rules set name = coalesce(p_stName, name), single_version = coalesce(p_inSingleVersion, single_version)
   where id = p_inIdRule
$$;

-- p_biOwn 1: the rule becomes the session's user's own; 0: common.
create or replace function dt_effectivity.prSetEffRuleOwner(p_inIdRule integer, p_biOwn smallint) returns void language sql as $$
   update dt_effectivity.rules set id_owner = case when p_biOwn <> 0 then dt_effectivity.fnCurrentUser() end where id = p_inIdRule
$$;

create or replace function dt_effectivity.prDelEffRule(p_inIdRule integer) returns void language sql as $$
   delete from dt_effectivity.rules where id = p_inIdRule
$$;

create or replace function dt_effectivity.prGetEffRules(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select r.id as "_ID", r.name as "_NAME", r.single_version as "_SINGLE_VERSION", (r.id_owner is not null)::integer as "_IS_OWN"
               from dt_effectivity.rules r
               where r.id_owner is null or r.id_owner = dt_effectivity.fnCurrentUser()
               order by r.name, r.id;
   return cr;
end $$;

-- Components are numbered from 1 in their rule; a new one comes last.
create or replace function dt_effectivity.prAddRuleComponent(p_inIdRule integer, out p_result integer) language sql as $$
   insert into dt_effectivity.rule_components (id_rule, position)
   values (p_inIdRule, (select coalesce(max(c.position), 0) + 1 from dt_effectivity.rule_components c where c.id_rule = p_inIdRule))
   returning id
$$;

-- The component moves to the position (brought within 1 and the number of components), the others keep their order;
-- the position it takes is the result.
create or replace function dt_effectivity.prSetRuleComponentPosition(p_inIdComponent integer, p_inPosition integer, out p_result integer)
language plpgsql as $$
declare
   v_rule integer := (select id_rule from dt_effectivity.rule_components where id = p_inIdComponent);
begin
   p_result := greatest(1, least(p_inPosition, (select count(*) from dt_effectivity.rule_components where id_rule = v_rule)::integer));
   update dt_effectivity.rule_components c set position = n.position
   from (select o.id, (row_number() over (order by o.position, o.id))::integer
                       + case when row_number() over (order by o.position, o.id) >= p_result then 1 else 0 end as position
         from dt_effectivity.rule_components o where o.id_rule = v_rule and o.id <> p_inIdComponent) n
   where c.id = n.id;
   update dt_effectivity.rule_components set position = p_result where id = p_inIdComponent;
end $$;

create or replace function dt_effectivity.prUpdRuleComponent(p_inIdComponent integer, p_biExactStructure smallint, p_inTypeDocScope integer)
returns void language sql as $$
   update dt_effectivity.rule_components set exact_structure = coalesce(p_biExactStructure, exact_structure),
          type_doc_scope = coalesce(p_inTypeDocScope, type_doc_scope)
   where id = p_inIdComponent
$$;

-- The gap a deleted component leaves is closed.
create or replace function dt_effectivity.prDelRuleComponent(p_inIdComponent integer) returns void language plpgsql as $$
declare
   v_rule integer;
   v_position integer;
begin
   delete from dt_effectivity.rule_components where id = p_inIdComponent returning id_rule, position into v_rule, v_position;
   update dt_effectivity.rule_components set position = position - 1 where id_rule = v_rule and position > v_position;
end $$;

create or replace function dt_effectivity.prGetRuleComponents(p_inIdRule integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select c.id as "_ID", c.position as "_POSITION", c.type_doc_scope as "_TYPE_DOCUMENT_SCOPE",
                      c.exact_structure::integer as "_EXACT_STRUCTURE"
               from dt_effectivity.rule_components c where c.id_rule = p_inIdRule order by c.position;
   return cr;
end $$;

-- p_binTypes: the type ids, four big-endian bytes each; they replace the scope.
create or replace function dt_effectivity.prSetRuleComponentScope(p_inIdComponent integer, p_binTypes bytea) returns void language plpgsql as $$
begin
   delete from dt_effectivity.component_scope where id_component = p_inIdComponent;
   insert into dt_effectivity.component_scope (id_component, id_type)
   select distinct p_inIdComponent, t from dt_wf.fnIdsOf(p_binTypes) t;
end $$;

create or replace function dt_effectivity.prGetRuleComponentScope(p_inIdComponent integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_TYPE_ID", t.name as "_TYPE_NAME", coalesce(t.is_document, 0)::integer as "_IS_DOCUMENT"
               from dt_effectivity.component_scope s join md_types.types t on t.id = s.id_type
               where s.id_component = p_inIdComponent order by t.name;
   return cr;
end $$;

-- A parameter's value in a component; the quick-change flag (null: kept) belongs to the rule's parameter.
create or replace function dt_effectivity.prSetRuleComponentParam(p_inIdComponent integer, p_inParamType integer, p_stParamName text,
   p_stParamValue text, p_biAnyValue smallint, p_biNoValue smallint, p_biQuickChange smallint) returns void language plpgsql as $$
begin
   insert into dt_effectivity.component_params (id_component, param_type, param_name, param_value, is_any_value, is_no_value)
   values (p_inIdComponent, p_inParamType, p_stParamName, p_stParamValue, p_biAnyValue, p_biNoValue)
   on conflict (id_component, param_type, param_name) do update
      set param_value = excluded.param_value, is_any_value = excluded.is_any_value, is_no_value = excluded.is_no_value;
   insert into dt_effectivity.rule_params (id_rule, param_type, param_name, is_quick_change)
   select c.id_rule, p_inParamType, p_stParamName, coalesce(p_biQuickChange, 0) from dt_effectivity.rule_components c where c.id = p_inIdComponent
   on conflict (id_rule, param_type, param_name) do update
      set is_quick_change = coalesce(p_biQuickChange, dt_effectivity.rule_params.is_quick_change);
end $$;

create or replace function dt_effectivity.prDelRuleComponentParam(p_inIdComponent integer, p_inParamType integer, p_stParamName text)
returns void language sql as $$
   delete from dt_effectivity.component_params where id_component = p_inIdComponent and param_type = p_inParamType and param_name = p_stParamName
$$;

-- The value type of a parameter: for an effectivity attribute (type 1) the attribute's type, else 0.
create or replace function dt_effectivity.fnParamValueType(p_inParamType integer, p_stParamName text) returns integer language sql stable as $$
   select case when p_inParamType = 1 then coalesce((select a.attr_type::integer from md_types.attributes a where a.name = p_stParamName), 0) else 0 end
$$;

create or replace function dt_effectivity.prGetRuleComponentParams(p_inIdComponent integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select p.param_type as "_PARAMTYPE", p.param_name as "_PARAMNAME", p.param_value as "_PARAMVALUE",
                      dt_effectivity.fnParamValueType(p.param_type, p.param_name) as "_VALUETYPE", p.is_any_value::integer as "_ISANYVALUE",
                      coalesce(r.is_quick_change, 0)::integer as "_ISQUICKCHANGE", p.is_no_value <> 0 as "_ISNOVALUE"
               from dt_effectivity.component_params p
               join dt_effectivity.rule_components c on c.id = p.id_component
               left join dt_effectivity.rule_params r on r.id_rule = c.id_rule and r.param_type = p.param_type and r.param_name = p.param_name
               where p.id_component = p_inIdComponent
               order by p.param_type, p.param_name;
   return cr;
end $$;

-- The parameters the rule's components set.
create or replace function dt_effectivity.prGetRuleParams(p_inIdRule integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select r.param_type as "_PARAMTYPE", r.param_name as "_PARAMNAME", dt_effectivity.fnParamValueType(r.param_type, r.param_name) as "_VALUETYPE",
                      r.is_quick_change <> 0 as "_ISQUICKCHANGE", r.default_value_type as "_DEFAULTVALUETYPE", r.default_value as "_DEFAULTVALUE"
               from dt_effectivity.rule_params r
               where r.id_rule = p_inIdRule
                 and exists (select 1 from dt_effectivity.component_params p join dt_effectivity.rule_components c on c.id = p.id_component
                             where c.id_rule = r.id_rule and p.param_type = r.param_type and p.param_name = r.param_name)
               order by r.param_type, r.param_name;
   return cr;
end $$;

create or replace function dt_effectivity.prUpdateRuleParam(p_inIdRule integer, p_inParamType integer, p_stParamName text, p_biQuickChange smallint,
   p_inDefaultValueType integer, p_stDefaultValue text) returns void language sql as $$
   insert into dt_effectivity.rule_params (id_rule, param_type, param_name, is_quick_change, default_value_type, default_value)
   values (p_inIdRule, p_inParamType, p_stParamName, p_biQuickChange, p_inDefaultValueType, p_stDefaultValue)
   on conflict (id_rule, param_type, param_name) do update
      set is_quick_change = excluded.is_quick_change, default_value_type = excluded.default_value_type, default_value = excluded.default_value
$$;

-- Fixed contexts of a version as data: a rule, a final product (the end version), the quick parameter values, and the
-- versions fixed for links (and abs links: versions_structures.sql) in it. A context is the session's user's until
-- published (with a name); the publication date is its creation's until then.
create table if not exists dt_effectivity.fixed_contexts (
   id               serial primary key,
   id_version       integer not null,
   id_rule          integer,
   id_end_version   integer,
   name             text,
   is_published     smallint not null default 0,
   publication_date timestamp not null default localtimestamp,
   id_owner         integer default dt_effectivity.fnCurrentUser()
);
create table if not exists dt_effectivity.fixed_links (
   id_context integer not null references dt_effectivity.fixed_contexts (id) on delete cascade,
   id_link    integer not null,
   id_version integer not null,
   primary key (id_context, id_link)
);
create table if not exists dt_effectivity.fixed_quick_params (
   id_context   integer not null references dt_effectivity.fixed_contexts (id) on delete cascade,
   param_type   integer not null,
   param_name   text not null,
   param_value  text,
   is_any_value smallint not null default 0,
   primary key (id_context, param_type, param_name)
);

create or replace function dt_effectivity.prNewFixedContext(p_inIdVersion integer, p_inIdRule integer, p_inIdEndVersion integer, out p_result integer)
language sql as $$
   insert into dt_effectivity.fixed_contexts (id_version, id_rule, id_end_version) values (p_inIdVersion, p_inIdRule, p_inIdEndVersion) returning id
$$;

create or replace function dt_effectivity.prPublishFixedContext(p_inIdContext integer, p_stName text) returns void language sql as $$
   update dt_effectivity.fixed_contexts set name = p_stName, is_published = 1, publication_date = localtimestamp where id = p_inIdContext
$$;

-- Clearing takes the fixed versions and quick parameter values away.
create or replace function dt_effectivity.prClearFixedContext(p_inIdContext integer) returns void language plpgsql as $$
begin
   delete from dt_effectivity.fixed_links where id_context = p_inIdContext;
   delete from dt_effectivity.fixed_abs_links where id_context = p_inIdContext;
   delete from dt_effectivity.fixed_quick_params where id_context = p_inIdContext;
end $$;

create or replace function dt_effectivity.prDelFixedContext(p_inIdContext integer) returns void language sql as $$
   delete from dt_effectivity.fixed_contexts where id = p_inIdContext
$$;

-- The copy is the session's user's, unpublished, with the source's fixed versions and quick parameter values.
create or replace function dt_effectivity.prCopyFixedContext(p_inIdContext integer) returns void language plpgsql as $$
declare
   v_copy integer;
begin
   insert into dt_effectivity.fixed_contexts (id_version, id_rule, id_end_version, name)
   select id_version, id_rule, id_end_version, name from dt_effectivity.fixed_contexts where id = p_inIdContext returning id into v_copy;
   insert into dt_effectivity.fixed_links select v_copy, id_link, id_version from dt_effectivity.fixed_links where id_context = p_inIdContext;
   insert into dt_effectivity.fixed_abs_links select v_copy, id_abs_link, id_version from dt_effectivity.fixed_abs_links where id_context = p_inIdContext;
   insert into dt_effectivity.fixed_quick_params
   select v_copy, param_type, param_name, param_value, is_any_value from dt_effectivity.fixed_quick_params where id_context = p_inIdContext;
end $$;

-- The published contexts of a version and the session's user's own.
create or replace function dt_effectivity.prGetVersionFixedContexts(p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select c.id as "_CONTEXT_ID", c.name as "_CONTEXT_NAME", c.is_published::integer as "_IS_PUBLISHED", c.publication_date as "_PUBLICATION_DATE",
                      u.name as "_OWNER_NAME", u.fullname as "_OWNER_FULLNAME", coalesce(c.id_rule, 0) as "_EFFRULE_ID", coalesce(c.id_end_version, 0) as "_END_VERSION_ID"
               from dt_effectivity.fixed_contexts c left join md_types.users u on u.id = c.id_owner
               where c.id_version = p_inIdVersion and (c.is_published <> 0 or c.id_owner = dt_effectivity.fnCurrentUser())
               order by c.id;
   return cr;
end $$;

create or replace function dt_effectivity.prSetFixedContextQuickParam(p_inIdContext integer, p_inParamType integer, p_stParamName text,
   p_stParamValue text, p_biAnyValue smallint) returns void language sql as $$
   insert into dt_effectivity.fixed_quick_params values (p_inIdContext, p_inParamType, p_stParamName, p_stParamValue, p_biAnyValue)
   on conflict (id_context, param_type, param_name) do update set param_value = excluded.param_value, is_any_value = excluded.is_any_value
$$;

create or replace function dt_effectivity.prGetFixedContextQuickParams(p_inIdContext integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select p.param_type as "_PARAMTYPE", p.param_name as "_PARAMNAME", p.param_value as "_PARAMVALUE",
                      dt_effectivity.fnParamValueType(p.param_type, p.param_name) as "_VALUETYPE", p.is_any_value::integer as "_ISANYVALUE"
               from dt_effectivity.fixed_quick_params p where p.id_context = p_inIdContext order by p.param_type, p.param_name;
   return cr;
end $$;

-- A link has one fixed version in a context; unfixing takes it away when it is the given version.
create or replace function dt_effectivity.prFixLink(p_inIdContext integer, p_inIdLink integer, p_inIdVersion integer) returns void language sql as $$
   insert into dt_effectivity.fixed_links values (p_inIdContext, p_inIdLink, p_inIdVersion)
   on conflict (id_context, id_link) do update set id_version = excluded.id_version
$$;

create or replace function dt_effectivity.prUnfixLink(p_inIdContext integer, p_inIdLink integer, p_inIdVersion integer) returns void language sql as $$
   delete from dt_effectivity.fixed_links where id_context = p_inIdContext and id_link = p_inIdLink and id_version = p_inIdVersion
$$;
