-- External objects (DbLoodsmanSession.ExternalObjects.cs): the servers of the external object model (BO servers),
-- the types integrated with (or classified in) the external classification catalogue, and the rules binding a type,
-- its key attribute, states, links, link quantities and attributes to the catalogue's concepts. A type binding rule
-- is a row of md_types.type_bo (group = class_node, concept = class); its link rules are md_types.bo_link_rules.
create schema if not exists md_bo;

create table if not exists md_bo.servers (
   id               serial primary key,
   name             text not null unique,
   server_name      text,
   client_name      text,
   server_version   text,
   options          integer not null default 0,
   connectionstring text
);

alter table md_types.type_bo add column if not exists binding_rule text;
alter table md_types.type_bo add column if not exists ord integer not null default 0;
alter table md_types.type_bo add column if not exists key_attr_rule text;
alter table md_types.type_bo add column if not exists state_rule text;

-- A type's relation to the catalogue: integration, independent attributes, classification.
create table if not exists md_bo.type_polynom (
   id                   serial primary key,
   id_type              integer not null unique references md_types.types (id) on delete cascade,
   server               text,
   is_integrated        boolean not null default false,
   association_type     integer not null default 1,
   allow_non_bo_objects boolean not null default false,
   has_independent      boolean not null default false,
   is_classified        boolean not null default false,
   on_create_version    boolean not null default false,
   on_create_copy       boolean not null default false
);
create table if not exists md_bo.state_map (
   id_type_bo     integer not null references md_types.type_bo (id) on delete cascade,
   id_state       integer not null references md_types.states (id) on delete cascade,
   bo_state_value text not null,
   primary key (id_type_bo, id_state, bo_state_value)
);
create table if not exists md_bo.link_quantity_rules (
   id               serial primary key,
   id_type_bo       integer not null references md_types.type_bo (id) on delete cascade,
   type_and_type_id integer not null references md_types.type_links (id) on delete cascade,
   bo_property_name text not null,
   ord              integer not null default 0,
   binding_rule     text,
   unique (id_type_bo, type_and_type_id, bo_property_name)
);
-- Attributes of a type binding (id_type_link null) or of a link from a parent type to the bound type.
create table if not exists md_bo.dependent_rules (
   id           serial primary key,
   id_type_bo   integer not null references md_types.type_bo (id) on delete cascade,
   id_type_link integer references md_types.type_links (id) on delete cascade,
   id_attr      integer not null references md_types.attributes (id) on delete cascade,
   allow_edit   boolean not null default false,
   binding_rule text,
   unique nulls not distinct (id_type_bo, id_type_link, id_attr)
);
create table if not exists md_bo.independent_attrs (
   id           serial primary key,
   id_type      integer not null references md_types.types (id) on delete cascade,
   id_type_link integer references md_types.type_links (id) on delete cascade,
   id_attr      integer not null references md_types.attributes (id) on delete cascade,
   allow_edit   boolean not null default false,
   unique nulls not distinct (id_type, id_type_link, id_attr)
);
create table if not exists md_bo.independent_rules (
   id             serial primary key,
   id_independent integer not null references md_bo.independent_attrs (id) on delete cascade,
   group_name     text,
   concept_name   text,
   ord            integer not null default 0,
   binding_rule   text
);
create table if not exists md_bo.classification_rules (
   id           serial primary key,
   id_type      integer not null references md_types.types (id) on delete cascade,
   group_name   text,
   concept_name text,
   ord          integer not null default 0,
   binding_rule text
);

create or replace function md_bo.type_bo_id(p_typeName text, p_groupName text, p_conceptName text) returns integer
language sql stable as $$
   select b.id from md_types.type_bo b join md_types.types t on t.id = b.id_type
   where t.name = p_typeName and b.class_node is not distinct from p_groupName and b.class is not distinct from p_conceptName
   order by b.id limit 1
$$;
create or replace function md_bo.type_link_id(p_parentName text, p_childName text, p_linkName text) returns integer
language sql stable as $$
   select tl.id from md_types.type_links tl join md_types.link_types l on l.id = tl.id_link_type
   where tl.id_parent_type = md_integration.type_id(p_parentName) and tl.id_child_type = md_integration.type_id(p_childName)
     and l.name = p_linkName
$$;
create or replace function md_bo.attr_id(p_name text) returns integer language sql stable as $$
   select id from md_types.attributes where name = p_name
$$;
create or replace function md_bo.independent_id(p_typeName text, p_parentName text, p_linkName text, p_attrName text)
returns integer language sql stable as $$
   select id from md_bo.independent_attrs
   where id_type = md_integration.type_id(p_typeName) and id_attr = md_bo.attr_id(p_attrName)
     and id_type_link is not distinct from (case when p_linkName is null then null
                                                else md_bo.type_link_id(p_parentName, p_typeName, p_linkName) end)
$$;

