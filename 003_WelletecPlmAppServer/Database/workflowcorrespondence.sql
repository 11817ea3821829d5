-- Correspondence (WorkFlow/CorrespondenceSystem, DbLoodsmanSession.Correspondence.cs) on workflowcontracts.sql's
-- dt_wf.letters and letter_recipients: letters between users. A letter is its author's draft until it is sent
-- (date_send null); it may answer or forward another (id_parent; id_root the thread's first letter); a process's
-- letters name their route, the others none. Each side keeps its own folder: the author's flags are on the letter,
-- each recipient's (a user, or a post whose holders share it) on his row. Marks are each user's own.
alter table dt_wf.letters alter column id_route drop not null;
alter table dt_wf.letters alter column date_send drop not null;
alter table dt_wf.letters add column if not exists id_parent integer references dt_wf.letters (id) on delete set null;
alter table dt_wf.letters add column if not exists id_root integer;
alter table dt_wf.letters add column if not exists association integer not null default 0;
alter table dt_wf.letters add column if not exists priority integer not null default 0;
alter table dt_wf.letters add column if not exists delivery_type integer not null default -1;
alter table dt_wf.letters add column if not exists notify_about_read boolean not null default false;
alter table dt_wf.letters add column if not exists ack_deadline timestamp;
alter table dt_wf.letters add column if not exists channel integer not null default 0;
alter table dt_wf.letters add column if not exists format text not null default 'plaintext';
alter table dt_wf.letters add column if not exists author_archived boolean not null default false;
alter table dt_wf.letters add column if not exists author_deleted boolean not null default false;
alter table dt_wf.letter_recipients add column if not exists recipient_type integer not null default 1;
alter table dt_wf.letter_recipients add column if not exists archived boolean not null default false;
alter table dt_wf.letter_recipients add column if not exists deleted boolean not null default false;

-- Attachments: a link (url) or an object of the system (id_object of attachment_type: 1 object, 2 file, 3 task,
-- 4 process, 5 stage, 6 plan, 7 letter).
create table if not exists dt_wf.letter_attachments (
   id              serial primary key,
   id_letter       integer not null references dt_wf.letters (id) on delete cascade,
   url             text,
   name            text,
   from_object     integer not null default 0,
   id_object       integer not null default 0,
   attachment_type integer not null default 0,
   description     text
);
create table if not exists dt_wf.letter_marks (
   id_letter integer not null references dt_wf.letters (id) on delete cascade,
   id_user   integer not null,
   mark      integer not null,
   name      text,
   primary key (id_letter, id_user, mark)
);

create or replace function dt_wf.fnCurrentUser() returns integer language sql stable as $$
   select nullif(current_setting('dt_id.lv_current_uid', true), '')::integer
$$;

-- The letters of a user, one row a side he is on, with its folder: 1 drafts, 2 incoming, 3 outgoing, 4 archive,
-- 5 trash. The recipient's side (recipient_type not null) holds sent letters only; id_role, id_user: the side's.
create or replace function dt_wf.fnUserLetters(p_uid integer) returns table (id_letter integer, folder integer, recipient_type integer,
   date_read timestamp, deleted boolean, archived boolean, id_role integer, id_user integer) language sql stable as $$
   select l.id, case when l.author_deleted then 5 when l.date_send is null then 1 when l.author_archived then 4 else 3 end,
          null::integer, null::timestamp, l.author_deleted, l.author_archived, l.id_author_role, l.id_author
   from dt_wf.letters l where l.id_author = p_uid
   union all
   select r.id_letter, case when r.deleted then 5 when r.archived then 4 else 2 end, r.recipient_type, r.date_read, r.deleted, r.archived,
          r.id_role, r.id_user
   from dt_wf.letter_recipients r join dt_wf.letters l on l.id = r.id_letter
   where l.date_send is not null
     and (r.id_user = p_uid or r.id_user is null and r.id_role in (select pu.id_position from md_types.position_users pu where pu.id_user = p_uid))
$$;

-- A draft of the session's user (p_inIdParent 0: none).
create or replace function dt_wf.prNewLetter(p_inIdParent integer, p_stSubject text, p_stBody text, p_inAssociation integer, p_inPriority integer,
   p_inDeliveryType integer, p_inNotifyAboutRead integer, p_dtDeadline timestamp, out p_inIdLetter integer) language sql as $$
   insert into dt_wf.letters (id_parent, id_root, association, subject, body, id_author, date_send, priority, delivery_type, notify_about_read, ack_deadline)
   select nullif(p_inIdParent, 0), (select coalesce(p.id_root, p.id) from dt_wf.letters p where p.id = p_inIdParent), p_inAssociation,
          p_stSubject, p_stBody, dt_wf.fnCurrentUser(), null, p_inPriority, p_inDeliveryType, p_inNotifyAboutRead <> 0, p_dtDeadline
   returning id
$$;

-- A letter of the session's user attached to a process (sent, with no recipients): the process's correspondence.
create or replace function dt_wf.prAttachLetterToProcess(p_inIdRoute integer, p_inIdAuthorRole integer, p_stSubject text, p_stBody text,
   out p_inIdLetter integer) language sql as $$
   insert into dt_wf.letters (id_route, id_author, id_author_role, subject, body)
   values (p_inIdRoute, dt_wf.fnCurrentUser(), p_inIdAuthorRole, p_stSubject, p_stBody)
   returning id
$$;

create or replace function dt_wf.prPostLetter(p_inIdLetter integer) returns void language sql as $$
   update dt_wf.letters set date_send = localtimestamp where id = p_inIdLetter
$$;

-- New subject and body (null: kept), priority and read notification (null: kept); a sent letter is sent anew,
-- unread by all its recipients.
create or replace function dt_wf.prUpdateMessage2(p_inIdLetter integer, p_stSubject text, p_stBody text, p_inPriority integer,
   p_inNotifyAboutRead integer) returns void language plpgsql as $$
begin
   update dt_wf.letters set subject = coalesce(p_stSubject, subject), body = coalesce(p_stBody, body), priority = coalesce(p_inPriority, priority),
      notify_about_read = coalesce(p_inNotifyAboutRead <> 0, notify_about_read),
      date_send = case when date_send is null then null else localtimestamp end
   where id = p_inIdLetter;
   update dt_wf.letter_recipients set date_read = null where id_letter = p_inIdLetter;
end $$;

-- The session user's sides of a letter (p_inSide 0: both, 1: his incoming, 2: his outgoing and drafts) get the
-- flag: deleted (in the trash), or archived.
create or replace function dt_wf.prSetLetterFlag(p_inIdLetter integer, p_inSide integer, p_stFlag text, p_biValue integer) returns void
   language plpgsql as $$
declare
   v_uid integer := dt_wf.fnCurrentUser();
begin
   if p_inSide in (0, 2) then
      update dt_wf.letters set author_deleted = case when p_stFlag = 'deleted' then p_biValue <> 0 else author_deleted end,
         author_archived = case when p_stFlag = 'archived' then p_biValue <> 0 else author_archived end
      where id = p_inIdLetter and id_author = v_uid;
   end if;
   if p_inSide in (0, 1) then
      update dt_wf.letter_recipients r set deleted = case when p_stFlag = 'deleted' then p_biValue <> 0 else r.deleted end,
         archived = case when p_stFlag = 'archived' then p_biValue <> 0 else r.archived end
      where r.id_letter = p_inIdLetter
        and (r.id_user = v_uid or r.id_user is null and r.id_role in (select pu.id_position from md_types.position_users pu where pu.id_user = v_uid));
   end if;
end $$;

-- A recipient by actor id: the user of that actor, else the post of that id.
create or replace function dt_wf.prAddRecipient(p_inIdLetter integer, p_inIdActor integer, p_inType integer) returns void language sql as $$
   insert into dt_wf.letter_recipients (id_letter, id_user, id_role, recipient_type)
   select p_inIdLetter, u.id, null, p_inType from md_types.users u where u.id_actor = p_inIdActor
   union all
   select p_inIdLetter, null, o.id, p_inType from md_types.org_units o
   where o.id = p_inIdActor and o.type = 1 and not exists (select 1 from md_types.users u where u.id_actor = p_inIdActor)
$$;

create or replace function dt_wf.prRemoveRecipient(p_inIdLetter integer, p_inIdActor integer) returns void language sql as $$
   delete from dt_wf.letter_recipients r where r.id_letter = p_inIdLetter
     and (r.id_user in (select u.id from md_types.users u where u.id_actor = p_inIdActor)
          or r.id_user is null and r.id_role = p_inIdActor)
$$;

-- A recipient by post and user (either may be null).
create or replace function dt_wf.prAddLetterRecipient(p_inIdLetter integer, p_inIdRole integer, p_inIdUser integer) returns void language sql as $$
   insert into dt_wf.letter_recipients (id_letter, id_user, id_role) values (p_inIdLetter, p_inIdUser, p_inIdRole)
$$;

create or replace function dt_wf.prDelLetterRecipient(p_inIdLetter integer, p_inIdRole integer, p_inIdUser integer) returns void language sql as $$
   delete from dt_wf.letter_recipients
   where id_letter = p_inIdLetter and id_role is not distinct from p_inIdRole and id_user is not distinct from p_inIdUser
$$;

-- The session user's reading of a letter, as himself (p_inIdRole null) or in the post p_inIdRole; p_inIsRead 0
-- makes it unread.
create or replace function dt_wf.prSetLetterRead(p_inIdLetter integer, p_inIdRole integer, p_inIsRead integer) returns void language sql as $$
   update dt_wf.letter_recipients r set date_read = case when p_inIsRead <> 0 then coalesce(r.date_read, localtimestamp) end
   where r.id_letter = p_inIdLetter
     and (p_inIdRole is null and r.id_user = dt_wf.fnCurrentUser()
          or p_inIdRole is not null and r.id_role = p_inIdRole and (r.id_user is null or r.id_user = dt_wf.fnCurrentUser()))
$$;

create or replace function dt_wf.prNewLetterMark(p_inIdLetter integer, p_inMark integer, p_stMark text) returns void language sql as $$
   insert into dt_wf.letter_marks (id_letter, id_user, mark, name) values (p_inIdLetter, dt_wf.fnCurrentUser(), p_inMark, p_stMark)
   on conflict (id_letter, id_user, mark) do update set name = excluded.name
$$;

create or replace function dt_wf.prDeleteLetterMark(p_inIdLetter integer, p_inMark integer) returns void language sql as $$
   delete from dt_wf.letter_marks where id_letter = p_inIdLetter and id_user = dt_wf.fnCurrentUser() and mark = p_inMark
$$;

create or replace function dt_wf.prNewLetterAttachment(p_inIdLetter integer, p_stUrl text, p_stName text, p_inFromObject integer,
   p_inIdObject integer, p_inType integer, p_stDescription text, out p_inIdAttachment integer) language sql as $$
   insert into dt_wf.letter_attachments (id_letter, url, name, from_object, id_object, attachment_type, description)
   values (p_inIdLetter, p_stUrl, p_stName, p_inFromObject, p_inIdObject, p_inType, p_stDescription)
   returning id
$$;

create or replace function dt_wf.prUpdateLetterAttachment(p_inIdAttachment integer, p_stName text, p_stDescription text, p_inFromObject integer)
   returns void language sql as $$
   update dt_wf.letter_attachments set name = p_stName, description = p_stDescription, from_object = p_inFromObject where id = p_inIdAttachment
$$;

create or replace function dt_wf.prDeleteLetterAttachment(p_inIdAttachment integer) returns void language sql as $$
   delete from dt_wf.letter_attachments where id = p_inIdAttachment
$$;

create or replace function dt_wf.prGetLetterAttachments(p_inIdLetter integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select id as "_ID_LETTER_ATTACHMENT", coalesce(url, '') as "_URL", coalesce(name, '') as "_ATTACHMENT_NAME", id_object as "_ID_OBJECT",
             attachment_type as "_ATTACHMENT_TYPE", coalesce(description, '') as "_DESCRIPTION", null::bytea as "_ICON"
      from dt_wf.letter_attachments where id_letter = p_inIdLetter order by id;
   return cr;
end $$;

create or replace function dt_wf.prGetLetterMarks(p_inIdLetter integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for select mark as "_MARK", coalesce(name, '') as "_NAME" from dt_wf.letter_marks
      where id_letter = p_inIdLetter and id_user = dt_wf.fnCurrentUser() order by mark;
   return cr;
end $$;

-- Letters with the session user's reading of them. p_binIds given (four big-endian bytes each): those letters,
-- one row each. Else the session user's letters of the folders p_binFolders on channel p_inChannel, one row a
-- folder, matching the pattern (a regular expression on subject or body), the mark and the attached object given.
create or replace function dt_wf.prGetLetterRows(p_binIds bytea, p_binFolders bytea, p_inChannel integer, p_stPattern text, p_inMark integer,
   p_inObjectType integer, p_inIdObject integer, cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := dt_wf.fnCurrentUser();
begin
   open cr for
      select l.id as "_ID_LETTER", l.id_parent as "_ID_PARENT", l.id_root as "_ROOT", l.association as "_ASSOCIATION",
             coalesce(l.subject, '') as "_MSG_SUBJECT", coalesce(l.body, '') as "_MSG_BODY", l.id_author as "_AUTHOR_ID",
             coalesce(a.name, '') as "_AUTHOR_NAME", coalesce(a.fullname, '') as "_AUTHOR_FULLNAME", l.date_send as "_DATE_SEND",
             u.date_read as "_DATE_READ", u.recipient_type as "_RECIPIENT_TYPE",
             exists (select 1 from dt_wf.letter_attachments t where t.id_letter = l.id)::integer as "_ATTACHMENTS",
             exists (select 1 from dt_wf.letter_marks m where m.id_letter = l.id and m.id_user = v_uid)::integer as "_HAS_MARKS",
             l.priority as "_PRIORITY", l.channel as "_CHANNEL", l.notify_about_read::integer as "_NOTIFYABOUTREAD", l.format as "_FORMAT",
             u.folder as "_FOLDER"
      from (
         select f.id_letter, f.folder, f.recipient_type, f.date_read from dt_wf.fnUserLetters(v_uid) f where p_binIds is null
         union all
         select i, null, x.recipient_type, x.date_read from dt_wf.fnIdsOf(p_binIds) i
            left join lateral (select f.recipient_type, f.date_read from dt_wf.fnUserLetters(v_uid) f
                               where f.id_letter = i and f.recipient_type is not null order by f.recipient_type limit 1) x on true
      ) u
         join dt_wf.letters l on l.id = u.id_letter
         left join md_types.users a on a.id = l.id_author
      where p_binIds is not null
         or u.folder in (select dt_wf.fnIdsOf(p_binFolders)) and l.channel = p_inChannel
            and (p_stPattern is null or l.subject ~* p_stPattern or l.body ~* p_stPattern)
            and (p_inMark is null or exists (select 1 from dt_wf.letter_marks m where m.id_letter = l.id and m.id_user = v_uid and m.mark = p_inMark))
            and (p_inObjectType is null or exists (select 1 from dt_wf.letter_attachments t
                                                   where t.id_letter = l.id and t.attachment_type = p_inObjectType and t.id_object = p_inIdObject))
      order by l.date_send desc nulls first, l.id desc;
   return cr;
end $$;

-- The session user's letter lists with their participants: p_inList 1 incoming, 2 outgoing (with drafts),
-- 3 archived (either side), on channel p_inChannel (p_inMode 0: all of them, 1: only those in his trash); 0 the
-- letters of the process p_inIdRoute. _CREATOR, _AUDITOR: the author is the process's owner, an auditor of it.
create or replace function dt_wf.prGetCorrespondence(p_inList integer, p_inMode integer, p_inChannel integer, p_inIdRoute integer,
   cr refcursor) returns refcursor language plpgsql as $$
declare
   v_uid integer := dt_wf.fnCurrentUser();
begin
   open cr for
      select l.id as "_ID_LETTER", l.id_parent as "_ID_PARENT", l.date_send as "_DATE_SEND", u.date_read as "_DATE_READ",
             l.author_deleted::integer as "_ISDELETED", coalesce(u.recipient_type is not null and u.deleted, false)::integer as "_IS_ACTORLETTER_DELETED",
             l.id_author_role as "_AUTHOR_ROLE_ID", coalesce(ar.name, '') as "_AUTHOR_ROLE", l.id_author as "_AUTHOR_ID",
             coalesce(a.name, '') as "_AUTHOR_USER", coalesce(a.fullname, '') as "_AUTHOR_FULLNAME",
             coalesce(l.subject, '') as "_MSG_SUBJECT", coalesce(l.body, '') as "_MSG_BODY",
             u.id_role as "_ROLE_ID", coalesce(sr.name, '') as "_ROLENAME", u.id_user as "_USER_ID", coalesce(su.name, '') as "_USERNAME",
             coalesce(su.fullname, '') as "_USER_FULLNAME", u.id_role as "_ACTOR_ROLE_ID", coalesce(sr.name, '') as "_ACTOR_ROLENAME",
             l.id_route as "_ID_ROUTE", coalesce(rt.id_owner = l.id_author, false)::integer as "_CREATOR",
             exists (select 1 from dt_wf.auditors d where d.id_route = l.id_route and d.id_user = l.id_author)::integer as "_AUDITOR",
             (l.date_send is null)::integer as "_ISDRAFT", (l.id_parent is null)::integer as "_ISROOT",
             exists (select 1 from dt_wf.letter_attachments t where t.id_letter = l.id)::integer as "_ATTACHMENTS",
             exists (select 1 from dt_wf.letter_marks m where m.id_letter = l.id and m.id_user = v_uid)::integer as "_HAS_MARKS",
             (u.recipient_type is not null)::integer as "_IS_INCOMING"
      from dt_wf.letters l
         left join dt_wf.fnUserLetters(v_uid) u on u.id_letter = l.id and p_inList <> 0
         left join md_types.users a on a.id = l.id_author
         left join md_types.org_units ar on ar.id = l.id_author_role
         left join md_types.users su on su.id = u.id_user
         left join md_types.org_units sr on sr.id = u.id_role
         left join dt_wf.routes rt on rt.id = l.id_route
      where p_inList = 0 and l.id_route = p_inIdRoute
         or p_inList <> 0 and l.channel = p_inChannel and (p_inMode = 0 or u.deleted)
            and (p_inList = 1 and u.recipient_type is not null or p_inList = 2 and u.recipient_type is null or p_inList = 3 and u.archived)
      order by l.date_send desc nulls first, l.id desc;
   return cr;
end $$;

-- The recipients of the letters p_binIds (four big-endian bytes each) whose letter is (p_inMode 0) not in their
-- trash, (1) in it, (2) either. _CREATOR, _AUDITOR: the recipient is the process's owner, an auditor of it.
create or replace function dt_wf.prGetLetterRecipients(p_binIds bytea, p_inMode integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select r.id_letter as "_ID_LETTER", r.id_role as "_ROLE_ID", coalesce(o.name, '') as "_ROLENAME", r.id_user as "_USER_ID",
             coalesce(u.name, '') as "_USERNAME", coalesce(u.fullname, '') as "_USER_FULLNAME", (r.date_read is not null)::integer as "_READ",
             r.date_read as "_DATE_READ", coalesce(rt.id_owner = r.id_user, false)::integer as "_CREATOR",
             exists (select 1 from dt_wf.auditors d where d.id_route = l.id_route and d.id_user = r.id_user)::integer as "_AUDITOR",
             r.recipient_type as "_TYPE", r.recipient_type as "_RECIPIENT_TYPE"
      from dt_wf.letter_recipients r
         join dt_wf.letters l on l.id = r.id_letter
         left join md_types.users u on u.id = r.id_user
         left join md_types.org_units o on o.id = r.id_role
         left join dt_wf.routes rt on rt.id = l.id_route
      where r.id_letter in (select dt_wf.fnIdsOf(p_binIds)) and (p_inMode = 2 or r.deleted = (p_inMode = 1))
      order by r.id_letter, r.recipient_type, u.name, o.name;
   return cr;
end $$;

-- The users a letter went to: its user recipients and the holders of its post recipients.
create or replace function dt_wf.prGetLetterRecipients2(p_inIdLetter integer, cr refcursor) returns refcursor language plpgsql as $$
begin
   open cr for
      select u.id as "_USER_ID", u.name as "_USER_NAME", coalesce(u.fullname, '') as "_USER_FULLNAME", r.date_read as "_DATE_READ",
             r.recipient_type as "_RECIPIENT_TYPE"
      from dt_wf.letter_recipients r
         left join md_types.position_users pu on r.id_user is null and pu.id_position = r.id_role
         join md_types.users u on u.id = coalesce(r.id_user, pu.id_user)
      where r.id_letter = p_inIdLetter
      order by r.recipient_type, u.name;
   return cr;
end $$;
