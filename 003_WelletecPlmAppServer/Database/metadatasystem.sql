-- The client's metadata reads (MainSystem/MetaDataSystem, DbLoodsmanSession.MetaDataSystem.cs).

-- The logged-in user (GetUserInfo, GetInfoAboutCurrentUser).
create or replace function md_types.prGetUserInfo(p_inIdUser integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", fullname as "_FULLNAME", profile as "_PROFILE", profile_id as "_ID_PROFILE",
             userdir as "_USERDIR", filedir as "_FILEDIR"
      from md_types.users where id = p_inIdUser;
   return cr;
end $$;

-- The attributes (GetAttributeList2) by mode: 0 all, 1 those that are not system, 2 the system ones.
alter table md_types.attributes add column if not exists alias text;

create or replace function md_types.prGetAttributeList2(p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select a.id as "_ID", a.name as "_NAME", a.attr_type::integer as "_ATTRTYPE", coalesce(a.default_value, '') as "_DEFAULT",
             a.list_value as "_LIST", a.is_system::integer as "_SYSTEM", a.only_list_items as "_ONLYLISTITEMS",
             a.access_level::integer as "_ACCESSLEVEL", a.id_nature as "_ID_NATURE", a.alias as "_ALIAS"
      from md_types.attributes a
      where p_inMode = 0 or (p_inMode = 1 and not a.is_system) or (p_inMode = 2 and a.is_system)
      order by a.id;
   return cr;
end $$;

-- The user groups (roles) of the database (GetUserGroupList).
create or replace function md_types.prGetUserGroupList(cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID", name as "_NAME", fullname as "_FULLNAME", is_admin::integer as "_IS_ADMIN"
      from md_types.groups order by id;
   return cr;
end $$;