-- BO servers
create or replace function md_bo.prGetBOServers(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", server_name as "_SERVER_NAME", client_name as "_CLIENT_NAME",
             server_version as "_SERVER_VERSION", options as "_OPTIONS", connectionstring as "_CONNECTIONSTRING"
      from md_bo.servers order by id;
   return cr;
end $$;
create or replace function md_bo.prUpdateBOServer(p_stName text, p_stVersion text, p_inOptions integer, p_connectionString text)
returns void language sql as $$
   update md_bo.servers set server_version = p_stVersion, options = p_inOptions, connectionstring = p_connectionString
   where name = p_stName
$$;
create or replace function md_bo.prGetServerNameForType(p_typeName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.name as "_NAME", s.server_name as "_SERVER_NAME", s.client_name as "_CLIENT_NAME", s.options as "_OPTIONS",
             s.connectionstring as "_CONNECTIONSTRING",
             (select b.type_node from md_types.type_bo b where b.id_type = p.id_type order by b.id limit 1) as "_NODE"
      from md_bo.type_polynom p join md_bo.servers s on s.name = p.server
      where p.id_type = md_integration.type_id(p_typeName) and p.is_integrated;
   return cr;
end $$;

-- Integration, independent attributes and classification of a type
create or replace function md_bo.prIntegrateTypeWithPolynomEx(p_typeName text, p_associationType integer,
   p_allowNonBOObjects smallint, out p_result integer) language sql as $$
   insert into md_bo.type_polynom (id_type, server, is_integrated, association_type, allow_non_bo_objects)
   values (md_integration.type_id(p_typeName), (select name from md_bo.servers order by id limit 1), true, p_associationType,
      (p_allowNonBOObjects <> 0))
   on conflict (id_type) do update set server = excluded.server, is_integrated = true,
      association_type = excluded.association_type, allow_non_bo_objects = excluded.allow_non_bo_objects
   returning id
$$;
create or replace function md_bo.prIntegrateTypeWithPolynom(p_typeName text, out p_result integer) language sql as $$
   select md_bo.prIntegrateTypeWithPolynomEx(p_typeName, 1, 0::smallint)
$$;
create or replace function md_bo.prUpdateTypeWithPolynom(p_typeName text, p_associationType integer, p_allowNonBOObjects smallint)
returns void language sql as $$
   update md_bo.type_polynom set association_type = p_associationType, allow_non_bo_objects = (p_allowNonBOObjects <> 0)
   where id_type = md_integration.type_id(p_typeName) and is_integrated
$$;
create or replace function md_bo.prDisableIntegrationTypeWithPolynom(p_typeName text) returns void language sql as $$
   update md_bo.type_polynom set is_integrated = false where id_type = md_integration.type_id(p_typeName)
$$;
create or replace function md_bo.prGetIntegrationTypeWithPolynom(p_typeName text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select id as "_TYPE_AND_POLYNOM_ID", server as "_SERVER", association_type as "_ASSOCIATION_TYPE",
             allow_non_bo_objects as "_ALLOW_NON_BO_OBJECTS"
      from md_bo.type_polynom where id_type = md_integration.type_id(p_typeName) and is_integrated;
   return cr;
end $$;
create or replace function md_bo.prGetBOIntegratedTypes(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select t.id as "_TYPE_ID", t.name as "_TYPE_NAME", p.is_integrated as "_IS_INTEGRATED", p.has_independent as "_IS_INDEPENDENT"
      from md_bo.type_polynom p join md_types.types t on t.id = p.id_type
      where p.is_integrated or p.has_independent order by t.name;
   return cr;
end $$;
create or replace function md_bo.prEnableIndependentIntegrationWithPolynom(p_typeName text) returns void language sql as $$
   insert into md_bo.type_polynom (id_type, has_independent) values (md_integration.type_id(p_typeName), true)
   on conflict (id_type) do update set has_independent = true
$$;
create or replace function md_bo.prDisableIndependentIntegrationWithPolynom(p_typeName text) returns void language sql as $$
   update md_bo.type_polynom set has_independent = false where id_type = md_integration.type_id(p_typeName)
$$;
create or replace function md_bo.prClassifyTypeInPolynom(p_typeName text, out p_result integer) language sql as $$
   insert into md_bo.type_polynom (id_type, server, is_classified)
   values (md_integration.type_id(p_typeName), (select name from md_bo.servers order by id limit 1), true)
   on conflict (id_type) do update set is_classified = true, server = coalesce(md_bo.type_polynom.server, excluded.server)
   returning id
$$;
create or replace function md_bo.prDisableClassificationTypeInPolynom(p_typeName text) returns void language sql as $$
   update md_bo.type_polynom set is_classified = false where id_type = md_integration.type_id(p_typeName)
$$;
create or replace function md_bo.prUpdateClassificationTypeInPolynom(p_typeName text, p_onCreateVersion smallint,
   p_onCreateCopy smallint) returns void language sql as $$
   update md_bo.type_polynom set on_create_version = (p_onCreateVersion <> 0), on_create_copy = (p_onCreateCopy <> 0)
   where id_type = md_integration.type_id(p_typeName) and is_classified
$$;
create or replace function md_bo.prGetClassificationTypeInPolynom(p_typeName text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select id as "_TYPE_AND_POLYNOM_ID", server as "_SERVER", on_create_version as "_ON_CREATE_VERSION",
             on_create_copy as "_ON_CREATE_COPY"
      from md_bo.type_polynom where id_type = md_integration.type_id(p_typeName) and is_classified;
   return cr;
end $$;
-- A null type name gives the relations of all types.
create or replace function md_bo.prGetTypeAndPolynomRelation(p_typeName text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select t.id as "_TYPE_ID", t.name as "_TYPE_NAME", p.id as "_TYPE_AND_POLYNOM_ID", p.server as "_SERVER",
             p.is_integrated as "_IS_INTEGRATED", p.association_type as "_ASSOCIATION_TYPE",
             p.allow_non_bo_objects as "_ALLOW_NON_BO_OBJECTS", p.has_independent as "_IS_INDEPENDENT",
             p.is_classified as "_IS_CLASSIFIED", p.on_create_version as "_ON_CREATE_VERSION",
             p.on_create_copy as "_ON_CREATE_COPY"
      from md_bo.type_polynom p join md_types.types t on t.id = p.id_type
      where p_typeName is null or t.name = p_typeName
      order by t.id;
   return cr;
end $$;

-- Type binding rules, with the key attribute and state rules of each
create or replace function md_bo.prGetBOTypeBindingRules(p_typeName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select b.id as "_ID", b.ord as "_ORDER", b.class_node as "_GROUP_NAME", b.class as "_CONCEPT_NAME",
             b.binding_rule as "_BINDING_RULE", b.type_node as "_CLASS_NODE"
      from md_types.type_bo b join md_types.types t on t.id = b.id_type
      where t.name = p_typeName order by b.ord, b.id;
   return cr;
end $$;
create or replace function md_bo.prAddBOTypeBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_bindingRule text, out p_result integer) language sql as $$
   insert into md_types.type_bo (id_type, server, class_node, class, binding_rule, ord)
   select t.id, (select p.server from md_bo.type_polynom p where p.id_type = t.id), p_groupName, p_conceptName, p_bindingRule,
          (select coalesce(max(b.ord) + 1, 0) from md_types.type_bo b where b.id_type = t.id)
   from md_types.types t where t.name = p_typeName
   returning id
$$;
create or replace function md_bo.prUpdateBOTypeBindingRule(p_typeName text, p_groupNameOld text, p_conceptNameOld text,
   p_groupNameNew text, p_conceptNameNew text, p_bindingRule text) returns void language sql as $$
   update md_types.type_bo set class_node = p_groupNameNew, class = p_conceptNameNew, binding_rule = p_bindingRule
   where id = md_bo.type_bo_id(p_typeName, p_groupNameOld, p_conceptNameOld)
$$;
create or replace function md_bo.prSetBOTypeBindingRuleOrder(p_typeName text, p_groupName text, p_conceptName text,
   p_order integer) returns void language sql as $$
   update md_types.type_bo set ord = p_order where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
$$;
create or replace function md_bo.prDelBOTypeBindingRule(p_typeName text, p_groupName text, p_conceptName text)
returns void language sql as $$
   delete from md_types.bo_link_rules where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName);
   delete from md_types.type_bo where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName);
$$;
create or replace function md_bo.prSetBOKeyAttrBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_bindingRule text) returns void language sql as $$
   update md_types.type_bo set key_attr_rule = p_bindingRule where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
$$;
create or replace function md_bo.prDelBOKeyAttrBindingRule(p_typeName text, p_groupName text, p_conceptName text)
returns void language sql as $$
   update md_types.type_bo set key_attr_rule = null where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
$$;
create or replace function md_bo.prGetBOKeyAttrBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_TYPE_BINDING_RULE_ID", key_attr_rule as "_BINDING_RULE", attr as "_PRODUCT_SOURCE"
      from md_types.type_bo where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName) and key_attr_rule is not null;
   return cr;
end $$;
create or replace function md_bo.prSetBOStateBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_bindingRule text) returns void language sql as $$
   update md_types.type_bo set state_rule = p_bindingRule where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
$$;
create or replace function md_bo.prDelBOStateBindingRule(p_typeName text, p_groupName text, p_conceptName text)
returns void language sql as $$
   update md_types.type_bo set state_rule = null where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
$$;
create or replace function md_bo.prGetBOStateBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_TYPE_BINDING_RULE_ID", state_rule as "_BINDING_RULE", state as "_STATE_SOURCE"
      from md_types.type_bo where id = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName) and state_rule is not null;
   return cr;
