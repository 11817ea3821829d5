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
