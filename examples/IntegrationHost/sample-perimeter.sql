/* Sample perimeter for the example host (SelleNix's device configuration cannot run here).
   Camera: stand-in camera on localhost, channel 1 with PTZ, two streams and RTSP links, channel 2
   without PTZ and without a link. Offline: no address, so it fails to connect. Deleting and Removed:
   devices being deleted and deleted. Rule Gate (external client): preset 5 on Camera 1, record
   Camera 2 for 1 s, preset 3 on Offline 1. Rule Motion is no external-client rule. */
insert into device (guid, name, ip, port, login, password, vendor, deleted) values
  ('11111111-0000-0000-0000-000000000001', 'Camera', 'localhost', 8000, 'admin', '12345', 2, 0),
  ('11111111-0000-0000-0000-000000000002', 'Offline', '', 8000, 'admin', '', 1, 0),
  ('11111111-0000-0000-0000-000000000003', 'Deleting', 'localhost', 8000, 'admin', '', 0, 1),
  ('11111111-0000-0000-0000-000000000004', 'Removed', 'localhost', 8000, 'admin', '', 0, 2);
insert into channel (device_id, number, name, ptz, max_preset, max_tour) values
  (1, 1, 'PTZ', 1, 10, 4), (1, 2, 'Fixed', 0, 0, 0), (2, 1, 'Offline 1', 1, 10, 4), (3, 1, 'Deleting 1', 1, 10, 4), (4, 1, 'Removed 1', 0, 0, 0);
insert into stream (channel_id, type) values (1, 0), (1, 1), (2, 0), (3, 0), (4, 0), (5, 0);
insert into channel_rtsp (channel_id, number, link) values (1, 0, 'rtsp://localhost:8554/ch1/main'), (1, 1, 'rtsp://localhost/ch1/sub');
insert into alarm_rule (guid, name, event_type) values ('22222222-0000-0000-0000-000000000001', 'Gate', 1), ('22222222-0000-0000-0000-000000000002', 'Motion', 0);
insert into alarm_reaction (rule_id, reaction_type, device_guid, channel_number, value) values
  (1, 1, '11111111-0000-0000-0000-000000000001', 1, 5),
  (1, 0, '11111111-0000-0000-0000-000000000001', 2, 1),
  (1, 1, '11111111-0000-0000-0000-000000000002', 1, 3);
