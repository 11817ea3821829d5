-- The users' sign-in data as MainSystem/ConnectionSystem reads it at a login (COMM_GetUserAuthData):
-- auth_data is the password hash (Authentication/PasswordHash: a leading Int32 names its format),
-- null for a user without a password; winuser marks an operating-system account.
alter table md_types.users add column if not exists auth_data bytea;

create or replace function md_types.prGetUserAuthData(p_stUserName text, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID_USER", auth_data as "_AUTH_DATA", winuser <> 0 as "_OS_USER", status as "_STATUS"
      from md_types.users where lower(name) = lower(p_stUserName);
   return cr;
end $$;
