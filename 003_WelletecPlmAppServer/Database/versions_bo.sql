-- The references of versions to objects of the business objects' catalogue (MainSystem/BoReferenceSystem,
-- DbLoodsmanSession.BoReference.cs): a version refers to one catalogue object (its location) through a type binding
-- rule (metadata.sql's md_types.type_bo).
create schema if not exists md_boservers;

create table if not exists dt_objects.version_bo (
   id_version integer primary key,
   id_type_bo integer not null references md_types.type_bo (id) on delete cascade,
   location   text not null
);

-- A version's reference is set or replaced.
create or replace function md_boservers.prReferenceBOVersion(p_inIdVersion integer, p_inIdBindingRule integer,
   p_stObjectLocation text) returns void language sql as $$
   insert into dt_objects.version_bo (id_version, id_type_bo, location) values (p_inIdVersion, p_inIdBindingRule, p_stObjectLocation)
   on conflict (id_version) do update set id_type_bo = excluded.id_type_bo, location = excluded.location
$$;

-- The versions of a type that refer to a catalogue object, as the session's user sees them (objectinfo.sql).
create or replace function md_boservers.prGetBOVersions(p_stTypeName text, p_stObjectLocation text, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select v.id as "_ID_VERSION", v.product as "_PRODUCT", v.version as "_VERSION", coalesce(v.id_lock, 0) as "_LOCKID"
      from dt_objects.version_bo b join dt_objects.version_info v on v.id = b.id_version
      where v.type_name = p_stTypeName and b.location = p_stObjectLocation and v.access_level > 0
      order by v.id;
   return cr;
end $$;

-- A version's reference: its type binding rule (group: class_node, concept: class) and the catalogue object's location.
create or replace function md_boservers.prGetVersionBOLocation(p_inIdVersion integer, cr refcursor)
returns refcursor language plpgsql as $$
begin
   open cr for
      select b.id_type_bo as "_BINDING_RULE_ID", t.class_node as "_BINDING_RULE_GROUP", t.class as "_BINDING_RULE_CONCEPT",
             b.location as "_OBJECT_LOCATION"
      from dt_objects.version_bo b join md_types.type_bo t on t.id = b.id_type_bo
      where b.id_version = p_inIdVersion;
   return cr;
end $$;
