/* System log. time: text 'yyyy-MM-dd HH:mm:ss.fff' (local time), event_type: SystemLogEventTypes,
   parameters: the event parameters joined with a semicolon and a space. */
create table system_log (
  id integer primary key autoincrement,
  time text not null,
  event_type integer not null,
  user_name text,
  parameters text
);

create index ix_system_log_time on system_log (time);
