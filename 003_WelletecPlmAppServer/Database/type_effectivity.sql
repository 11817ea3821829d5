-- The effectivity configuration (DbLoodsmanSession.Effectivity.cs): effectivity types and their attributes,
-- the object types an effectivity type is available to (inherited by subtypes, with its copy options), the
-- access of roles (user groups) to it by state, and the attribute set when a link determines a document.
-- Booleans come as smallint (0 or 1), as DbSession sends them.
create schema if not exists md_effectivity;

create table if not exists md_effectivity.eff_types (
   id                  serial primary key,
   name                text not null unique,
   can_ref_end_product boolean not null default false
);
create table if not exists md_effectivity.eff_type_attrs (
   id_eff_type integer not null references md_effectivity.eff_types (id) on delete cascade,
   id_attr     integer not null references md_types.attributes (id) on delete cascade,
   primary key (id_eff_type, id_attr)
);
create table if not exists md_effectivity.type_eff_types (
   id                      serial primary key,
   id_type                 integer not null references md_types.types (id) on delete cascade,
   id_eff_type             integer not null references md_effectivity.eff_types (id) on delete cascade,
   on_create_do_copy       smallint not null default 0,
   on_create_copy_do_copy  smallint not null default 0,
   unique (id_type, id_eff_type)
);
create table if not exists md_effectivity.type_state_access (
   id_type     integer not null references md_types.types (id) on delete cascade,
   id_state    integer not null references md_types.states (id) on delete cascade,
   id_eff_type integer not null references md_effectivity.eff_types (id) on delete cascade,
   id_group    integer not null references md_types.groups (id) on delete cascade,
   access      smallint not null,
   primary key (id_type, id_state, id_eff_type, id_group)
);
-- idTypeRel is an allowed link between types (md_types.type_links), idDoc the document type.
create table if not exists md_effectivity.link_doc_attrs (
   id_doc      integer not null references md_types.types (id) on delete cascade,
   id_type_rel integer not null references md_types.type_links (id) on delete cascade,
   id_attr     integer not null references md_types.attributes (id) on delete cascade,
   primary key (id_doc, id_type_rel)
);

create or replace function md_effectivity.prNewEffectivityType(p_name text, out p_result integer) language sql as $$
   insert into md_effectivity.eff_types (name) values (p_name) returning id
$$;

