CREATE TABLE schedule (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT NOT NULL, is_permanent INTEGER NOT NULL DEFAULT 0);
CREATE TABLE schedule_interval (id INTEGER PRIMARY KEY AUTOINCREMENT, schedule_id INTEGER NOT NULL, day_index INTEGER NOT NULL, time_from TEXT NOT NULL, time_to TEXT NOT NULL);
CREATE TABLE schedule_holiday (schedule_id INTEGER NOT NULL, holiday TEXT NOT NULL);
CREATE TABLE record_mode (channel_id INTEGER PRIMARY KEY, schedule_type INTEGER NOT NULL DEFAULT 0, schedule_id INTEGER, stream_type INTEGER NOT NULL DEFAULT 0, record_folder_id INTEGER);
INSERT INTO schedule (id, name, is_permanent) VALUES (1, 'Основное расписание', 1);
INSERT INTO schedule_interval (schedule_id, day_index, time_from, time_to) VALUES (1, 0, '00:00:00', '23:59:59'), (1, 1, '00:00:00', '23:59:59'), (1, 2, '00:00:00', '23:59:59'), (1, 3, '00:00:00', '23:59:59'), (1, 4, '00:00:00', '23:59:59'), (1, 5, '00:00:00', '23:59:59'), (1, 6, '00:00:00', '23:59:59'), (1, 7, '00:00:00', '23:59:59');
