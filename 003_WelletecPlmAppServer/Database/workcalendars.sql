-- The users' work calendars (ConfigServer/CalendarSystem): the working days of the week (a bit a day, 1 Monday
-- to 64 Sunday), whether the calendar takes the base calendar's exception days (use_base), exception days (working
-- or not) and a log of the changes, with the user who made them. The base calendar is calendar 0, of no user: the
-- calendar of a user who has none.
create table if not exists md_types.calendars (
   id        serial primary key,
   user_id   integer references md_types.users (id) on delete cascade,
   weektable smallint not null default 31,
   use_base  integer not null default 0
);
insert into md_types.calendars (id, user_id) values (0, null) on conflict (id) do nothing;
create table if not exists md_types.calendar_exceptions (
   id          serial primary key,
   id_calendar integer not null references md_types.calendars (id) on delete cascade,
   day         integer not null,
   month       integer not null,
   year        integer not null,
   is_working  integer not null
);
create table if not exists md_types.calendar_log (
   id_calendar integer not null references md_types.calendars (id) on delete cascade,
   date        timestamp not null default localtimestamp,
   user_id     integer,
   description text not null
);

create or replace function md_types.calendar_write_log(p_idCalendar integer, p_description text) returns void language sql as $$
   insert into md_types.calendar_log (id_calendar, user_id, description)
   values (p_idCalendar, nullif(current_setting('dt_id.lv_current_uid', true), '')::integer, p_description)
$$;

create or replace function md_types.prCreateCalendar(p_idUser integer, out p_result integer) language plpgsql as $$
begin
   insert into md_types.calendars (user_id) values (p_idUser) returning id into p_result;
   perform md_types.calendar_write_log(p_result, 'Календарь создан');
end $$;

create or replace function md_types.prUpdateCalendar(p_idCalendar integer, p_weekTable smallint, p_useBase integer) returns void language plpgsql as $$
begin
   update md_types.calendars set weektable = p_weekTable, use_base = p_useBase where id = p_idCalendar;
   perform md_types.calendar_write_log(p_idCalendar, 'Изменены рабочие дни недели: ' || p_weekTable || ', базовый календарь: ' || p_useBase);
end $$;

create or replace function md_types.prDeleteCalendar(p_idCalendar integer) returns void language sql as $$
   delete from md_types.calendars where id = p_idCalendar
$$;

-- The user's calendar, the base calendar (0) when the user has none.
create or replace function md_types.prGetUserCalendar(p_idUser integer, out p_result integer) language sql as $$
   select coalesce((select min(id) from md_types.calendars where user_id = p_idUser), 0)
$$;

create or replace function md_types.prGetInfoAboutCalendar(p_idCalendar integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select weektable as "_WEEKTABLE", use_base as "_USE_BASE", coalesce(user_id, 0) as "_USER_ID"
      from md_types.calendars where id = p_idCalendar;
   return cr;
end $$;

create or replace function md_types.prGetCalendarLog(p_idCalendar integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select l.date as "_DATE", coalesce(l.user_id, 0) as "_USER_ID", u.name as "_USERNAME", u.fullname as "_USERFULLNAME", l.description as "_DESCRIPTION"
      from md_types.calendar_log l left join md_types.users u on u.id = l.user_id
      where l.id_calendar = p_idCalendar order by l.date;
   return cr;
end $$;

create or replace function md_types.prInsExceptionDay(p_idCalendar integer, p_day integer, p_month integer, p_year integer, p_isWorking integer,
   out p_result integer) language plpgsql as $$
begin
   insert into md_types.calendar_exceptions (id_calendar, day, month, year, is_working)
   values (p_idCalendar, p_day, p_month, p_year, p_isWorking) returning id into p_result;
   perform md_types.calendar_write_log(p_idCalendar, 'Добавлено исключение ' || p_day || '.' || p_month || '.' || p_year || ', рабочий день: ' || p_isWorking);
end $$;

create or replace function md_types.prUpdExceptionDay(p_idException integer, p_isWorking integer, p_year integer) returns void language plpgsql as $$
declare
   e md_types.calendar_exceptions;
begin
   update md_types.calendar_exceptions set is_working = p_isWorking, year = p_year where id = p_idException returning * into e;
   if found then
      perform md_types.calendar_write_log(e.id_calendar, 'Изменено исключение ' || e.day || '.' || e.month || '.' || e.year || ', рабочий день: ' || e.is_working);
   end if;
end $$;

create or replace function md_types.prDeleteExceptionDay(p_idException integer) returns void language plpgsql as $$
declare
   e md_types.calendar_exceptions;
begin
   delete from md_types.calendar_exceptions where id = p_idException returning * into e;
   if found then
      perform md_types.calendar_write_log(e.id_calendar, 'Удалено исключение ' || e.day || '.' || e.month || '.' || e.year);
   end if;
end $$;

-- The calendar's own exceptions (_IS_OWN 1) and, when it takes the base calendar's (use_base), those of the base
-- calendar on the other days (_IS_OWN 0).
create or replace function md_types.prGetExceptionList(p_idCalendar integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select e.id as "_EXCEPTION_ID", e.day as "_DAY", e.month as "_MONTH", e.year as "_YEAR", e.is_working as "_IS_WORKING",
             (e.id_calendar = p_idCalendar)::integer as "_IS_OWN"
      from md_types.calendar_exceptions e
      where e.id_calendar = p_idCalendar
         or e.id_calendar = 0 and exists (select 1 from md_types.calendars c where c.id = p_idCalendar and c.id <> 0 and c.use_base <> 0)
            and not exists (select 1 from md_types.calendar_exceptions o where o.id_calendar = p_idCalendar
                            and (o.day, o.month, o.year) = (e.day, e.month, e.year))
      order by e.year, e.month, e.day;
   return cr;
end $$;
