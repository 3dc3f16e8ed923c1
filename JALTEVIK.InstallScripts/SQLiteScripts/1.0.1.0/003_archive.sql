/* Record folders and archive events. The default record folder keeps the path 'default'
   until the user chooses one. Times are text 'yyyy-MM-dd HH:mm:ss.fff' (local time),
   end_time is null while the recording runs. record_type: API.RecordEventType. */
create table record_folder (
  id integer primary key autoincrement,
  path text not null,
  max_size integer not null default 0,
  is_default integer not null default 0
);

insert into record_folder (path, max_size, is_default) values ('default', 0, 1);

create table archive_event (
  id integer primary key autoincrement,
  channel_id integer not null,
  record_type integer not null,
  external_event text,
  start_time text not null,
  end_time text,
  file_path text not null
);

create index ix_archive_event_external on archive_event (external_event);
