-- The integrators' file statuses (MainSystem/IntegratorSystem, DbLoodsmanSession.Integrator.cs): the status of a file
-- (import.sql's dt_objects.files) of the document of a link (audit.sql's dt_objects.links, parent to child version)
-- in a use case of an integrator (metadata5.sql's md_integration.use_cases), one a link, file and use case, with the
-- user who set it last; the documents a work project (project_files.sql) edited; the data of versions and their links by
-- a mask (GetDataByMask). The session's user is dt_id.lv_current_uid.
create schema if not exists dt_integrator;

create table if not exists dt_integrator.file_status (
   id_link    integer not null,
   id_file    integer not null,
   id_usecase integer not null,
   status     integer not null,
   id_user    integer,
   primary key (id_link, id_file, id_usecase)
);

create or replace function dt_integrator.prSetFileStatus(p_inIdLink integer, p_inIdFile integer, p_inIdUseCase integer, p_inStatus integer)
returns void language sql as $$
   insert into dt_integrator.file_status (id_link, id_file, id_usecase, status, id_user)
   values (p_inIdLink, p_inIdFile, p_inIdUseCase, p_inStatus, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer)
   on conflict (id_link, id_file, id_usecase) do update set status = excluded.status, id_user = excluded.id_user
$$;

create or replace function dt_integrator.prGetFileStatus(p_inIdLink integer, p_inIdFile integer, p_inIdUseCase integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for select s.status as "_STATUS" from dt_integrator.file_status s
               where s.id_link = p_inIdLink and s.id_file = p_inIdFile and s.id_usecase = p_inIdUseCase;
   return cr;
end $$;

-- The statuses with their links' versions and files.
create or replace view dt_integrator.file_status_rows as
   select l.id as "_ID_LINK", coalesce(t.name, '') as "_LINKTYPE", p.id as "_ID_PARENT", p.type_name as "_PARENT_TYPE",
          p.product as "_PARENT_PRODUCT", p.version as "_PARENT_VERSION", c.id as "_ID_VERSION", c.type_name as "_TYPE",
          c.product as "_PRODUCT", c.version as "_VERSION", coalesce(f.name, '') as "_FILENAME",
          coalesce(f.file_name, f.name, '') as "_LOCALNAME", s.id_usecase as "_ID_USECASE", s.status as "_STATUS",
          s.id_user, s.id_file
   from dt_integrator.file_status s
      join dt_objects.links l on l.id = s.id_link
      join dt_objects.versions p on p.id = l.parent_id
      join dt_objects.versions c on c.id = l.child_id
      join dt_objects.files f on f.id = s.id_file
      left join md_types.link_types t on t.id = l.id_link_type;

-- The files the session's user gave the status, with their links' versions.
create or replace function dt_integrator.prGetOpenedFiles(p_inStatus integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select "_ID_LINK", "_LINKTYPE", "_ID_PARENT", "_PARENT_TYPE", "_PARENT_PRODUCT", "_PARENT_VERSION", "_ID_VERSION", "_TYPE",
             "_PRODUCT", "_VERSION", "_FILENAME", "_LOCALNAME", "_ID_USECASE", "_STATUS"
      from dt_integrator.file_status_rows
      where "_STATUS" = p_inStatus and id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
      order by "_ID_LINK", id_file;
   return cr;
end $$;

-- The files with a status (of any user) that the project has changed (new content, renamed or deleted) in the document of
-- their link (its child version), which the project holds.
create or replace function dt_integrator.prGetEditedDocuments(p_inIdProject integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select "_ID_LINK", "_LINKTYPE", "_ID_PARENT", "_PARENT_TYPE", "_PARENT_PRODUCT", "_PARENT_VERSION", "_ID_VERSION", "_TYPE",
             "_PRODUCT", "_VERSION", "_FILENAME", "_LOCALNAME", "_ID_USECASE", "_STATUS"
      from dt_integrator.file_status_rows r
      where exists (select 1 from dt_checkout.objects o where o.id_project = p_inIdProject and o.id_version = r."_ID_VERSION")
        and exists (select 1 from dt_checkout.files w
                    where w.id_project = p_inIdProject and w.id_file = r.id_file
                      and (w.is_new <> 0 or w.is_deleted <> 0 or w.new_name is not null))
      order by "_ID_LINK", id_file;
   return cr;
end $$;

-- GetDataByMask: the values of a version the session's user sees (p_inIdLink 0: its TYPE, PRODUCT, VERSION, STATE and
-- attribute values) or of a link (its quantities QUANTITY_MIN and QUANTITY, and attribute values), by name.
create or replace function dt_integrator.prGetMaskValues(p_inIdVersion integer, p_inIdLink integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select x.n as "_NAME", x.v as "_VALUE"
      from dt_objects.versions v,
           lateral (values ('TYPE', v.type_name), ('PRODUCT', v.product), ('VERSION', v.version), ('STATE', v.state)) x(n, v)
      where v.id = p_inIdVersion and p_inIdLink = 0 and dt_objects.fnAccessLevel(v.id) > 0
      union all
      select a.name, av.value from dt_objects.attr_values av join md_types.attributes a on a.id = av.id_attr
      where av.id_version = p_inIdVersion and p_inIdLink = 0
      union all
      select x.n, x.v from dt_objects.links l,
           lateral (values ('QUANTITY_MIN', l.min_quantity::text), ('QUANTITY', l.max_quantity::text)) x(n, v)
      where l.id = p_inIdLink
      union all
      select a.name, lv.value from dt_objects.link_attr_values lv join md_types.attributes a on a.id = lv.id_attr
      where lv.id_link = p_inIdLink;
   return cr;
end $$;

-- GetDataByMask: the links of a type below the version (p_biInverse: above it) to the versions the session's user sees.
create or replace function dt_integrator.prGetMaskLinks(p_inIdVersion integer, p_stLinkType text, p_biInverse smallint, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select l.id as "_ID_LINK", i.id as "_ID_VERSION"
      from dt_objects.links l
         join md_types.link_types t on t.id = l.id_link_type
         join dt_objects.version_info i on i.id = case when p_biInverse <> 0 then l.parent_id else l.child_id end
      where t.name = p_stLinkType and i.access_level > 0
        and case when p_biInverse <> 0 then l.child_id else l.parent_id end = p_inIdVersion
      order by l.id;
   return cr;
end $$;
