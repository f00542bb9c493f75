-- Rows of the tables that no page writes.
INSERT INTO ulb_master (ulb_code, ulb_name) VALUES
  ('10001', 'Barasat (10001)'),
  ('10002', 'Kalyani (10002)');

INSERT INTO user_master (user_id, password, name, role) VALUES
  ('admin', 'admin123', 'Administrator', 'Administrator'),
  ('barasat', 'barasat123', 'Barasat (10001)', 'ULB');

INSERT INTO users_info (user_id, disp_name, password, email_id) VALUES
  ('admin', 'Administrator', 'admin123', 'admin@localhost'),
  ('barasat', 'Barasat (10001)', 'barasat123', 'barasat@localhost');
