-- The information about object versions, their links, attributes and files that MainSystem/ObjectInfoSystem reads
-- (DbLoodsmanSession.ObjectInfo.cs). A version is seen by the session's user with the access level he holds on it
-- (dt_access.version_rights, given to him or to a role of his; an administrator holds full access, 3); versions he
-- holds no access on (0) are left out. The database keeps no labels and no revisions: those columns are 0 and ''. A version
-- taken into a work project (project_files.sql's dt_checkout) is locked (_ID_LOCK: the project; _LOCKED: 1 by the
-- session's user, 2 by another).
alter table dt_objects.versions add column if not exists date_of_create timestamp not null default localtimestamp;
alter table dt_objects.versions add column if not exists date_modify timestamp not null default localtimestamp;
alter table dt_objects.versions add column if not exists owner_id integer default nullif(current_setting('dt_id.lv_current_uid', true), '')::integer;
alter table dt_objects.files add column if not exists size bigint not null default 0;
alter table dt_objects.files add column if not exists created timestamp;
alter table dt_objects.files add column if not exists modified timestamp;
alter table dt_objects.files add column if not exists modified_utc timestamp;

-- His roles' rights on the version's type in its state keep his level between their default and maximum (metadataconf2.sql).
create or replace function dt_objects.fnAccessLevel(p_inIdVersion integer) returns integer language sql stable as $$
   select case when md_types.current_user_is_admin() <> 0 then 3 else md_conf.fnRoleLevel(p_inIdVersion, coalesce(
      (select max(r.privileges) from dt_access.version_rights r
       where r.id_version = p_inIdVersion
         and ((r.subject_type = 0 and r.id_subject = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
              or (r.subject_type = 3 and r.id_subject in (select gu.id_group from md_types.group_users gu
                                                           where gu.id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)))), 0)) end
$$;

-- The work project holding the version (null: none), and whether it is the session's user's (1) or another's (2); read at
-- run time, project_files.sql sorting after this file.
create or replace function dt_objects.fnLockId(p_inIdVersion integer) returns integer language plpgsql stable as $$
begin
   return (select o.id_project from dt_checkout.objects o where o.id_version = p_inIdVersion);
end $$;

create or replace function dt_objects.fnLocked(p_inIdLock integer) returns integer language plpgsql stable as $$
begin
   return case when p_inIdLock is null then 0
               when (select p.id_user from dt_checkout.projects p where p.id = p_inIdLock)
                    = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer then 1
               else 2 end;
end $$;

-- A version by its id, or when the id is 0 by type, product and version (an empty version: the last one); 0 if none.
create or replace function dt_objects.fnVersionId(p_stType text, p_stProduct text, p_stVersion text, p_inIdVersion integer)
returns integer language sql stable as $$
   select coalesce(case when coalesce(p_inIdVersion, 0) <> 0 then (select v.id from dt_objects.versions v where v.id = p_inIdVersion)
                        else (select max(v.id) from dt_objects.versions v
                              where v.type_name = p_stType and v.product = p_stProduct
                                and (v.version = p_stVersion or coalesce(p_stVersion, '') = '')) end, 0)
$$;

-- A version with its type, state, main object (the first version of its type and product) and access level.
create or replace view dt_objects.version_info as
   select v.id, (select min(w.id) from dt_objects.versions w where w.type_name = v.type_name and w.product = v.product) as id_main,
          v.type_name, coalesce(t.id, 0) as id_type, v.product, v.version, v.state, coalesce(s.id, 0) as id_state,
          coalesce(t.is_document, 0)::integer as is_document, v.guid::text as guid, v.date_of_create, v.date_modify, v.owner_id,
          (exists (select 1 from dt_objects.links l where l.parent_id = v.id))::integer as has_link,
          dt_objects.fnAccessLevel(v.id) as access_level, dt_objects.fnLockId(v.id) as id_lock
   from dt_objects.versions v
   left join md_types.types t on t.name = v.type_name
   left join md_types.states s on s.name = v.state;

-- The link types of a list (names or ids, separated by chr(1)); an empty list names every link type.
create or replace function dt_objects.fnLinkTypeIn(p_inIdLinkType integer, p_stLinkTypes text) returns boolean language sql stable as $$
   select coalesce(p_stLinkTypes, '') = ''
       or exists (select 1 from md_types.link_types t, unnest(string_to_array(p_stLinkTypes, chr(1))) n
                  where t.id = p_inIdLinkType and (t.name = n or t.id::text = n))
$$;

-- Mode 15 of GetInfoAboutVersion: the version itself.
create or replace function dt_objects.prGetVersionFullInfo(p_stType text, p_stProduct text, p_stVersion text, p_inIdVersion integer,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID_VERSION", i.type_name as "_TYPE", i.product as "_PRODUCT", i.version as "_VERSION",
                      i.state as "_STATE", 0 as "_REVISION", dt_objects.fnLocked(i.id_lock) as "_LOCKED", i.id_lock as "_ID_LOCK",
                      i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME", i.is_document as "_DOCUMENT",
                      i.has_link as "_HAS_LINK", i.date_of_create as "_DATEOFCREATE", i.date_modify as "_VERSION_DATE_MODIFITY",
                      i.owner_id as "_OWNER_ID", i.guid as "_GUID", '' as "_OBJECT_LOCATION"
               from dt_objects.version_info i
               where i.id = dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, p_inIdVersion) and i.access_level > 0;
   return cr;
end $$;

-- Modes 2 and 3 of GetInfoAboutVersion: the attribute values of the version, with the system attributes or without; the
-- binding rule a value was taken by (objectwrite_entries.sql's dt_objects.attr_bo): a type binding's (no catalogue object)
-- or an independent attribute's (with one).
create or replace function dt_objects.prGetVersionAttributes(p_stType text, p_stProduct text, p_stVersion text, p_inIdVersion integer,
   p_biWithSystem smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ID", a.name as "_NAME", a.attr_type as "_ATTRTYPE", av.value as "_VALUE",
                      null::text as "_ID_MEASURE", null::text as "_MEASURE", null::text as "_ID_UNIT", null::text as "_UNIT",
                      i.access_level as "_ACCESSLEVEL", a.is_system::integer as "_SYSTEM", av.value as "_BASE_VALUE",
                      a.name as "_ALIAS", '' as "_OBJECT_LOCATION",
                      case when coalesce(b.location, '') = '' then nullif(b.id_binding_rule, 0) end as "_DEPENDENT_ATTR_BR_ID",
                      case when coalesce(b.location, '') <> '' then nullif(b.id_binding_rule, 0) end as "_INDEPENDENT_ATTR_BR_ID"
               from dt_objects.version_info i
               join dt_objects.attr_values av on av.id_version = i.id
               join md_types.attributes a on a.id = av.id_attr
               left join dt_objects.attr_bo b on b.kind = 0 and b.id = i.id and b.id_attr = a.id
               where i.id = dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, p_inIdVersion) and i.access_level > 0
                 and (p_biWithSystem <> 0 or not a.is_system)
               order by a.name;
   return cr;
end $$;

-- Mode 7 of GetInfoAboutVersion: the files of the version; _LOCALNAME is the folder of the file.
create or replace function dt_objects.prGetVersionFiles(p_stType text, p_stProduct text, p_stVersion text, p_inIdVersion integer,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select f.id as "_ID_FILE", f.name as "_NAME", coalesce(f.path, '') as "_LOCALNAME", f.created as "_DATEOFCREATE",
                      f.size as "_SIZE", case when i.access_level < 2 then 1 else 0 end as "_READONLY", coalesce(f.crc, 0) as "_CRC",
                      f.modified as "_MODIFIED", f.modified_utc as "_MODIFIED_UTC"
               from dt_objects.version_info i
               join dt_objects.files f on f.id_version = i.id
               where i.id = dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, p_inIdVersion) and i.access_level > 0
               order by f.path, f.name;
   return cr;
end $$;

-- GetLinkedFast, GetLinkedFast2, GetLinkedObjects2 (first level): the versions linked to a version by the link type (its
-- children, or its parents when p_biInverse is not 0); _USAGE and _ASSEMBLY: the version and its product, _TYPE_ORDER: the
-- linked type's order (metadata4.sql's md_display.fnTypeOrder).
create or replace function dt_objects.prGetLinked(p_inIdVersion integer, p_stLinkType text, p_biInverse smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select l.id as "_ID_LINK", i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.type_name as "_TYPE",
                      i.product as "_PRODUCT", i.version as "_VERSION", i.id_state as "_ID_STATE", i.state as "_STATE",
                      i.is_document as "_DOCUMENT", l.min_quantity as "_MIN_QUANTITY", l.max_quantity as "_MAX_QUANTITY",
                      i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME", dt_objects.fnLocked(i.id_lock) as "_LOCKED", coalesce(i.id_lock, 0) as "_ID_LOCK",
                      l.unit as "_ID_UNIT", l.measure as "_ID_MEASURE", l.unit as "_UNIT",
                      (select m.display from md_measures.measures m where m.guid = l.measure) as "_MEASURE",
                      l.min_quantity as "_MIN_CALC", l.max_quantity as "_MAX_CALC", i.guid as "_GUID", '' as "_OBJECT_LOCATION",
                      l.link_order as "_LINK_ORDER", u.id as "_USAGE", u.product as "_ASSEMBLY",
                      md_display.fnTypeOrder(u.type_name, l.id_link_type, i.type_name) as "_TYPE_ORDER"
               from dt_objects.links l
               join dt_objects.version_info i on i.id = case when p_biInverse <> 0 then l.parent_id else l.child_id end
               join dt_objects.versions u on u.id = p_inIdVersion
               where (case when p_biInverse <> 0 then l.child_id else l.parent_id end) = p_inIdVersion
                 and dt_objects.fnLinkTypeIn(l.id_link_type, p_stLinkType) and i.access_level > 0
               order by i.type_name, i.product, i.version;
   return cr;
end $$;

-- GetInfoAboutLink(s) mode 1: the links (p_binIds: four big-endian bytes each) with their type and quantities.
create or replace function dt_objects.prGetLinksInfo(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select l.id as "_ID", t.name as "_NAME", l.min_quantity as "_MIN_QUANTITY", l.max_quantity as "_MAX_QUANTITY",
                      l.measure as "_ID_MEASURE", (select m.display from md_measures.measures m where m.guid = l.measure) as "_MEASURE",
                      l.unit as "_ID_UNIT", l.unit as "_UNIT", l.link_order as "_LINK_ORDER"
               from dt_objects.links l left join md_types.link_types t on t.id = l.id_link_type
               where l.id in (select dt_wf.fnIdsOf(p_binIds))
               order by l.id;
   return cr;
end $$;

-- GetInfoAboutLink(s) mode 2: the two versions of each link.
create or replace function dt_objects.prGetLinksEnds(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select t.name as "_NAME", l.id as "_ID_LINK",
                      p.id as "_ID_PARENT", p.type_name as "_PARENT_TYPE", p.product as "_PARENT_PRODUCT", p.version as "_PARENT_VERSION",
                      c.id as "_ID_CHILD", c.type_name as "_CHILD_TYPE", c.product as "_CHILD_PRODUCT", c.version as "_CHILD_VERSION",
                      l.link_order as "_LINK_ORDER"
               from dt_objects.links l
               left join md_types.link_types t on t.id = l.id_link_type
               join dt_objects.versions p on p.id = l.parent_id
               join dt_objects.versions c on c.id = l.child_id
               where l.id in (select dt_wf.fnIdsOf(p_binIds))
               order by l.id;
   return cr;
end $$;

-- GetLinkAttributes, GetLinkAttributes2: the attribute values of a link, with the system attributes or without; _ATTR_LEVEL:
-- the highest access the session user's roles have on the attribute of the link between the types in the parent's state
-- (metadataconf2.sql's md_types.role_link_attr_access), else the attribute's own.
create or replace function dt_objects.prGetLinkAttributes(p_inIdLink integer, p_biWithSystem smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select a.id as "_ID", a.name as "_NAME", av.value as "_VALUE", a.attr_type as "_ATTRTYPE",
                      null::text as "_ID_MEASURE", null::text as "_MEASURE", av.unit as "_ID_UNIT", av.unit as "_UNIT",
                      dt_objects.fnAccessLevel(l.parent_id) as "_ACCESSLEVEL", a.is_system::integer as "_SYSTEM",
                      av.value as "_BASE_VALUE", '' as "_OBJECT_LOCATION",
                      null::integer as "_DEPENDENT_LINK_ATTR_BR_ID", null::integer as "_INDEPENDENT_LINK_ATTR_BR_ID",
                      coalesce((select max(x.access) from dt_objects.versions p
                                join dt_objects.versions c on c.id = l.child_id
                                join md_types.type_links tl on tl.id_link_type = l.id_link_type
                                   and tl.id_parent_type = (select t.id from md_types.types t where t.name = p.type_name)
                                   and tl.id_child_type = (select t.id from md_types.types t where t.name = c.type_name)
                                join md_types.role_link_attr_access x on x.id_type_link = tl.id and x.id_attr = a.id
                                   and x.id_state = (select s.id from md_types.states s where s.name = p.state)
                                join md_types.group_users gu on gu.id_group = x.id_group
                                   and gu.id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
                                where p.id = l.parent_id), a.access_level)::integer as "_ATTR_LEVEL"
               from dt_objects.link_attr_values av
               join dt_objects.links l on l.id = av.id_link
               join md_types.attributes a on a.id = av.id_attr
               where av.id_link = p_inIdLink and (p_biWithSystem <> 0 or not a.is_system)
               order by a.name;
   return cr;
end $$;

-- GetTree (every level below the version) and GetTree2 (p_biOneLevel: the first level): the versions linked below it by
-- the link types (chr(1)-separated names or ids; none: all), each with the version above it (_ID_MAIN) and its link.
create or replace function dt_objects.prGetTree(p_stType text, p_stProduct text, p_stVersion text, p_inIdVersion integer,
   p_stLinkTypes text, p_biOneLevel smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive tree(id_main, id_link, id_version, depth, path) as (
         select l.parent_id, l.id, l.child_id, 1, array[l.parent_id, l.child_id]
         from dt_objects.links l
         where l.parent_id = dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, p_inIdVersion)
           and dt_objects.fnLinkTypeIn(l.id_link_type, p_stLinkTypes)
         union all
         select l.parent_id, l.id, l.child_id, tree.depth + 1, tree.path || l.child_id
         from tree join dt_objects.links l on l.parent_id = tree.id_version
         where p_biOneLevel = 0 and dt_objects.fnLinkTypeIn(l.id_link_type, p_stLinkTypes) and not l.child_id = any(tree.path))
      select tree.id_main as "_ID_MAIN", tree.id_link as "_ID_LINK", i.id as "_ID_VERSION", i.id_type as "_ID_TYPE",
             i.type_name as "_TYPE", i.is_document as "_DOCUMENT", i.product as "_PRODUCT", i.version as "_VERSION",
             i.id_state as "_ID_STATE", i.state as "_STATE", t.id as "_ID_LINKTYPE", t.name as "_LINKTYPE",
             i.has_link as "_HAS_LINK", dt_objects.fnLocked(i.id_lock) as "_LOCKED", coalesce(i.id_lock, 0) as "_ID_LOCK", i.access_level as "_ACCESSLEVEL", 0 as "_LABEL",
             '' as "_LABEL_NAME", l.min_quantity as "_MIN_QUANTITY", l.max_quantity as "_MAX_QUANTITY",
             l.measure as "_ID_MEASURE", l.unit as "_ID_UNIT", l.unit as "_UNIT",
             (select m.display from md_measures.measures m where m.guid = l.measure) as "_MEASURE",
             i.guid as "_GUID", '' as "_OBJECT_LOCATION", l.link_order as "_LINK_ORDER"
      from tree
      join dt_objects.links l on l.id = tree.id_link
      left join md_types.link_types t on t.id = l.id_link_type
      join dt_objects.version_info i on i.id = tree.id_version
      where i.access_level > 0
      order by tree.depth, i.type_name, i.product, i.version;
   return cr;
end $$;

-- GetProjectListEx, GetProjectList2 (and GetTree, GetTree2 without a version): the versions of the project types
-- (md_types.types.can_project) but those IsProject unmarked (objectwrite_entries.sql); p_biAll 0 keeps those the session's user owns.
create or replace function dt_objects.prGetProjectList(p_biAll smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID_VERSION", i.id_main as "_ID_MAIN", i.id_type as "_ID_TYPE", i.type_name as "_TYPE",
                      i.product as "_PRODUCT", i.version as "_VERSION", 0 as "_REVISION", i.id_state as "_ID_STATE",
                      i.state as "_STATE", i.is_document as "_DOCUMENT", i.has_link as "_HAS_LINK", dt_objects.fnLocked(i.id_lock) as "_LOCKED", coalesce(i.id_lock, 0) as "_ID_LOCK",
                      i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME", i.guid as "_GUID", '' as "_OBJECT_LOCATION"
               from dt_objects.version_info i
               join md_types.types t on t.id = i.id_type
               where t.can_project <> 0 and i.access_level > 0
                 and (select v.is_project from dt_objects.versions v where v.id = i.id) is distinct from 0
                 and (p_biAll <> 0 or i.owner_id = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
               order by i.type_name, i.product, i.version;
   return cr;
end $$;

-- GetVersionId, ExistsObject: the version by its id, or by type, product and version (an empty version: the last one); 0 if none.
create or replace function dt_objects.prGetVersionId(p_stType text, p_stProduct text, p_stVersion text, p_inId integer,
   out p_inIdVersion integer) language sql stable as $$ select dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, p_inId) $$;

-- Mode 13 of GetInfoAboutVersion: the user who owns the version, with its dates.
create or replace function dt_objects.prGetVersionOwner(p_stType text, p_stProduct text, p_stVersion text, p_inIdVersion integer,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select u.id as "_ID_USER", u.name as "_NAME", u.fullname as "_FULLNAME", i.date_modify as "_DATEMODIFITY",
                      i.date_of_create as "_DATEOFCREATE"
               from dt_objects.version_info i join md_types.users u on u.id = i.owner_id
               where i.id = dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, p_inIdVersion) and i.access_level > 0;
   return cr;
end $$;

-- GetPropObjects(2, 3, 4), GetInfoAboutVersionByGuid: the versions of a comma-separated id list and of a comma-separated guid
-- list (_ORIGINAL_PRODUCT: the product as kept).
create or replace function dt_objects.prGetVersions(p_stIds text, p_stGuids text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.type_name as "_TYPE", i.is_document as "_DOCUMENT",
                      i.product as "_PRODUCT", i.version as "_VERSION", 0 as "_REVISION", i.id_state as "_ID_STATE", i.state as "_STATE",
                      dt_objects.fnLocked(i.id_lock) as "_LOCKED", coalesce(i.id_lock, 0) as "_ID_LOCK", i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME",
                      i.has_link as "_HAS_LINK", i.guid as "_GUID", i.id_main as "_ID_MAIN", '' as "_OBJECT_LOCATION", '' as "_LOCATION",
                      i.owner_id as "_ID_OWNER", i.date_of_create as "_CREATED", i.date_modify as "_DATEMODIFITY", i.product as "_ORIGINAL_PRODUCT"
               from dt_objects.version_info i
               where (i.id::text in (select trim(s) from unnest(string_to_array(p_stIds, ',')) s)
                      or lower(i.guid) in (select lower(trim(s)) from unnest(string_to_array(p_stGuids, ',')) s))
                 and i.access_level > 0
               order by i.id;
   return cr;
end $$;

-- GetVersionList, GetVersionList2, GetVersionListByMainId: the versions of one object, named by type name and product, by
-- type id and product, or by its main version (p_inIdMain, when not 0).
create or replace function dt_objects.prGetVersionList(p_stType text, p_inIdType integer, p_stProduct text, p_inIdMain integer,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.type_name as "_TYPE", i.product as "_PRODUCT",
                      i.version as "_VERSION", i.date_of_create as "_DATEOFCREATE", i.id_state as "_ID_STATE", i.state as "_STATE",
                      0 as "_REVISION", dt_objects.fnLocked(i.id_lock) as "_LOCKED", coalesce(i.id_lock, 0) as "_ID_LOCK", i.access_level as "_ACCESSLEVEL", 0 as "_LABEL",
                      '' as "_LABEL_NAME", 0 as "_ID_PARENTVERSION", u.name as "_OWNER", u.fullname as "_OWNER_FULLNAME",
                      i.date_modify as "_DATEMODIFITY", '' as "_SOURCE", i.date_modify as "_VERSION_DATE_MODIFITY", i.owner_id as "_OWNER_ID"
               from dt_objects.version_info i left join md_types.users u on u.id = i.owner_id
               where i.access_level > 0
                 and case when coalesce(p_inIdMain, 0) <> 0 then i.id_main = p_inIdMain
                          else i.product = p_stProduct and (i.type_name = p_stType or i.id_type = p_inIdType) end
               order by i.id;
   return cr;
end $$;

-- GetFullTree: every link below the versions of a comma-separated id list, with the guids of its two versions.
create or replace function dt_objects.prGetFullTree(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive tree(id_link, id_parent, id_child, path) as (
         select l.id, l.parent_id, l.child_id, array[l.parent_id, l.child_id]
         from dt_objects.links l where l.parent_id::text in (select trim(s) from unnest(string_to_array(p_stIds, ',')) s)
         union all
         select l.id, l.parent_id, l.child_id, tree.path || l.child_id
         from tree join dt_objects.links l on l.parent_id = tree.id_child where not l.child_id = any(tree.path))
      select distinct tree.id_link as "_ID_LINK", tree.id_parent as "_ID_PARENT", tree.id_child as "_ID_CHILD",
             p.guid::text as "_PARENT_GUID", c.guid::text as "_CHILD_GUID"
      from tree join dt_objects.versions p on p.id = tree.id_parent join dt_objects.versions c on c.id = tree.id_child
      where dt_objects.fnAccessLevel(tree.id_child) > 0
      order by 1;
   return cr;
end $$;

-- GetLinks: the links between two versions; _FLAG 0 when the first is the parent, 1 when the second is.
create or replace function dt_objects.prGetLinksBetween(p_inIdVersion1 integer, p_inIdVersion2 integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select l.id as "_ID_LINK", t.name as "_LINKTYPE", coalesce(t.link_kind, 0) as "_LINKKIND",
                      case when l.parent_id = p_inIdVersion1 then 0 else 1 end as "_FLAG", l.link_order as "_LINK_ORDER"
               from dt_objects.links l left join md_types.link_types t on t.id = l.id_link_type
               where (l.parent_id = p_inIdVersion1 and l.child_id = p_inIdVersion2)
                  or (l.parent_id = p_inIdVersion2 and l.child_id = p_inIdVersion1)
               order by l.id;
   return cr;
end $$;

-- GetLinkedObjectsForObjects, GetLinkedObjectsAttrsForObjects: the versions linked to each version of a list (its children, or
-- its parents when p_biInverse is not 0) by the link types of a list (none: all); the lists are of ids, separated by commas or
-- chr(1). _ID_LINK_1: the link again.
create or replace function dt_objects.prGetLinkedForObjects(p_stIds text, p_stLinkTypeIds text, p_biInverse smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select l.id as "_ID_LINK", l.parent_id as "_ID_PARENT", l.child_id as "_ID_CHILD", t.id as "_ID_LINK_TYPE",
                      t.name as "_LINK_TYPE_NAME", i.id_type as "_ID_TYPE", i.product as "_PRODUCT", i.version as "_VERSION",
                      i.id_state as "_ID_STATE", l.min_quantity as "_MIN_QUANTITY", l.max_quantity as "_MAX_QUANTITY",
                      i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME", coalesce(i.id_lock, 0) as "_ID_LOCK", i.is_document as "_DOCUMENT",
                      l.unit as "_ID_UNIT", l.measure as "_ID_MEASURE", l.unit as "_UNIT",
                      (select m.display from md_measures.measures m where m.guid = l.measure) as "_MEASURE",
                      l.min_quantity as "_MIN_CALC", l.max_quantity as "_MAX_CALC", i.guid as "_GUID", '' as "_OBJECT_LOCATION",
                      l.link_order as "_LINK_ORDER", l.id as "_ID_LINK_1"
               from dt_objects.links l
               left join md_types.link_types t on t.id = l.id_link_type
               join dt_objects.version_info i on i.id = case when p_biInverse <> 0 then l.parent_id else l.child_id end
               where (case when p_biInverse <> 0 then l.child_id else l.parent_id end)::text
                        in (select trim(x) from regexp_split_to_table(p_stIds, '[,' || chr(1) || ']') x)
                 and (coalesce(p_stLinkTypeIds, '') = ''
                      or l.id_link_type::text in (select trim(x) from regexp_split_to_table(p_stLinkTypeIds, '[,' || chr(1) || ']') x))
                 and i.access_level > 0
               order by l.id;
   return cr;
end $$;

-- GetRightsToDeleteVersions: whether the session's user may delete each version of a list (four big-endian bytes an id):
-- with full access (3).
create or replace function dt_objects.prGetRightsToDelete(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.type_name as "_TYPE_NAME", i.product as "_PRODUCT",
                      i.version as "_VERSION", i.id_state as "_ID_STATE", i.state as "_STATE_NAME",
                      (i.access_level >= 3)::integer as "_ALLOW_DELETE", i.access_level as "_ACCESSLEVEL", coalesce(i.id_lock, 0) as "_ID_LOCK"
               from dt_objects.version_info i
               where i.id in (select dt_wf.fnIdsOf(p_binIds))
               order by i.id;
   return cr;
end $$;

-- CheckUniqueName: the versions that already bear the product name in the type, those the session's user holds no
-- access on included (_ACCESSLEVEL 0).
create or replace function dt_objects.prCheckUniqueName(p_stType text, p_stProduct text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.type_name as "_TYPE", i.product as "_PRODUCT",
                      i.version as "_VERSION", i.state as "_STATE", i.id_main as "_ID_MAIN", i.date_of_create as "_DATEOFCREATE",
                      coalesce(i.id_lock, 0) as "_LOCKID", u.name as "_USERNAME", i.access_level as "_ACCESSLEVEL", i.date_modify as "_VERSION_DATE_MODIFITY",
                      i.owner_id as "_OWNER_ID", 0 as "_DELLOCKID"
               from dt_objects.version_info i left join md_types.users u on u.id = i.owner_id
               where i.type_name = p_stType and i.product = p_stProduct
               order by i.id;
   return cr;
end $$;

-- GetAttributesValues2: the values of the attributes of a list (none: all) of the versions of a list; the lists are of
-- ids, separated by commas or chr(1).
create or replace function dt_objects.prGetAttributesValues(p_stIds text, p_stAttrIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select i.id as "_ID_VERSION", a.id as "_ID", a.name as "_NAME", av.value as "_VALUE", null::text as "_ID_UNIT",
                      null::text as "_UNIT", null::text as "_ID_MEASURE", null::text as "_MEASURE", av.value as "_BASE_VALUE"
               from dt_objects.version_info i
               join dt_objects.attr_values av on av.id_version = i.id
               join md_types.attributes a on a.id = av.id_attr
               where i.id::text in (select trim(x) from regexp_split_to_table(p_stIds, '[,' || chr(1) || ']') x)
                 and (coalesce(p_stAttrIds, '') = ''
                      or a.id::text in (select trim(x) from regexp_split_to_table(p_stAttrIds, '[,' || chr(1) || ']') x))
                 and i.access_level > 0
               order by i.id, a.name;
   return cr;
end $$;
