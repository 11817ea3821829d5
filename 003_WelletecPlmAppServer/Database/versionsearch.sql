-- The search of object versions (MainSystem/ObjectSearchSystem, DbLoodsmanSession.ObjectSearch.cs) over objectinfo.sql's
-- dt_objects.version_info: a version is found only when the session's user holds access on it. Masks are usersets.sql's
-- patterns (dt_usersets.fnMatches: '*' any text, '?' one character, empty any value); lists of names are separated by
-- chr(1); lists of ids are four big-endian bytes each (dt_wf.fnIdsOf), a null list standing for every version.

-- A found version as the search answers it; the database keeps no labels, revisions or locations (0 and '').
create or replace view dt_objects.found_versions as
   select i.id as "_ID_VERSION", i.id_type as "_ID_TYPE", i.type_name as "_TYPE", i.id_state as "_ID_STATE", i.state as "_STATE",
          i.product as "_PRODUCT", i.version as "_VERSION", 0 as "_REVISION", i.access_level as "_ACCESSLEVEL", 0 as "_LABEL",
          '' as "_LABEL_NAME", i.has_link as "_HAS_LINK", coalesce(i.id_lock, 0) as "_ID_LOCK", i.guid as "_GUID",
          '' as "_OBJECT_LOCATION"
   from dt_objects.version_info i
   where i.access_level > 0;

-- A name of a chr(1) list; an empty list names every one.
create or replace function dt_objects.fnNameIn(p_stName text, p_stNames text) returns boolean language sql immutable as $$
   select coalesce(p_stNames, '') = '' or p_stName = any (string_to_array(p_stNames, chr(1)))
$$;

