-- What the import of a package writes (DbLoodsmanSession.Import.cs, PROC_NewLink, PROC_AddLinkAttrValue and
-- PROC_GrantRightsForObject): new object versions with their state, attribute values, files and users' rights, and the
-- links between versions with their type, quantities and attribute values.
create schema if not exists dt_links;

create sequence if not exists dt_objects.versions_id_seq owned by dt_objects.versions.id;
alter table dt_objects.versions alter column id set default nextval('dt_objects.versions_id_seq');
alter table dt_objects.versions add column if not exists state text;

create sequence if not exists dt_objects.links_id_seq owned by dt_objects.links.id;
alter table dt_objects.links alter column id set default nextval('dt_objects.links_id_seq');
alter table dt_objects.links add column if not exists id_link_type integer;
alter table dt_objects.links add column if not exists min_quantity double precision not null default 1;
alter table dt_objects.links add column if not exists max_quantity double precision not null default 1;
alter table dt_objects.links add column if not exists measure text;
alter table dt_objects.links add column if not exists unit text;

-- The value of an attribute (md_types.attributes) of a version: text, or the content of a binary attribute.
create table if not exists dt_objects.attr_values (
   id_version integer not null references dt_objects.versions (id),
   id_attr    integer not null,
   value      text,
   content    bytea,
   primary key (id_version, id_attr)
);

-- The files of a version as the package names them.
create table if not exists dt_objects.files (
   id         serial primary key,
   id_version integer not null references dt_objects.versions (id),
   name       text,
   file_name  text,
   path       text,
   crc        bigint
);

-- A new version of an object; 0 when the database already holds this type, product and version.
create or replace function dt_objects.prImportVersion(p_stType text, p_stProduct text, p_stVersion text, p_stState text,
   out p_inIdVersion integer) language plpgsql as $$
begin
   if exists (select 1 from dt_objects.versions v
              where v.type_name = p_stType and v.product = p_stProduct and v.version = p_stVersion) then
      p_inIdVersion := 0;
   else
      insert into dt_objects.versions (type_name, product, version, state) values (p_stType, p_stProduct, p_stVersion, p_stState)
      returning id into p_inIdVersion;
   end if;
end $$;

create or replace function dt_objects.prImportAttrValue(p_inIdVersion integer, p_inIdAttr integer, p_stValue text, p_binContent bytea)
returns void language sql as $$
   insert into dt_objects.attr_values (id_version, id_attr, value, content) values (p_inIdVersion, p_inIdAttr, p_stValue, p_binContent)
$$;

create or replace function dt_objects.prImportFile(p_inIdVersion integer, p_stName text, p_stFileName text, p_stPath text, p_inCrc bigint)
returns void language sql as $$
   insert into dt_objects.files (id_version, name, file_name, path, crc) values (p_inIdVersion, p_stName, p_stFileName, p_stPath, p_inCrc)
$$;

-- PROC_NewLink: a link of the named type from the parent version to the child version, each given by its id or, for an
-- id of 0, by type, product and version. This form keeps no work project (lock_id) and checks no link rules (check_rules).
create or replace function dt_links.prnewlinks(p_obj_id integer, parent_type text, parent_product text, parent_version text,
   c_obj_id integer, child_type text, child_product text, child_version text, link_name text,
   minquantity double precision, maxquantity double precision, measure text, unit text, lock_id integer, check_rules integer,
   out idlink integer) language plpgsql as $$
begin
   if not exists (select 1 from md_types.link_types t where t.name = link_name) then
      raise exception 'Тип связи [%] отсутствует в конфигурации.', link_name;
   end if;
   insert into dt_objects.links (parent_id, child_id, id_link_type, min_quantity, max_quantity, measure, unit)
   values (coalesce(nullif(p_obj_id, 0), (select v.id from dt_objects.versions v
                                          where v.type_name = parent_type and v.product = parent_product and v.version = parent_version)),
           coalesce(nullif(c_obj_id, 0), (select v.id from dt_objects.versions v
                                          where v.type_name = child_type and v.product = child_product and v.version = child_version)),
           (select t.id from md_types.link_types t where t.name = link_name), minquantity, maxquantity, measure, unit)
   returning id into idlink;
end $$;

-- PROC_AddLinkAttrValue: the value of an attribute (by name) of a link. This form keeps no work project (lock_id) and
-- checks no rules (check_rules).
create schema if not exists dt_attributes;

create table if not exists dt_objects.link_attr_values (
   id_link    integer not null references dt_objects.links (id),
   id_attr    integer not null,
   value      text,
   content    bytea,
   is_unicode smallint not null default 0,
   unit       text,
   guid       text,
   primary key (id_link, id_attr)
);

create or replace function dt_attributes.praddlinkattrvalue(idlink integer, sattribute text, sattr_value text, image_value bytea,
   p_biIsUnicode smallint, idunit text, guid text, lock_id integer, check_rules integer) returns void language plpgsql as $$
declare
   v_attr integer := (select a.id from md_types.attributes a where a.name = sattribute);
begin
   if v_attr is null then
      raise exception 'Атрибут [%] не найден.', sattribute;
   end if;
   insert into dt_objects.link_attr_values (id_link, id_attr, value, content, is_unicode, unit, guid)
   values (idlink, v_attr, sattr_value, image_value, coalesce(p_biIsUnicode, 0), idunit, guid);
end $$;

-- PROC_GrantRightsForObject, PROC_GrantRoleRightsForObject, PROC_GrantDepRightsForObject: the rights on a version of a
-- user (subject_type 0), a role (3, md_types.groups) or a department (2, md_types.org_units); privileges 0 none, 1 read,
-- 2 read and write, 3 full.
create schema if not exists dt_access;

create table if not exists dt_access.version_rights (
   id_version   integer not null references dt_objects.versions (id),
   subject_type smallint not null,
   id_subject   integer not null,
   privileges   integer not null,
   primary key (id_version, subject_type, id_subject)
);

create or replace function dt_access.prGrantVersionRights(p_inIdVersion integer, p_inSubjectType smallint, p_inIdSubject integer,
   p_inPrivileges integer) returns void language sql as $$
   insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges)
   values (p_inIdVersion, p_inSubjectType, p_inIdSubject, p_inPrivileges)
   on conflict (id_version, subject_type, id_subject) do update set privileges = excluded.privileges
$$;

create or replace function dt_access.prgrantrightsforobject(p_inidversion integer, p_iniduser integer, p_inprivileges integer)
returns void language sql as $$ select dt_access.prGrantVersionRights(p_inidversion, 0::smallint, p_iniduser, p_inprivileges) $$;

create or replace function dt_access.prgrantrolesrightsforobject(p_inidversion integer, p_inidrole integer, p_inprivileges integer)
returns void language sql as $$ select dt_access.prGrantVersionRights(p_inidversion, 3::smallint, p_inidrole, p_inprivileges) $$;

create or replace function dt_access.prgrantdeprightsforobject(p_inidversion integer, p_iniddepartment integer, p_inprivileges integer)
returns void language sql as $$ select dt_access.prGrantVersionRights(p_inidversion, 2::smallint, p_iniddepartment, p_inprivileges) $$;