end $$;

-- The catalogue's state values of the type's states, per type binding
create or replace function md_bo.prAddBOStateAndTypeState(p_typeName text, p_groupName text, p_conceptName text,
   p_stateName text, p_boStateValue text) returns void language sql as $$
   insert into md_bo.state_map
   select md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName), s.id, p_boStateValue from md_types.states s
   where s.name = p_stateName
   on conflict do nothing
$$;
create or replace function md_bo.prUpdateBOStateAndTypeState(p_typeName text, p_groupName text, p_conceptName text,
   p_stateName text, p_boStateValueOld text, p_boStateValueNew text) returns void language sql as $$
   update md_bo.state_map set bo_state_value = p_boStateValueNew
   where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and id_state = (select id from md_types.states where name = p_stateName) and bo_state_value = p_boStateValueOld
$$;
create or replace function md_bo.prDelBOStateAndTypeState1(p_typeName text, p_groupName text, p_conceptName text,
   p_stateName text) returns void language sql as $$
   delete from md_bo.state_map where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and id_state = (select id from md_types.states where name = p_stateName)
$$;
create or replace function md_bo.prDelBOStateAndTypeState2(p_typeName text, p_groupName text, p_conceptName text,
   p_stateName text, p_boStateValue text) returns void language sql as $$
   delete from md_bo.state_map where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and id_state = (select id from md_types.states where name = p_stateName) and bo_state_value = p_boStateValue
