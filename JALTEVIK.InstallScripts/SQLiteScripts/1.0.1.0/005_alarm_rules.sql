/* Alarm rules and their reactions. alarm_rule.event_type: AlarmEventType (1 ExternalInput).
   alarm_reaction.reaction_type: 0 - record the channel for value seconds, 1 - PTZ preset value. */
create table alarm_rule (
  id integer primary key autoincrement,
  guid text not null unique,
  name text not null,
  event_type integer not null default 1
);

create table alarm_reaction (
  id integer primary key autoincrement,
  rule_id integer not null references alarm_rule(id),
  reaction_type integer not null,
  device_guid text not null,
  channel_number integer not null,
  value integer not null
);
