CREATE TABLE user_history (id INTEGER PRIMARY KEY AUTOINCREMENT, time TEXT NOT NULL, user_name TEXT, event_type INTEGER NOT NULL);
CREATE INDEX user_history_time ON user_history (time);