$$;
-- The states that have catalogue values (1), the values of one state (2), all pairs (All).
create or replace function md_bo.prGetBOStateAndTypeStates1(p_typeName text, p_groupName text, p_conceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select distinct s.id as "_TYPE_STATE_ID", s.id as "_STATE_ID", s.name as "_STATE_NAME"
      from md_bo.state_map m join md_types.states s on s.id = m.id_state
      where m.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
      order by s.name;
   return cr;
end $$;
create or replace function md_bo.prGetBOStateAndTypeStates2(p_typeName text, p_groupName text, p_conceptName text,
   p_stateName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select m.bo_state_value as "_BO_STATE_VALUE"
      from md_bo.state_map m join md_types.states s on s.id = m.id_state
      where m.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName) and s.name = p_stateName
      order by m.bo_state_value;
   return cr;
end $$;
create or replace function md_bo.prGetBOStateAndTypeStatesAll(p_typeName text, p_groupName text, p_conceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.id as "_TYPE_STATE_ID", s.id as "_STATE_ID", s.name as "_STATE_NAME", m.bo_state_value as "_BO_STATE_VALUE"
      from md_bo.state_map m join md_types.states s on s.id = m.id_state
      where m.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
      order by s.name, m.bo_state_value;
   return cr;
end $$;

-- Link rules (md_types.bo_link_rules) and link quantity rules of a type binding
create or replace function md_bo.prSetBOLinkBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_childTypeName text, p_linkName text, p_bindingRule text) returns void language sql as $$
   update md_types.bo_link_rules set binding_rule = p_bindingRule
   where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and type_and_type_id = md_bo.type_link_id(p_typeName, p_childTypeName, p_linkName);
   insert into md_types.bo_link_rules (id_type_bo, type_and_type_id, child_id, link_id, binding_rule)
   select md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName), tl.id, tl.id_child_type, tl.id_link_type, p_bindingRule
   from md_types.type_links tl
   where tl.id = md_bo.type_link_id(p_typeName, p_childTypeName, p_linkName)
     and not exists (select 1 from md_types.bo_link_rules r
                     where r.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName) and r.type_and_type_id = tl.id);
$$;
create or replace function md_bo.prDelBOLinkBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_childTypeName text, p_linkName text) returns void language sql as $$
   delete from md_types.bo_link_rules
   where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and type_and_type_id = md_bo.type_link_id(p_typeName, p_childTypeName, p_linkName)
$$;
create or replace function md_bo.prGetBOLinkAndQuantityBindingRules(p_typeName text, p_groupName text, p_conceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.type_and_type_id as "_TYPE_AND_TYPE_ID", c.id as "_CHILD_ID", c.name as "_CHILD_NAME", l.id as "_LINK_ID",
             l.name as "_LINK_NAME", r.is_quantity as "_IS_QUANTITY", r.binding_rule as "_LINK_BINDING_RULE", q.id as "_ID", q.bo_property_name as "_BO_PROPERTY_NAME",
             q.ord as "_ORDER", q.binding_rule as "_QUANTITY_BINDING_RULE"
      from md_types.bo_link_rules r
      join md_types.types c on c.id = r.child_id
      join md_types.link_types l on l.id = r.link_id
      left join md_bo.link_quantity_rules q on q.id_type_bo = r.id_type_bo and q.type_and_type_id = r.type_and_type_id
      where r.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
      order by r.type_and_type_id, q.ord, q.id;
   return cr;
end $$;
create or replace function md_bo.prSetBOLinkQuantityBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_childTypeName text, p_linkName text, p_boPropertyName text, p_bindingRule text) returns void language sql as $$
   insert into md_bo.link_quantity_rules (id_type_bo, type_and_type_id, bo_property_name, binding_rule, ord)
   select b.id, tl.id, p_boPropertyName, p_bindingRule,
          (select coalesce(max(q.ord) + 1, 0) from md_bo.link_quantity_rules q where q.id_type_bo = b.id and q.type_and_type_id = tl.id)
   from (select md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName) as id) b,
        (select md_bo.type_link_id(p_typeName, p_childTypeName, p_linkName) as id) tl
   on conflict (id_type_bo, type_and_type_id, bo_property_name) do update set binding_rule = excluded.binding_rule
