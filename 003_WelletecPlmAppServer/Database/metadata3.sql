-- Cards (forms of object types, by user group) and input templates (masks of attribute values), as
-- DbLoodsmanSession.Cards.cs calls them.
create schema if not exists md_cards;
create schema if not exists md_templates;

-- The links allowed between types (parent type, child type, link type).
create table if not exists md_types.type_links (
   id             serial primary key,
   id_parent_type integer not null references md_types.types (id) on delete cascade,
   id_child_type  integer not null references md_types.types (id) on delete cascade,
   id_link_type   integer not null references md_types.link_types (id) on delete cascade,
   unique (id_parent_type, id_child_type, id_link_type)
);

-- A type and its ancestors; depth 0 is the type itself.
create or replace function md_types.type_ancestors(p_idType integer) returns table (id integer, depth integer)
language sql stable as $$
   with recursive a(id, depth) as (
      select p_idType, 0
      union all
      select t.id_parent, a.depth + 1 from a join md_types.types t on t.id = a.id where t.id_parent is not null)
   select id, depth from a
$$;

create table if not exists md_cards.cards (
   id         serial primary key,
   name       text not null unique,
   components text
);
create table if not exists md_cards.card_attrs (
   id_card    integer not null references md_cards.cards (id) on delete cascade,
   id_attr    integer not null references md_types.attributes (id) on delete cascade,
   components text,
   primary key (id_card, id_attr)
);
create table if not exists md_cards.card_type_groups (
   id_card  integer not null references md_cards.cards (id) on delete cascade,
   id_type  integer not null references md_types.types (id) on delete cascade,
   id_group integer not null references md_types.groups (id) on delete cascade,
   primary key (id_card, id_type, id_group)
);

create or replace function md_cards.card_id(p_name text) returns integer language sql stable as $$
   select id from md_cards.cards where name = p_name
$$;

create or replace function md_cards.prDelCard(p_name text) returns void language sql as $$
   delete from md_cards.cards where name = p_name
$$;

create or replace function md_cards.prDelCardAllAttr(p_name text) returns void language sql as $$
   delete from md_cards.card_attrs where id_card = md_cards.card_id(p_name)
$$;

create or replace function md_cards.prDelCardTypeAllUsergroup(p_cardName text, p_typeName text) returns void language sql as $$
   delete from md_cards.card_type_groups
   where id_card = md_cards.card_id(p_cardName) and id_type = (select id from md_types.types where name = p_typeName)
$$;

create or replace function md_cards.prDelCardTypeUsergroup(p_cardName text, p_typeName text, p_groupName text) returns void language sql as $$
   delete from md_cards.card_type_groups
   where id_card = md_cards.card_id(p_cardName) and id_type = (select id from md_types.types where name = p_typeName)
     and id_group = (select id from md_types.groups where name = p_groupName)
$$;

