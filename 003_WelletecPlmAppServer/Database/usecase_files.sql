-- The integrators' file statuses (MainSystem/IntegratorSystem, DbLoodsmanSession.Integrator.cs): the status of a file
-- (import.sql's dt_objects.files) of the document of a link (audit.sql's dt_objects.links, parent to child version)
-- in a use case of an integrator (metadata5.sql's md_integration.use_cases), one a link, file and use case, with the
-- user who set it last. The session's user is dt_id.lv_current_uid.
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

-- The files the session's user gave the status, with their links' versions.
create or replace function dt_integrator.prGetOpenedFiles(p_inStatus integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select l.id as "_ID_LINK", coalesce(t.name, '') as "_LINKTYPE", p.id as "_ID_PARENT", p.type_name as "_PARENT_TYPE",
             p.product as "_PARENT_PRODUCT", p.version as "_PARENT_VERSION", c.id as "_ID_VERSION", c.type_name as "_TYPE",
             c.product as "_PRODUCT", c.version as "_VERSION", coalesce(f.name, '') as "_FILENAME",
             coalesce(f.file_name, f.name, '') as "_LOCALNAME", s.id_usecase as "_ID_USECASE", s.status as "_STATUS"
      from dt_integrator.file_status s
         join dt_objects.links l on l.id = s.id_link
         join dt_objects.versions p on p.id = l.parent_id
         join dt_objects.versions c on c.id = l.child_id
         join dt_objects.files f on f.id = s.id_file
         left join md_types.link_types t on t.id = l.id_link_type
      where s.status = p_inStatus and s.id_user = nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
      order by l.id, f.id;
   return cr;
end $$;