$$;
create or replace function md_bo.prDelBOLinkQuantityBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_childTypeName text, p_linkName text, p_boPropertyName text) returns void language sql as $$
   delete from md_bo.link_quantity_rules
   where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and type_and_type_id = md_bo.type_link_id(p_typeName, p_childTypeName, p_linkName) and bo_property_name = p_boPropertyName
$$;
create or replace function md_bo.prSetBOLinkQuantityBindingRuleOrder(p_id integer, p_order integer) returns void language sql as $$
   update md_bo.link_quantity_rules set ord = p_order where id = p_id
$$;
create or replace function md_bo.prGetBOLinkQuantityBindingRules(p_typeName text, p_groupName text, p_conceptName text,
   p_childTypeName text, p_linkName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select q.id as "_ID", q.bo_property_name as "_BO_PROPERTY_NAME", q.ord as "_ORDER", q.binding_rule as "_BINDING_RULE",
             r.link_code as "_QUANTITY_CODE"
      from md_bo.link_quantity_rules q
      left join md_types.bo_link_rules r on r.id_type_bo = q.id_type_bo and r.type_and_type_id = q.type_and_type_id
      where q.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
        and q.type_and_type_id = md_bo.type_link_id(p_typeName, p_childTypeName, p_linkName)
      order by q.ord, q.id;
   return cr;
end $$;
create or replace function md_bo.prGetBOTypeLinks(p_typeName text, p_groupName text, p_conceptName text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select tl.id as "_ID", p.id as "_ID_PARENT", p.name as "_PARENT_NAME", c.id as "_ID_CHILD", c.name as "_CHILD_NAME",
             c.alias as "_CHILD_ALIAS", l.id as "_ID_LINK_TYPE", l.name as "_LINK_NAME", l.alias as "_LINK_ALIAS",
             coalesce(r.is_quantity, false) as "_IS_QUANTITY"
      from md_types.type_links tl
      join md_types.types p on p.id = tl.id_parent_type
      join md_types.types c on c.id = tl.id_child_type
      join md_types.link_types l on l.id = tl.id_link_type
      left join md_types.bo_link_rules r on r.type_and_type_id = tl.id
         and r.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
      where p.name = p_typeName
      order by c.name, l.name;
   return cr;
end $$;

-- Dependent attribute rules (of the bound type, or of a link from a parent type to it)
create or replace function md_bo.prSetBODependentAttributeBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_attributeName text, p_allowEdit smallint, p_bindingRule text) returns void language sql as $$
   insert into md_bo.dependent_rules (id_type_bo, id_type_link, id_attr, allow_edit, binding_rule)
   values (md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName), null, md_bo.attr_id(p_attributeName), (p_allowEdit <> 0), p_bindingRule)
   on conflict (id_type_bo, id_type_link, id_attr) do update set allow_edit = excluded.allow_edit, binding_rule = excluded.binding_rule
$$;
create or replace function md_bo.prDelBODependentAttributeBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_attributeName text) returns void language sql as $$
   delete from md_bo.dependent_rules where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and id_type_link is null and id_attr = md_bo.attr_id(p_attributeName)
$$;
create or replace function md_bo.prSetBODependentLinkAttrBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_parentTypeName text, p_linkName text, p_attributeName text, p_allowEdit smallint, p_bindingRule text)
returns void language sql as $$
   insert into md_bo.dependent_rules (id_type_bo, id_type_link, id_attr, allow_edit, binding_rule)
   values (md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName), md_bo.type_link_id(p_parentTypeName, p_typeName, p_linkName),
      md_bo.attr_id(p_attributeName), (p_allowEdit <> 0), p_bindingRule)
   on conflict (id_type_bo, id_type_link, id_attr) do update set allow_edit = excluded.allow_edit, binding_rule = excluded.binding_rule
$$;
create or replace function md_bo.prDelBODependentLinkAttrBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_parentTypeName text, p_linkName text, p_attributeName text) returns void language sql as $$
   delete from md_bo.dependent_rules where id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
     and id_type_link = md_bo.type_link_id(p_parentTypeName, p_typeName, p_linkName) and id_attr = md_bo.attr_id(p_attributeName)
