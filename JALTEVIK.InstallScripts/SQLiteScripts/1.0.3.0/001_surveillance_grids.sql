create table if not exists grid_scheme (id integer primary key, name text not null, row_count integer not null, column_count integer not null);
insert or ignore into grid_scheme (id, name, row_count, column_count) values (1, '1x1', 1, 1), (2, '2x2', 2, 2), (3, '3x3', 3, 3), (4, '4x4', 4, 4), (5, '5x5', 5, 5);
create table if not exists surveillance_grid (id integer primary key autoincrement, name text not null, grid_scheme_id integer not null, screen_number integer, saved_grid_id integer not null default 0);
create table if not exists surveillance_grid_cell (grid_id integer not null, position integer not null, device_guid text not null, channel_number integer not null, stream_type integer not null, keep_aspect_ratio integer not null, primary key (grid_id, position));
create table if not exists surveillance_window (screen_number integer primary key, window_left real not null, window_top real not null, window_width real not null, window_height real not null);
