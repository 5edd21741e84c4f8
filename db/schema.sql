create table if not exists users(name text primary key, pswd text, authority text);
create table if not exists asset(pin text primary key, name text, online int default 0, authority int default 0,
    bpas text, gps text, gps_time timestamp);
create table if not exists admin(pin text primary key);
create table if not exists location(pin text, data text, time timestamp default now());
create table if not exists message(id serial primary key, sender text, receiver text, body text,
    time timestamp default now(), is_read int default 0);
create table if not exists orders(id serial primary key, pin text, content text, status int default 0, is_read int default 0);
create table if not exists order_item(id serial primary key, name text);
create table if not exists order_data(order_id int, item_id int, value text, pin text, time timestamp default now());
create table if not exists order_image(order_id int, seq int, pin text, img bytea, time timestamp default now());
create table if not exists doc_image(pin text, type int, note text, img bytea, time timestamp default now());
create table if not exists parameter(name text primary key, value text);
create table if not exists version(app text primary key, ver text, url text);
create table if not exists elog(id serial primary key, pin text, data text, time timestamp default now());
create table if not exists driver(id text primary key, name text, phone text);
create table if not exists permit_phone(phone text primary key);
create table if not exists sync_data(id serial primary key, pin text, data text, is_read int default 0);