create or replace function md_cards.prGetAllCardGroupTypes(p_idCard integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.name as "_TYPE", g.name as "_GROUP"
   from md_cards.card_type_groups x join md_types.types t on t.id = x.id_type join md_types.groups g on g.id = x.id_group
   where x.id_card = p_idCard order by t.name, g.name;
   return cr;
end $$;

create or replace function md_cards.prGetAllCards(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", components as "_COMPONENTS" from md_cards.cards order by name;
   return cr;
end $$;

create or replace function md_cards.prGetCardAttributes(p_idCard integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ID", a.name as "_NAME", a.attr_type::integer as "_ATTRTYPE", x.components as "_COMPONENTS"
   from md_cards.card_attrs x join md_types.attributes a on a.id = x.id_attr
   where x.id_card = p_idCard order by a.name;
   return cr;
end $$;

create or replace function md_cards.prGetCardComponents(p_idCard integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select components as "_COMPONENTS" from md_cards.cards where id = p_idCard;
   return cr;
end $$;

create or replace function md_cards.prGetCards(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME" from md_cards.cards order by name;
   return cr;
end $$;

create or replace function md_cards.prGetCardTypeGroups(p_idCard integer, p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select g.id as "_ID", g.name as "_NAME"
   from md_cards.card_type_groups x join md_types.groups g on g.id = x.id_group
   where x.id_card = p_idCard and x.id_type = p_idType order by g.name;
   return cr;
end $$;

-- The documents (p_isDocument 1) or other types (0) the card is used for.
create or replace function md_cards.prGetCardTypes(p_idCard integer, p_isDocument integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select distinct t.id as "_ID", t.name as "_NAME"
   from md_cards.card_type_groups x join md_types.types t on t.id = x.id_type
   where x.id_card = p_idCard and t.is_document = p_isDocument order by t.name;
   return cr;
end $$;

create or replace function md_cards.prGetTypeCards(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select distinct c.id as "_ID", c.name as "_NAME"
   from md_cards.card_type_groups x join md_cards.cards c on c.id = x.id_card
   where x.id_type = p_idType order by c.name;
   return cr;
end $$;

create or replace function md_cards.prGetTypeGroupCard(p_idType integer, p_idUserGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select c.id as "_ID", c.name as "_NAME"
   from md_cards.card_type_groups x join md_cards.cards c on c.id = x.id_card
   where x.id_type = p_idType and x.id_group = p_idUserGroup;
   return cr;
end $$;

create or replace function md_cards.prNewCard(p_name text, p_components text) returns void language sql as $$
   insert into md_cards.cards (name, components) values (p_name, p_components)
$$;

create or replace function md_cards.prNewCardAttribute(p_cardName text, p_attrName text, p_components text) returns void language sql as $$
   insert into md_cards.card_attrs
   select md_cards.card_id(p_cardName), a.id, p_components from md_types.attributes a where a.name = p_attrName
   on conflict (id_card, id_attr) do update set components = excluded.components
$$;

create or replace function md_cards.prNewCardTypeUsergroup(p_cardName text, p_typeName text, p_groupName text) returns void language sql as $$
   insert into md_cards.card_type_groups
   select md_cards.card_id(p_cardName), t.id, g.id from md_types.types t, md_types.groups g
   where t.name = p_typeName and g.name = p_groupName
   on conflict do nothing
$$;

create or replace function md_cards.prRenameCard(p_name text, p_newName text) returns void language sql as $$
   update md_cards.cards set name = p_newName where name = p_name
$$;

create or replace function md_cards.prUpdateCard(p_name text, p_newName text, p_components text) returns void language sql as $$
   update md_cards.cards set name = p_newName, components = p_components where name = p_name
$$;

-- Input templates and where they apply: an attribute, the key attribute of a type, an attribute of a
-- type, an attribute of a link between types. Bindings of a type hold for its descendants
-- (_INHERITED 1 there).
create table if not exists md_templates.templates (
   id          serial primary key,
   name        text not null unique,
   mask        text,
   description text
);
create table if not exists md_templates.attr_templates (
   id_attr     integer not null references md_types.attributes (id) on delete cascade,
   id_template integer not null references md_templates.templates (id) on delete cascade,
   is_active   integer not null default 1,
   primary key (id_attr, id_template)
);
create table if not exists md_templates.key_attr_templates (
   id_type     integer not null references md_types.types (id) on delete cascade,
   id_template integer not null references md_templates.templates (id) on delete cascade,
   is_active   smallint not null default 1,
   primary key (id_type, id_template)
);
create table if not exists md_templates.type_attr_templates (
   id_type     integer not null references md_types.types (id) on delete cascade,
   id_attr     integer not null references md_types.attributes (id) on delete cascade,
   id_template integer not null references md_templates.templates (id) on delete cascade,
   is_active   smallint not null default 1,
   primary key (id_type, id_attr, id_template)
);
create table if not exists md_templates.type_link_attr_templates (
   id_type_link integer not null references md_types.type_links (id) on delete cascade,
   id_attr      integer not null references md_types.attributes (id) on delete cascade,
   id_template  integer not null references md_templates.templates (id) on delete cascade,
   is_active    smallint not null default 1,
   primary key (id_type_link, id_attr, id_template)
);

create or replace function md_templates.prAddAttrTemplate(p_idAttr integer, p_idTemplate integer, p_isActive integer) returns void language sql as $$
   insert into md_templates.attr_templates values (p_idAttr, p_idTemplate, p_isActive)
   on conflict (id_attr, id_template) do update set is_active = excluded.is_active
$$;

create or replace function md_templates.prAddKeyAttrTemplate(p_idType integer, p_idTemplate integer, p_isActive smallint) returns void language sql as $$
   insert into md_templates.key_attr_templates values (p_idType, p_idTemplate, p_isActive)
   on conflict (id_type, id_template) do update set is_active = excluded.is_active
$$;

create or replace function md_templates.prAddTypeAttrTemplate(p_idType integer, p_idAttr integer, p_idTemplate integer,
   p_isActive smallint) returns void language sql as $$
   insert into md_templates.type_attr_templates values (p_idType, p_idAttr, p_idTemplate, p_isActive)
   on conflict (id_type, id_attr, id_template) do update set is_active = excluded.is_active
$$;

create or replace function md_templates.type_link_id(p_parentName text, p_childName text, p_linkName text) returns integer language sql stable as $$
   select tl.id from md_types.type_links tl
   join md_types.types p on p.id = tl.id_parent_type join md_types.types c on c.id = tl.id_child_type
   join md_types.link_types l on l.id = tl.id_link_type
   where p.name = p_parentName and c.name = p_childName and l.name = p_linkName
$$;

create or replace function md_templates.prAddTypesLinkAttrTemplate(p_parentName text, p_childName text, p_linkName text,
   p_attrName text, p_templateName text, p_isActive integer) returns void language sql as $$
   insert into md_templates.type_link_attr_templates
   select md_templates.type_link_id(p_parentName, p_childName, p_linkName), a.id, t.id, p_isActive
   from md_types.attributes a, md_templates.templates t where a.name = p_attrName and t.name = p_templateName
   on conflict (id_type_link, id_attr, id_template) do update set is_active = excluded.is_active
$$;

create or replace function md_templates.prDelAttrTemplate(p_idAttr integer, p_idTemplate integer) returns void language sql as $$
   delete from md_templates.attr_templates where id_attr = p_idAttr and id_template = p_idTemplate
$$;

create or replace function md_templates.prDelKeyAttrTemplate(p_idType integer, p_idTemplate integer) returns void language sql as $$
   delete from md_templates.key_attr_templates where id_type = p_idType and id_template = p_idTemplate
$$;

create or replace function md_templates.prDelTemplate(p_id integer) returns void language sql as $$
   delete from md_templates.templates where id = p_id
$$;

create or replace function md_templates.prDelTypeAttrTemplate(p_idType integer, p_idAttr integer, p_idTemplate integer) returns void language sql as $$
   delete from md_templates.type_attr_templates where id_type = p_idType and id_attr = p_idAttr and id_template = p_idTemplate
$$;

create or replace function md_templates.prDelTypesLinkAttrTemplate(p_parentName text, p_childName text, p_linkName text,
   p_attrName text, p_templateName text) returns void language sql as $$
   delete from md_templates.type_link_attr_templates
   where id_type_link = md_templates.type_link_id(p_parentName, p_childName, p_linkName)
     and id_attr = (select id from md_types.attributes where name = p_attrName)
     and id_template = (select id from md_templates.templates where name = p_templateName)
$$;

create or replace function md_templates.prGetAttrTemplates(p_idAttr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_ID", t.name as "_NAME", t.mask as "_MASK", t.description as "_DESCRIPTION", x.is_active as "_IS_ACTIVE"
   from md_templates.attr_templates x join md_templates.templates t on t.id = x.id_template
   where x.id_attr = p_idAttr order by t.name;
   return cr;
end $$;

create or replace function md_templates.prGetInputTemplates(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_ID", name as "_NAME", description as "_DESCRIPTION", mask as "_MASK"
   from md_templates.templates order by name;
   return cr;
end $$;

create or replace function md_templates.prGetKeyAttrTemplates(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_ID", t.name as "_NAME", t.mask as "_MASK", t.description as "_DESCRIPTION",
      x.is_active as "_IS_ACTIVE", (a.depth > 0)::integer::smallint as "_INHERITED"
   from md_types.type_ancestors(p_idType) a
   join md_templates.key_attr_templates x on x.id_type = a.id join md_templates.templates t on t.id = x.id_template
   order by a.depth, t.name;
   return cr;
end $$;

create or replace function md_templates.prGetTypeAttrTemplates(p_idType integer, p_idAttr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_ID", t.name as "_NAME", t.mask as "_MASK", t.description as "_DESCRIPTION",
      x.is_active as "_IS_ACTIVE", (a.depth > 0)::integer::smallint as "_INHERITED"
   from md_types.type_ancestors(p_idType) a
   join md_templates.type_attr_templates x on x.id_type = a.id join md_templates.templates t on t.id = x.id_template
   where x.id_attr = p_idAttr order by a.depth, t.name;
   return cr;
end $$;

create or replace function md_templates.prGetTypeLinkAttrTemplates(p_idTypeLinks integer, p_idAttr integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.id as "_ID", t.name as "_NAME", t.mask as "_MASK", t.description as "_DESCRIPTION",
      x.is_active as "_IS_ACTIVE", 0::smallint as "_INHERITED"
   from md_templates.type_link_attr_templates x join md_templates.templates t on t.id = x.id_template
   where x.id_type_link = p_idTypeLinks and x.id_attr = p_idAttr order by t.name;
   return cr;
end $$;

create or replace function md_templates.prNewTemplate(p_name text, p_mask text, p_description text, out p_result integer) language sql as $$
   insert into md_templates.templates (name, mask, description) values (p_name, p_mask, p_description) returning id
$$;

create or replace function md_templates.prUpdateTemplate(p_id integer, p_name text, p_mask text, p_description text) returns void language sql as $$
   update md_templates.templates set name = p_name, mask = p_mask, description = p_description where id = p_id
$$;
