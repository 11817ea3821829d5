-- The values that MainSystem/ObjectInfoSystem.Values.cs reads (DbLoodsmanSession.ObjectInfoValues.cs): the contents of the
-- binary, image and text attributes of versions and links (import.sql's attr_values and link_attr_values, written by
-- objectwrite.sql) and the states the versions may go to (metadataconf.sql's state_transitions of their type), as the
-- session's user sees the versions (objectinfo.sql's version_info; a link as its parent version).

-- GetAttrImageValue(ById), GetAttrPlainTextValue: the attribute of the version, or of the link p_inIdLink when it is not 0.
create or replace function dt_objects.prGetAttrContent(p_stType text, p_stProduct text, p_stVersion text, p_inIdVersion integer,
   p_stAttr text, p_inIdLink integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.attr_type as "_ATTRTYPE", i.access_level as "_ACCESS", x.content as "_IMAGE",
             x.content as "_ORIGINAL_IMAGE", x.value as "_VALUE"
      from (select v.id_version, v.id_attr, v.content, v.value from dt_objects.attr_values v
            where p_inIdLink = 0 and v.id_version = dt_objects.fnVersionId(p_stType, p_stProduct, p_stVersion, p_inIdVersion)
            union all
            select l.parent_id, v.id_attr, v.content, v.value from dt_objects.link_attr_values v join dt_objects.links l on l.id = v.id_link
            where p_inIdLink <> 0 and v.id_link = p_inIdLink) x
      join md_types.attributes a on a.id = x.id_attr
      join dt_objects.version_info i on i.id = x.id_version
      where a.name = p_stAttr and i.access_level > 0;
   return cr;
end $$;

-- GetAttrImageValues: the attribute of the versions (p_inMode 0) or of the links (1) of a comma-separated id list.
create or replace function dt_objects.prGetAttrContents(p_inMode integer, p_stAttr text, p_stIds text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select x.id as "_ID", a.id as "_ATTRID", a.name as "_ATTRNAME", x.content as "_IMAGE", x.content as "_ORIGINAL_IMAGE"
      from (select v.id_version as id, v.id_version, v.id_attr, v.content from dt_objects.attr_values v where p_inMode = 0
            union all
            select v.id_link, l.parent_id, v.id_attr, v.content from dt_objects.link_attr_values v join dt_objects.links l on l.id = v.id_link
            where p_inMode = 1) x
      join md_types.attributes a on a.id = x.id_attr
      join dt_objects.version_info i on i.id = x.id_version
      where x.id::text in (select trim(s) from unnest(string_to_array(p_stIds, ',')) s) and a.name = p_stAttr and i.access_level > 0
      order by x.id;
   return cr;
end $$;

-- GetNextStates, GetStateNextStatesEx: the states each version of a comma-separated id list may go to from its state.
create or replace function dt_objects.prGetNextStates(p_stIds text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select i.id as "_ID_VERSION", s.id as "_ID_STATE", s.name as "_STATE_NAME"
      from dt_objects.version_info i
      join md_types.state_transitions x on x.id_type = i.id_type and x.id_state = i.id_state
      join md_types.states s on s.id = x.id_next_state
      where i.id::text in (select trim(s) from unnest(string_to_array(p_stIds, ',')) s) and i.access_level > 0
      order by i.id, s.id;
   return cr;
end $$;
