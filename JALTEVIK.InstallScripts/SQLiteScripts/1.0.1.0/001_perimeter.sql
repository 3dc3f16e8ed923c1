/* Devices, channels, streams and RTSP links of the perimeter.
   device.deleted: 0 - in work, 1 - being deleted, 2 - deleted.
   stream.type: StreamTypes (0 FirstStream ... 4 FivesStream).
   channel_rtsp.number: stream number from 0. */
create table device (
  id integer primary key autoincrement,
  guid text not null unique,
  name text not null,
  ip text not null,
  port integer not null,
  login text not null,
  password text not null,
  vendor integer not null default 0,
  deleted integer not null default 0
);

create table channel (
  id integer primary key autoincrement,
  device_id integer not null references device(id),
  number integer not null,
  name text not null,
  ptz integer not null default 0,
  max_preset integer not null default 0,
  max_tour integer not null default 0,
  unique (device_id, number)
);

create table stream (
  id integer primary key autoincrement,
  channel_id integer not null references channel(id),
  type integer not null
);

create table channel_rtsp (
  id integer primary key autoincrement,
  channel_id integer not null references channel(id),
  number integer not null,
  link text not null
);