-- FindObjects: the versions whose type, product, version and state match the patterns.
create or replace function dt_objects.prFindObjects(p_stType text, p_stProduct text, p_stVersion text, p_stState text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select f.* from dt_objects.found_versions f
               where dt_usersets.fnMatches(f."_TYPE", p_stType) and dt_usersets.fnMatches(f."_PRODUCT", p_stProduct)
                 and dt_usersets.fnMatches(f."_VERSION", p_stVersion) and dt_usersets.fnMatches(f."_STATE", p_stState)
               order by f."_TYPE", f."_PRODUCT", f."_ID_VERSION";
   return cr;
end $$;

-- FindObjectsSimple: the versions whose product, or the value of one of the named attributes, holds the text (variant 0),
-- starts with it (2), is it (4) or matches it as a mask (6), letter case aside; of the types named (none: every type),
-- among the versions of the context (null: every version).
create or replace function dt_objects.prFindObjectsSimple(p_stText text, p_inVariant integer, p_stAttributes text,
   p_binContext bytea, p_stTypes text, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_text text := lower(coalesce(p_stText, ''));
   v_like text := replace(replace(replace(v_text, '\', '\\'), '%', '\%'), '_', '\_');
begin
   open cr for select f.* from dt_objects.found_versions f
               where dt_objects.fnNameIn(f."_TYPE", p_stTypes)
                 and (p_binContext is null or f."_ID_VERSION" in (select dt_wf.fnIdsOf(p_binContext)))
                 and exists (select 1 from (select f."_PRODUCT" as value
                                            union all
                                            select a.value from dt_objects.attr_values a join md_types.attributes n on n.id = a.id_attr
                                            where a.id_version = f."_ID_VERSION" and coalesce(p_stAttributes, '') <> ''
                                              and dt_objects.fnNameIn(n.name, p_stAttributes)) v
                             where case p_inVariant when 2 then lower(v.value) like v_like || '%'
                                                    when 4 then lower(v.value) = v_text
                                                    when 6 then dt_usersets.fnMatches(lower(v.value), v_text)
                                                    else lower(v.value) like '%' || v_like || '%' end)
               order by f."_TYPE", f."_PRODUCT", f."_ID_VERSION";
   return cr;
end $$;

-- A filter step of FindObjectsInContext2's search scheme: the versions of the list that match every condition given
-- (masks of product and version, id or guid, owner: the user or a group of his, types, states, attribute values by
-- attribute name, creation and change periods); with p_biLastVersion only the last version of each object.
create or replace function dt_objects.prFilterVersions(p_binIds bytea, p_stProduct text, p_stVersion text, p_inId integer,
   p_stGuid text, p_stOwner text, p_stTypes text, p_stStates text, p_stAttrNames text, p_stAttrValues text,
   p_dtCreatedFrom timestamp, p_dtCreatedTo timestamp, p_dtChangedFrom timestamp, p_dtChangedTo timestamp,
   p_biLastVersion smallint, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id as "_ID_VERSION" from dt_objects.versions v
      where (p_binIds is null or v.id in (select dt_wf.fnIdsOf(p_binIds)))
        and dt_usersets.fnMatches(v.product, p_stProduct) and dt_usersets.fnMatches(v.version, p_stVersion)
        and (p_inId is null or v.id = p_inId) and (p_stGuid is null or v.guid::text = lower(p_stGuid))
        and (p_stOwner is null or exists (select 1 from md_types.users u where u.id = v.owner_id and u.name = p_stOwner)
             or exists (select 1 from md_types.group_users gu join md_types.groups g on g.id = gu.id_group
                        where gu.id_user = v.owner_id and g.name = p_stOwner))
        and dt_objects.fnNameIn(v.type_name, p_stTypes) and dt_objects.fnNameIn(v.state, p_stStates)
        and not exists (select 1 from unnest(string_to_array(p_stAttrNames, chr(1)), string_to_array(p_stAttrValues, chr(1))) c(name, mask)
                        where not exists (select 1 from dt_objects.attr_values a join md_types.attributes n on n.id = a.id_attr
                                          where a.id_version = v.id and n.name = c.name and dt_usersets.fnMatches(a.value, c.mask)))
        and (p_dtCreatedFrom is null or v.date_of_create >= p_dtCreatedFrom) and (p_dtCreatedTo is null or v.date_of_create <= p_dtCreatedTo)
        and (p_dtChangedFrom is null or v.date_modify >= p_dtChangedFrom) and (p_dtChangedTo is null or v.date_modify <= p_dtChangedTo)
        and (coalesce(p_biLastVersion, 0) = 0
             or v.id = (select max(w.id) from dt_objects.versions w where w.type_name = v.type_name and w.product = v.product));
   return cr;
end $$;

-- A links step of the search scheme: the versions linked to those of the list by links of the named types (none: every
-- type), below them (their children) or above them (p_biUp: their parents); with p_biRecursive at every depth.
create or replace function dt_objects.prLinkedVersions(p_binIds bytea, p_biUp smallint, p_biRecursive smallint,
   p_stLinkTypes text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      with recursive linked(id, depth) as (
         select case when p_biUp <> 0 then l.parent_id else l.child_id end, 1
         from dt_objects.links l
         where (p_binIds is null or (case when p_biUp <> 0 then l.child_id else l.parent_id end) in (select dt_wf.fnIdsOf(p_binIds)))
           and dt_objects.fnLinkTypeIn(l.id_link_type, p_stLinkTypes)
         union
         select case when p_biUp <> 0 then l.parent_id else l.child_id end, k.depth + 1
         from linked k join dt_objects.links l on (case when p_biUp <> 0 then l.child_id else l.parent_id end) = k.id
         where p_biRecursive <> 0 and k.depth < 100 and dt_objects.fnLinkTypeIn(l.id_link_type, p_stLinkTypes))
      select distinct k.id as "_ID_VERSION" from linked k;
   return cr;
end $$;

-- The rows of the versions a search scheme found.
create or replace function dt_objects.prGetFoundVersions(p_binIds bytea, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select f.* from dt_objects.found_versions f where p_binIds is null or f."_ID_VERSION" in (select dt_wf.fnIdsOf(p_binIds))
               order by f."_TYPE", f."_PRODUCT", f."_ID_VERSION";
   return cr;
end $$;
