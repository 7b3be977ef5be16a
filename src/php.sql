CREATE TABLE table_1 (id_1 INTEGER PRIMARY KEY, sb_1 TEXT, mima_1 TEXT, uploader_1 TEXT, none_1 TEXT, none_2 TEXT, none_3 TEXT, none_4 TEXT, none_5 TEXT);
