truncate users, asset, admin, location, message, orders, order_item, order_data, order_image, doc_image,
    parameter, version, elog, driver, permit_phone, sync_data restart identity;
insert into users values ('admin', 'pw', 'ALL');
insert into asset(pin, name, authority) values ('A1', 'Truck', 7), ('B2', 'Van', 0);
insert into admin values ('A1');
insert into message(sender, receiver, body) values ('B2', 'A1', 'x'), ('B2', 'A1', 'y');
insert into orders(pin, content) values ('A1', 'load'), ('A1', 'unload'), ('B2', 'other'), ('B2', 'more');
insert into order_item(name) values ('weight'), ('seal');
insert into parameter values ('gps', '30'), ('mode', 'on');
insert into version values ('asa', '1.10.0', 'http://update/asa');
insert into driver values ('D1', 'Li', '555');
insert into permit_phone values ('555'), ('666');
insert into sync_data(pin, data) values ('A1', 'x'), ('A1', 'y'), ('B2', 'z');
