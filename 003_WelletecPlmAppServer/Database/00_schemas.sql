-- The app server's database on PostgreSQL: the schemas its sessions use (search path ora_dbo, public).
create schema if not exists ora_dbo;

-- The ids of a list of four big-endian bytes each, as the wrappers pass them.
create schema if not exists dt_wf;
create or replace function dt_wf.fnIdsOf(p_binIds bytea) returns setof integer language sql immutable as $$
   select (get_byte(p_binIds, i) << 24) | (get_byte(p_binIds, i + 1) << 16) | (get_byte(p_binIds, i + 2) << 8) | get_byte(p_binIds, i + 3)
   from generate_series(0, coalesce(length(p_binIds), 0) - 4, 4) i
$$;
