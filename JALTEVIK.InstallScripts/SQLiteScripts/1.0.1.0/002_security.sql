/* Users. password: MD5 of the UTF-8 password as lowercase hex (PasswordHasher).
   The first user is admin with the password admin. */
create table users (
  id integer primary key autoincrement,
  name text not null unique,
  password text not null,
  is_blocked integer not null default 0
);

insert into users (name, password) values ('admin', '21232f297a57a5a743894a0e4a801fc3');