$$;
create or replace function md_bo.prGetBODependentAttributeBindingRules(p_typeName text, p_groupName text, p_conceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select d.id as "_ID", case when d.id_type_link is null then d.id end as "_TYPE_AND_ATTRIBUTE_ID", tl.id as "_TYPE_AND_TYPE_ID",
             case when d.id_type_link is not null then d.id end as "_TYPE_AND_LINK_ATTR_ID", p.id as "_PARENT_ID",
             p.name as "_PARENT_NAME", l.id as "_LINK_ID", l.name as "_LINK_NAME", a.id as "_ATTRIBUTE_ID",
             a.name as "_ATTRIBUTE_NAME", d.allow_edit as "_ALLOW_EDIT", d.binding_rule as "_BINDING_RULE", d.binding_rule as "_BO_ATTR"
      from md_bo.dependent_rules d
      join md_types.attributes a on a.id = d.id_attr
      left join md_types.type_links tl on tl.id = d.id_type_link
      left join md_types.types p on p.id = tl.id_parent_type
      left join md_types.link_types l on l.id = tl.id_link_type
      where d.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
      order by d.id;
   return cr;
end $$;
create or replace function md_bo.prGetNonIntegratedBODependentAttrList(p_typeName text, p_groupName text, p_conceptName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select ta.id as "_ID", a.id as "_ATTR_ID", a.name as "_ATTR_NAME", a.attr_type::integer as "_ATTR_TYPE"
      from md_types.type_attrs ta join md_types.attributes a on a.id = ta.id_attr
      where ta.id_type = md_integration.type_id(p_typeName)
        and not exists (select 1 from md_bo.dependent_rules d
                        where d.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
                          and d.id_type_link is null and d.id_attr = a.id)
      order by a.name;
   return cr;
end $$;
create or replace function md_bo.prGetNonIntegratedBODependentLinkAttrList(p_typeName text, p_groupName text,
   p_conceptName text, p_parentName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select tl.id as "_ID", l.id as "_LINK_ID", l.name as "_LINK_NAME", a.id as "_ATTR_ID", a.name as "_ATTR_NAME",
             a.attr_type::integer as "_ATTR_TYPE"
      from md_types.type_link_attrs x
      join md_types.type_links tl on tl.id_parent_type = x.id_parent_type and tl.id_child_type = x.id_child_type
         and tl.id_link_type = x.id_link_type
      join md_types.link_types l on l.id = x.id_link_type
      join md_types.attributes a on a.id = x.id_attr
      where x.id_parent_type = md_integration.type_id(p_parentName) and x.id_child_type = md_integration.type_id(p_typeName)
        and not exists (select 1 from md_bo.dependent_rules d
                        where d.id_type_bo = md_bo.type_bo_id(p_typeName, p_groupName, p_conceptName)
                          and d.id_type_link = tl.id and d.id_attr = a.id)
      order by l.name, a.name;
   return cr;
end $$;

-- Independent attributes of a type (or of a link from a parent type to it) and their rules
create or replace function md_bo.prAddBOIndependentAttribute(p_typeName text, p_attributeName text) returns void language sql as $$
   insert into md_bo.independent_attrs (id_type, id_type_link, id_attr)
   values (md_integration.type_id(p_typeName), null, md_bo.attr_id(p_attributeName)) on conflict do nothing
$$;
create or replace function md_bo.prUpdateBOIndependentAttribute(p_typeName text, p_attributeName text, p_allowEdit smallint)
returns void language sql as $$
   update md_bo.independent_attrs set allow_edit = (p_allowEdit <> 0)
   where id = md_bo.independent_id(p_typeName, null, null, p_attributeName)
$$;
create or replace function md_bo.prDelBOIndependentAttribute(p_typeName text, p_attributeName text) returns void language sql as $$
   delete from md_bo.independent_attrs where id = md_bo.independent_id(p_typeName, null, null, p_attributeName)
$$;
create or replace function md_bo.prAddBOIndependentLinkAttr(p_typeName text, p_parentTypeName text, p_linkName text,
   p_attributeName text) returns void language sql as $$
   insert into md_bo.independent_attrs (id_type, id_type_link, id_attr)
   values (md_integration.type_id(p_typeName), md_bo.type_link_id(p_parentTypeName, p_typeName, p_linkName),
      md_bo.attr_id(p_attributeName)) on conflict do nothing
$$;
create or replace function md_bo.prUpdateBOIndependentLinkAttr(p_typeName text, p_parentTypeName text, p_linkName text,
   p_attributeName text, p_allowEdit smallint) returns void language sql as $$
   update md_bo.independent_attrs set allow_edit = (p_allowEdit <> 0)
   where id = md_bo.independent_id(p_typeName, p_parentTypeName, p_linkName, p_attributeName)
$$;
create or replace function md_bo.prDelBOIndependentLinkAttr(p_typeName text, p_parentTypeName text, p_linkName text,
   p_attributeName text) returns void language sql as $$
   delete from md_bo.independent_attrs where id = md_bo.independent_id(p_typeName, p_parentTypeName, p_linkName, p_attributeName)
$$;
-- The independent attributes with the names of their attribute, link and parent type.
create or replace view md_bo.independent_attr_rows as
   select i.id, i.id_type, case when i.id_type_link is null then i.id end as "_TYPE_AND_ATTRIBUTE_ID", tl.id as "_TYPE_AND_TYPE_ID",
          case when i.id_type_link is not null then i.id end as "_TYPE_AND_LINK_ATTR_ID", p.id as "_PARENT_ID",
          p.name as "_PARENT_NAME", l.id as "_LINK_ID", l.name as "_LINK_NAME", a.id as "_ATTRIBUTE_ID",
          a.name as "_ATTRIBUTE_NAME", i.allow_edit as "_ALLOW_EDIT"
   from md_bo.independent_attrs i
   join md_types.attributes a on a.id = i.id_attr
   left join md_types.type_links tl on tl.id = i.id_type_link
   left join md_types.types p on p.id = tl.id_parent_type
   left join md_types.link_types l on l.id = tl.id_link_type;
create or replace function md_bo.prGetBOIndependentAttributes(p_typeName text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select "_TYPE_AND_ATTRIBUTE_ID", "_TYPE_AND_TYPE_ID", "_TYPE_AND_LINK_ATTR_ID", "_PARENT_ID", "_PARENT_NAME", "_LINK_ID",
             "_LINK_NAME", "_ATTRIBUTE_ID", "_ATTRIBUTE_NAME", "_ALLOW_EDIT"
      from md_bo.independent_attr_rows where id_type = md_integration.type_id(p_typeName) order by id;
   return cr;
end $$;
create or replace function md_bo.prGetBOIndependentAttributesWithBR(p_typeName text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select i."_TYPE_AND_ATTRIBUTE_ID", i."_TYPE_AND_TYPE_ID", i."_TYPE_AND_LINK_ATTR_ID", i."_PARENT_ID", i."_PARENT_NAME",
             i."_LINK_ID", i."_LINK_NAME", i."_ATTRIBUTE_ID", i."_ATTRIBUTE_NAME", i."_ALLOW_EDIT", r.id as "_BINDING_RULE_ID",
             r.group_name as "_GROUP_NAME", r.concept_name as "_CONCEPT_NAME", r.ord as "_ORDER", r.binding_rule as "_BINDING_RULE"
      from md_bo.independent_attr_rows i left join md_bo.independent_rules r on r.id_independent = i.id
      where i.id_type = md_integration.type_id(p_typeName)
      order by i.id, r.ord, r.id;
   return cr;
end $$;
create or replace function md_bo.prAddBOIndependentAttrBindingRule(p_typeName text, p_attributeName text, p_groupName text,
   p_conceptName text, p_bindingRule text, out p_result integer) language sql as $$
   insert into md_bo.independent_rules (id_independent, group_name, concept_name, binding_rule, ord)
   select i.id, p_groupName, p_conceptName, p_bindingRule,
          (select coalesce(max(r.ord) + 1, 0) from md_bo.independent_rules r where r.id_independent = i.id)
   from md_bo.independent_attrs i where i.id = md_bo.independent_id(p_typeName, null, null, p_attributeName)
   returning id
$$;
create or replace function md_bo.prAddBOIndependentLinkAttrBindingRule(p_typeName text, p_parentTypeName text, p_linkName text,
   p_attributeName text, p_groupName text, p_conceptName text, p_bindingRule text, out p_result integer) language sql as $$
   insert into md_bo.independent_rules (id_independent, group_name, concept_name, binding_rule, ord)
   select i.id, p_groupName, p_conceptName, p_bindingRule,
          (select coalesce(max(r.ord) + 1, 0) from md_bo.independent_rules r where r.id_independent = i.id)
   from md_bo.independent_attrs i where i.id = md_bo.independent_id(p_typeName, p_parentTypeName, p_linkName, p_attributeName)
   returning id
$$;
create or replace function md_bo.prUpdateBOIndependentAttrBindingRule(p_id integer, p_groupName text, p_conceptName text,
   p_bindingRule text) returns void language sql as $$
   update md_bo.independent_rules set group_name = p_groupName, concept_name = p_conceptName, binding_rule = p_bindingRule
   where id = p_id
$$;
create or replace function md_bo.prUpdateBOIndependentLinkAttrBindingRule(p_id integer, p_groupName text, p_conceptName text,
   p_bindingRule text) returns void language sql as $$
   select md_bo.prUpdateBOIndependentAttrBindingRule(p_id, p_groupName, p_conceptName, p_bindingRule)
$$;
create or replace function md_bo.prSetBOIndependentAttrBindingRuleOrder(p_id integer, p_order integer) returns void language sql as $$
   update md_bo.independent_rules set ord = p_order where id = p_id
$$;
create or replace function md_bo.prSetBOIndependentLinkAttrBindingRuleOrder(p_id integer, p_order integer) returns void
language sql as $$
   select md_bo.prSetBOIndependentAttrBindingRuleOrder(p_id, p_order)
$$;
create or replace function md_bo.prDelBOIndependentAttrBindingRule(p_id integer) returns void language sql as $$
   delete from md_bo.independent_rules where id = p_id
$$;
create or replace function md_bo.prDelBOIndependentLinkAttrBindingRule(p_id integer) returns void language sql as $$
   select md_bo.prDelBOIndependentAttrBindingRule(p_id)
$$;
create or replace function md_bo.prGetBOIndependentAttrBindingRules(p_typeName text, p_attributeName text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID", r.ord as "_ORDER", r.group_name as "_GROUP_NAME", r.concept_name as "_CONCEPT_NAME",
             r.binding_rule as "_BINDING_RULE"
      from md_bo.independent_rules r where r.id_independent = md_bo.independent_id(p_typeName, null, null, p_attributeName)
      order by r.ord, r.id;
   return cr;
end $$;
create or replace function md_bo.prGetBOIndependentLinkAttrBindingRules(p_typeName text, p_parentTypeName text,
   p_linkName text, p_attributeName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID", r.ord as "_ORDER", r.group_name as "_GROUP_NAME", r.concept_name as "_CONCEPT_NAME",
             r.binding_rule as "_BINDING_RULE"
      from md_bo.independent_rules r
      where r.id_independent = md_bo.independent_id(p_typeName, p_parentTypeName, p_linkName, p_attributeName)
      order by r.ord, r.id;
   return cr;
end $$;
create or replace function md_bo.prGetNonIntegratedBOIndependentAttrList(p_typeName text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select ta.id as "_ID", a.id as "_ATTR_ID", a.name as "_ATTR_NAME", a.attr_type::integer as "_ATTR_TYPE"
      from md_types.type_attrs ta join md_types.attributes a on a.id = ta.id_attr
      where ta.id_type = md_integration.type_id(p_typeName)
        and not exists (select 1 from md_bo.independent_attrs i
                        where i.id_type = ta.id_type and i.id_type_link is null and i.id_attr = a.id)
      order by a.name;
   return cr;
end $$;
create or replace function md_bo.prGetNonIntegratedBOIndependentLinkAttrList(p_typeName text, p_parentName text,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select tl.id as "_ID", l.id as "_LINK_ID", l.name as "_LINK_NAME", a.id as "_ATTR_ID", a.name as "_ATTR_NAME",
             a.attr_type::integer as "_ATTR_TYPE"
      from md_types.type_link_attrs x
      join md_types.type_links tl on tl.id_parent_type = x.id_parent_type and tl.id_child_type = x.id_child_type
         and tl.id_link_type = x.id_link_type
      join md_types.link_types l on l.id = x.id_link_type
      join md_types.attributes a on a.id = x.id_attr
      where x.id_parent_type = md_integration.type_id(p_parentName) and x.id_child_type = md_integration.type_id(p_typeName)
        and not exists (select 1 from md_bo.independent_attrs i
                        where i.id_type = x.id_child_type and i.id_type_link = tl.id and i.id_attr = a.id)
      order by l.name, a.name;
   return cr;
end $$;

-- Classification binding rules of a type
create or replace function md_bo.prGetPolynomClassificationBindingRules(p_typeName text, cr refcursor) returns refcursor
language plpgsql as $$
begin
   open cr for
      select r.id as "_ID", r.ord as "_ORDER", r.group_name as "_GROUP_NAME", r.concept_name as "_CONCEPT_NAME",
             r.binding_rule as "_BINDING_RULE"
      from md_bo.classification_rules r where r.id_type = md_integration.type_id(p_typeName)
      order by r.ord, r.id;
   return cr;
end $$;
create or replace function md_bo.prAddPolynomClassificationBindingRule(p_typeName text, p_groupName text, p_conceptName text,
   p_bindingRule text, out p_result integer) language sql as $$
   insert into md_bo.classification_rules (id_type, group_name, concept_name, binding_rule, ord)
   select t.id, p_groupName, p_conceptName, p_bindingRule,
          (select coalesce(max(r.ord) + 1, 0) from md_bo.classification_rules r where r.id_type = t.id)
   from md_types.types t where t.name = p_typeName
   returning id
$$;
create or replace function md_bo.prUpdatePolynomClassificationBindingRule(p_typeName text, p_groupNameOld text,
   p_conceptNameOld text, p_groupNameNew text, p_conceptNameNew text, p_bindingRule text) returns void language sql as $$
   update md_bo.classification_rules set group_name = p_groupNameNew, concept_name = p_conceptNameNew, binding_rule = p_bindingRule
   where id_type = md_integration.type_id(p_typeName) and group_name is not distinct from p_groupNameOld
     and concept_name is not distinct from p_conceptNameOld
$$;
create or replace function md_bo.prDelPolynomClassificationBindingRule(p_typeName text, p_groupName text, p_conceptName text)
returns void language sql as $$
   delete from md_bo.classification_rules
   where id_type = md_integration.type_id(p_typeName) and group_name is not distinct from p_groupName
     and concept_name is not distinct from p_conceptName
$$;

-- A change of the associations of types counts as a change of the metadata (md_types.metadata_version).
do $$
declare t text;
begin
   foreach t in array array['type_polynom', 'state_map', 'link_quantity_rules', 'dependent_rules', 'independent_attrs',
      'independent_rules'] loop
      execute format('drop trigger if exists bump_version on md_bo.%I', t);
      execute format('create trigger bump_version after insert or update or delete on md_bo.%I
         for each statement execute function md_types.bump_metadata_version()', t);
   end loop;
end $$;