create or replace function md_effectivity.prGetEffs(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select id as "_EFF_ID", name as "_EFF_NAME", can_ref_end_product as "_CAN_REF_END_PRODUCT"
               from md_effectivity.eff_types order by name;
   return cr;
end $$;

create or replace function md_effectivity.prRenameEffectivityType(p_idEff integer, p_newName text) returns void language sql as $$
   update md_effectivity.eff_types set name = p_newName where id = p_idEff
$$;

create or replace function md_effectivity.prDeleteEffectivityType(p_idEff integer) returns void language sql as $$
   delete from md_effectivity.eff_types where id = p_idEff
$$;

create or replace function md_effectivity.prSetCanRefEndProductEff(p_idEff integer, p_canRef smallint) returns void language sql as $$
   update md_effectivity.eff_types set can_ref_end_product = p_canRef <> 0 where id = p_idEff
$$;

-- 1 when the attribute was added, 0 when the effectivity type already had it; an unknown name is an error.
create or replace function md_effectivity.prAddEffTypeAttribute(p_effTypeName text, p_attrName text, out p_result integer) language plpgsql as $$
declare
   v_eff integer := (select id from md_effectivity.eff_types where name = p_effTypeName);
   v_attr integer := (select id from md_types.attributes where name = p_attrName);
begin
   if v_eff is null then raise exception 'Effectivity type "%" not found', p_effTypeName; end if;
   if v_attr is null then raise exception 'Attribute "%" not found', p_attrName; end if;
   insert into md_effectivity.eff_type_attrs (id_eff_type, id_attr) values (v_eff, v_attr) on conflict do nothing;
   get diagnostics p_result = row_count;
end $$;

create or replace function md_effectivity.prDelEffTypeAttribute(p_effTypeName text, p_attrName text) returns void language sql as $$
   delete from md_effectivity.eff_type_attrs
   where id_eff_type = (select id from md_effectivity.eff_types where name = p_effTypeName)
     and id_attr = (select id from md_types.attributes where name = p_attrName)
$$;

-- The effectivity types of a type and of its ancestors (inherited), the nearest first.
create or replace function md_effectivity.prGetTypesEffectivityOfType(p_idType integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select x.id as "_ID", e.id as "_ID_EFF_TYPE", e.name as "_EFF_TYPE_NAME", (a.depth > 0)::integer as "_INHERITED",
                      x.on_create_do_copy::integer as "_ON_CREATE_DO_COPY", x.on_create_copy_do_copy::integer as "_ON_CREATE_COPY_DO_COPY"
               from md_types.type_ancestors(p_idType) a
               join md_effectivity.type_eff_types x on x.id_type = a.id
               join md_effectivity.eff_types e on e.id = x.id_eff_type
               order by a.depth, e.name;
   return cr;
end $$;

create or replace function md_effectivity.prAddTypeEffectivityToType(p_idType integer, p_idEff integer, out p_result integer) language sql as $$
   insert into md_effectivity.type_eff_types (id_type, id_eff_type) values (p_idType, p_idEff) returning id
$$;

create or replace function md_effectivity.prUpdateTypeEffectivityForType(p_idType integer, p_idEff integer, p_onCreateDoCopy smallint) returns void language sql as $$
   update md_effectivity.type_eff_types set on_create_do_copy = p_onCreateDoCopy where id_type = p_idType and id_eff_type = p_idEff
$$;

create or replace function md_effectivity.prDelTypeEffectivityFromType(p_idType integer, p_idEff integer) returns void language sql as $$
   delete from md_effectivity.type_eff_types where id_type = p_idType and id_eff_type = p_idEff
$$;

-- The access of roles to an effectivity type of a type (or of its ancestors: inherited) by state.
create or replace function md_effectivity.prGetTypeEffectivityOfTypeACL(p_idType integer, p_idEff integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select g.id as "_ID", g.name as "_NAME", x.access::integer as "_ACCESS", g.is_admin::integer as "_IS_ADMIN",
                      (a.depth > 0)::integer as "_INHERITED", s.id as "_STATE_ID", s.name as "_STATE_NAME"
               from md_types.type_ancestors(p_idType) a
               join md_effectivity.type_state_access x on x.id_type = a.id and x.id_eff_type = p_idEff
               join md_types.groups g on g.id = x.id_group
               join md_types.states s on s.id = x.id_state
               order by a.depth, s.name, g.name;
   return cr;
end $$;

-- Access 0 takes the role's access away, any other value grants it.
create or replace function md_effectivity.prSetTypeStateEffectivityAccess(p_typeId integer, p_stateId integer, p_effTypeId integer,
   p_roleName text, p_access smallint) returns void language plpgsql as $$
declare
   v_group integer := (select id from md_types.groups where name = p_roleName);
begin
   if v_group is null then raise exception 'Role "%" not found', p_roleName; end if;
   if p_access = 0 then
      delete from md_effectivity.type_state_access
      where id_type = p_typeId and id_state = p_stateId and id_eff_type = p_effTypeId and id_group = v_group;
   else
      insert into md_effectivity.type_state_access (id_type, id_state, id_eff_type, id_group, access)
      values (p_typeId, p_stateId, p_effTypeId, v_group, p_access)
      on conflict (id_type, id_state, id_eff_type, id_group) do update set access = excluded.access;
   end if;
end $$;

create or replace function md_effectivity.prSetAttrForLinkDeterminationDoc(p_idDoc integer, p_idTypeRel integer, p_idAttr integer) returns void language sql as $$
   insert into md_effectivity.link_doc_attrs (id_doc, id_type_rel, id_attr) values (p_idDoc, p_idTypeRel, p_idAttr)
   on conflict (id_doc, id_type_rel) do update set id_attr = excluded.id_attr
$$;

create or replace function md_effectivity.prDeleteLinkDeterminationDocAttr(p_idDoc integer, p_idTypeRel integer) returns void language sql as $$
   delete from md_effectivity.link_doc_attrs where id_doc = p_idDoc and id_type_rel = p_idTypeRel
$$;

create or replace function md_effectivity.prSetTypeEffectivityCopyOptions(p_typeId integer, p_effId integer, p_onVersion smallint, p_onCopy smallint) returns void language sql as $$
   update md_effectivity.type_eff_types set on_create_do_copy = p_onVersion, on_create_copy_do_copy = p_onCopy
   where id_type = p_typeId and id_eff_type = p_effId
$$;
