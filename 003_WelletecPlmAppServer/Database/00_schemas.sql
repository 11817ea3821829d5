-- The app server's database on PostgreSQL: the schemas its sessions use (search path ora_dbo, public).
create schema if not exists ora_dbo;
