-- The structures of object versions that MainSystem/ObjectInfoSystem reads beside objectinfo.sql
-- (DbLoodsmanSession.ObjectInfoLinks.cs): the versions linked below or above a version on every level with the quantities
-- multiplied along the way, their files, the versions below a list of versions, the attributes of the versions or links
-- loaded by LoadIds (distributed.sql's tmpids), the spec info of consumers (objectwrite.sql), the work project that locks a
-- version and the change groups of a version (project_files.sql, versions_configs.sql); as the session's user sees them.

-- The versions linked to a version (below it, above it when p_biInverse) by the link types (objectinfo.sql's fnLinkTypeIn), on
-- every level (p_biAll) or the first: one row a path, with its last link, the version before it on the path (id_usage), its
-- level, the quantities multiplied along it and the links it takes.
create or replace function dt_objects.fnLinkedPaths(p_inIdVersion integer, p_stLinkTypes text, p_biInverse boolean, p_biAll boolean)
returns table (id_link integer, id_usage integer, id_version integer, lvl integer, min_q float8, max_q float8, links integer[])
language sql stable as $$
   with recursive t(id_link, id_usage, id_version, lvl, min_q, max_q, links, path) as (
      select l.id, p_inIdVersion, case when p_biInverse then l.parent_id else l.child_id end, 1, l.min_quantity, l.max_quantity,
             array[l.id], array[p_inIdVersion, case when p_biInverse then l.parent_id else l.child_id end]
      from dt_objects.links l
      where (case when p_biInverse then l.child_id else l.parent_id end) = p_inIdVersion and dt_objects.fnLinkTypeIn(l.id_link_type, p_stLinkTypes)
      union all
      select l.id, t.id_version, case when p_biInverse then l.parent_id else l.child_id end, t.lvl + 1, t.min_q * l.min_quantity,
             t.max_q * l.max_quantity, t.links || l.id, t.path || case when p_biInverse then l.parent_id else l.child_id end
      from t join dt_objects.links l on (case when p_biInverse then l.child_id else l.parent_id end) = t.id_version
      where p_biAll and dt_objects.fnLinkTypeIn(l.id_link_type, p_stLinkTypes)
        and not (case when p_biInverse then l.parent_id else l.child_id end) = any(t.path))
   select t.id_link, t.id_usage, t.id_version, t.lvl, t.min_q, t.max_q, t.links from t
$$;

-- GetLinkedObjects2 on every level (p_biAll), GetLObjs, GetVersionParents, FindPath: the versions of fnLinkedPaths a row a
-- path (p_inGroup 0), a version and the version before it (1: the quantities summed) or a version (2: its first level);
-- _TYPE_ORDER: the version's type's order under the version before it (metadata4.sql's md_display.fnTypeOrder).
create or replace function dt_objects.prGetLinkedPaths(p_inIdVersion integer, p_stLinkTypes text, p_biInverse smallint, p_biAll smallint,
   p_inGroup integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select p.id_link as "_ID_LINK", i.id as "_ID_VERSION", i.id_main as "_ID_MAIN", i.id_type as "_ID_TYPE", i.type_name as "_TYPE",
             i.is_document as "_DOCUMENT", i.product as "_PRODUCT", i.version as "_VERSION", i.id_state as "_ID_STATE", i.state as "_STATE",
             0 as "_REVISION", p.lvl as "_LEVEL", t.id as "_ID_LINKTYPE", t.name as "_LINKTYPE", p.id_usage as "_USAGE",
             u.product as "_ASSEMBLY", p.min_q as "_MIN_QUANTITY", p.max_q as "_MAX_QUANTITY", l.measure as "_ID_MEASURE", l.unit as "_ID_UNIT",
             l.unit as "_UNIT", i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME", dt_objects.fnLocked(i.id_lock) as "_LOCKED",
             coalesce(i.id_lock, 0) as "_ID_LOCK", 0 as "_IS_NEW", i.guid as "_GUID", '' as "_OBJECT_LOCATION", l.link_order as "_LINK_ORDER",
             md_display.fnTypeOrder(u.type_name, l.id_link_type, i.type_name) as "_TYPE_ORDER"
      from (select x.id_version, min(x.id_usage) as id_usage, min(x.id_link) as id_link, min(x.lvl) as lvl, sum(x.min_q) as min_q,
                   sum(x.max_q) as max_q
            from dt_objects.fnLinkedPaths(p_inIdVersion, p_stLinkTypes, p_biInverse <> 0, p_biAll <> 0) x
            group by x.id_version, case p_inGroup when 0 then x.links when 1 then array[x.id_usage] end) p
      join dt_objects.links l on l.id = p.id_link
      left join md_types.link_types t on t.id = l.id_link_type
      join dt_objects.version_info i on i.id = p.id_version
      join dt_objects.versions u on u.id = p.id_usage
      where i.access_level > 0
      order by p.lvl, i.type_name, i.product, i.version, p.id_link;
   return cr;
end $$;

-- GetLinkedObjectsAndFiles: the versions linked below a version (on every level: p_biAll; only the documents:
-- p_biOnlyDocuments), a row each of their files (a version without files: a row without one).
create or replace function dt_objects.prGetLinkedFiles(p_inIdVersion integer, p_stLinkType text, p_biAll smallint, p_biOnlyDocuments smallint,
   cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select p.id_link as "_ID_LINK", i.id as "_ID_VERSION", i.type_name as "_TYPE", i.product as "_PRODUCT", i.version as "_VERSION",
             i.state as "_STATE", 0 as "_REVISION", p.min_q as "_MIN_QUANTITY", p.max_q as "_MAX_QUANTITY", l.unit as "_ID_UNIT",
             dt_objects.fnLocked(i.id_lock) as "_LOCKED", i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME",
             i.is_document as "_DOCUMENT", l.measure as "_ID_MEASURE", f.id as "_ID_FILE", f.name as "_NAME", coalesce(f.path, '') as "_LOCALNAME",
             f.created as "_DATEOFCREATE", f.size::integer as "_SIZE", f.crc::bit(32)::integer as "_CRC", f.modified as "_MODIFIED"
      from (select distinct on (x.id_version) x.* from dt_objects.fnLinkedPaths(p_inIdVersion, p_stLinkType, false, p_biAll <> 0) x
            order by x.id_version, x.lvl) p
      join dt_objects.links l on l.id = p.id_link
      join dt_objects.version_info i on i.id = p.id_version
      left join dt_objects.files f on f.id_version = i.id
      where i.access_level > 0 and (p_biOnlyDocuments = 0 or i.is_document <> 0)
      order by p.lvl, i.type_name, i.product, i.version, f.path, f.name;
   return cr;
end $$;

-- GetAllLinkedObjects: the versions below those of a list (ids separated by commas or chr(1)) on every level; _USED: a version
-- outside them and the list is its parent too, _PARENT_ACCESS_DENIED: the user does not see one of its parents,
-- _PARENT_LOCK_DENIED: another user's work project holds one of its parents.
create or replace function dt_objects.prGetAllLinked(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with r as (select trim(x)::integer as id from regexp_split_to_table(p_stIds, '[,' || chr(1) || ']') x where trim(x) ~ '^[0-9]+$'),
           s as (select distinct p.id_version as id from r cross join lateral dt_objects.fnLinkedPaths(r.id, '', false, true) p)
      select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.id_state as "_ID_STATE", i.product as "_PRODUCT", i.version as "_VERSION",
             coalesce(i.id_lock, 0) as "_ID_LOCK", i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME",
             exists (select 1 from dt_objects.links l where l.child_id = i.id
                     and l.parent_id not in (select id from r union select id from s))::integer as "_USED",
             exists (select 1 from dt_objects.links l where l.child_id = i.id and dt_objects.fnAccessLevel(l.parent_id) = 0)::integer
                as "_PARENT_ACCESS_DENIED",
             exists (select 1 from dt_objects.links l where l.child_id = i.id
                     and dt_objects.fnLocked(dt_objects.fnLockId(l.parent_id)) = 2)::integer as "_PARENT_LOCK_DENIED",
             i.guid as "_GUID"
      from s join dt_objects.version_info i on i.id = s.id
      where i.access_level > 0
      order by i.id;
   return cr;
end $$;

-- The ids LoadIds loaded (none when it did not run in this session).
create or replace function dt_objects.fnLoadedIds() returns setof integer language plpgsql stable as $$
begin
   if to_regclass('pg_temp.tmpids') is not null then
      return query execute 'select id from pg_temp.tmpids';
   end if;
end $$;

-- GetAttributesValues: the values of the attributes of a list (ids separated by commas or chr(1); none: all) of the versions
-- (p_inMode 1) or links (2) loaded.
create or replace function dt_objects.prGetLoadedAttributesValues(p_stAttrIds text, p_inMode integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select x.id as "_ID_VERSION", x.id as "_ID_LINK", a.id as "_ID", a.name as "_NAME", x.value as "_VALUE", x.unit as "_ID_UNIT",
             x.unit as "_UNIT", null::text as "_ID_MEASURE", null::text as "_MEASURE", x.value as "_BASE_VALUE"
      from (select v.id_version as id, v.id_attr, v.value, null::text as unit, v.id_version as owner from dt_objects.attr_values v
            where p_inMode <> 2
            union all
            select v.id_link, v.id_attr, v.value, v.unit, l.parent_id from dt_objects.link_attr_values v join dt_objects.links l on l.id = v.id_link
            where p_inMode = 2) x
      join md_types.attributes a on a.id = x.id_attr
      where x.id in (select dt_objects.fnLoadedIds())
        and (coalesce(p_stAttrIds, '') = '' or a.id::text in (select trim(s) from regexp_split_to_table(p_stAttrIds, '[,' || chr(1) || ']') s))
        and dt_objects.fnAccessLevel(x.owner) > 0
      order by x.id, a.name;
   return cr;
end $$;

-- GetExistsAttributes(2): the attributes that the versions (p_inMode 1) or links (2) loaded have values of (p_inAttrMode 1:
-- without the system ones, 2: only those), with the highest access the user holds on a version having it.
create or replace function dt_objects.prGetExistsAttributes(p_inMode integer, p_inAttrMode integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.attr_type as "_ATTRTYPE", max(dt_objects.fnAccessLevel(x.owner)) as "_ACCESSLEVEL",
             a.is_system::integer as "_SYSTEM"
      from (select v.id_version as id, v.id_attr, v.id_version as owner from dt_objects.attr_values v where p_inMode <> 2
            union all
            select v.id_link, v.id_attr, l.parent_id from dt_objects.link_attr_values v join dt_objects.links l on l.id = v.id_link
            where p_inMode = 2) x
      join md_types.attributes a on a.id = x.id_attr
      where x.id in (select dt_objects.fnLoadedIds()) and (coalesce(p_inAttrMode, 0) = 0 or (p_inAttrMode = 1) <> a.is_system)
      group by a.id, a.name, a.attr_type, a.is_system
      having max(dt_objects.fnAccessLevel(x.owner)) > 0
      order by a.name;
   return cr;
end $$;

-- GetSpecInfoForVersions (p_inKind 0), GetSpecInfoForLinks (1), GetSpecInfoForMainByIds (2): the consumer's info on each
-- id of a comma-separated list; _ERR_CODE 41 (a link: 45) when the user does not see the version (the link's parent).
create or replace function dt_objects.prGetSpecInfo(p_stConsumer text, p_inKind integer, p_stIds text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id as "_ID", s.info as "_SPEC_INFO",
             case when dt_objects.fnAccessLevel(case when p_inKind = 1 then (select k.parent_id from dt_objects.links k where k.id = r.id)
                                                     else r.id end) > 0 then 0
                  when p_inKind = 1 then 45 else 41 end as "_ERR_CODE"
      from (select trim(x)::integer as id, n from unnest(string_to_array(p_stIds, ',')) with ordinality u(x, n) where trim(x) ~ '^[0-9]+$') r
      left join dt_objects.spec_info s on s.consumer = p_stConsumer and s.kind = p_inKind and s.id = r.id
      order by r.n;
   return cr;
end $$;

-- GetSpecInfoForMainByTypeIdAndKeyAttr: the consumer's info on the object (its first version) of each row {t: type id,
-- k: key attribute} of a JSON array; _ERR_CODE 41 when the user does not see such an object.
create or replace function dt_objects.prGetSpecInfoByKey(p_stConsumer text, p_jsRows text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select s.info as "_SPEC_INFO", case when dt_objects.fnAccessLevel(coalesce(m.id, 0)) > 0 then 0 else 41 end as "_ERR_CODE",
             r.t as "_ID_TYPE", r.k as "_KEY_ATTR"
      from (select (e.v->>'t')::integer as t, e.v->>'k' as k, e.n from jsonb_array_elements(p_jsRows::jsonb) with ordinality e(v, n)) r
      left join lateral (select min(i.id) as id from dt_objects.version_info i where i.id_type = r.t and i.product = r.k) m on true
      left join dt_objects.spec_info s on s.consumer = p_stConsumer and s.kind = 2 and s.id = m.id
      order by r.n;
   return cr;
end $$;

-- Mode 12 of GetInfoAboutVersion: the work project that holds the version, its user and whether he is the session's user
-- (_LOCKED 1) or another (2).
create or replace function dt_objects.prGetVersionLockInfo(p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select u.name as "_NAME", u.fullname as "_FULLNAME", p.id as "_CHECKOUTNAME", p.created as "_DATE", p.description as "_COMMENTS",
             dt_objects.fnLocked(p.id) as "_LOCKED"
      from dt_checkout.objects o join dt_checkout.projects p on p.id = o.id_project left join md_types.users u on u.id = p.id_user
      where o.id_version = p_inIdVersion and dt_objects.fnAccessLevel(p_inIdVersion) > 0;
   return cr;
end $$;

-- Mode 20 of GetInfoAboutVersion: the version's change groups, a row for each link of each of their variants (a group or a
-- variant without any: a row without them), whether the group and the variant are in the session user's current
-- configuration, and the linked version.
create or replace function dt_objects.prGetVersionChangeVariants(p_inIdVersion integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select g.id as "_ID_GROUPCHANGE", g.name as "_GROUPCHANGE_NAME", g.group_type as "_GROUPCHANGE_TYPE",
             exists (select 1 from dt_config.current_config c join dt_config.change_variants w on w.id = c.id_variant
                     where w.id_group = g.id and c.id_user = dt_config.fnUser())::integer as "_GROUP_IN_CURRENTCONF",
             v.id as "_ID_VARIANT", v.name as "_VARIANT_NAME", v.is_basic::integer as "_BASIC",
             exists (select 1 from dt_config.current_config c where c.id_variant = v.id and c.id_user = dt_config.fnUser())::integer
                as "_VARIANT_IN_CURRENTCONF",
             l.id as "_ID_LINK", l.parent_id as "_ID_PARENT", t.name as "_LINKTYPE", i.id as "_ID_VERSION", i.id_type as "_ID_TYPE",
             i.id_state as "_ID_STATE", i.product as "_PRODUCT", i.version as "_VERSION", coalesce(i.id_lock, 0) as "_ID_LOCK",
             i.access_level as "_ACCESSLEVEL", 0 as "_LABEL", '' as "_LABEL_NAME"
      from dt_config.change_groups g
      left join dt_config.change_variants v on v.id_group = g.id
      left join dt_config.variant_links m on m.id_variant = v.id
      left join dt_objects.links l on l.id = m.id_link
      left join md_types.link_types t on t.id = l.id_link_type
      left join dt_objects.version_info i on i.id = l.child_id
      where g.id_version = p_inIdVersion and dt_objects.fnAccessLevel(p_inIdVersion) > 0
      order by g.id, v.id, l.id;
   return cr;
end $$;
