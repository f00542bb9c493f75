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

-- House-to-house plan: the household grid's template row (grid row 0, hidden; data rows start at 1).
INSERT INTO htoh_plan_detail (slno, slid) VALUES ('0000000000', '0');

-- Spare parts and consumables for the vehicle service entries.
INSERT INTO spareparts_master (slno, parts_name, unit, price) VALUES
  ('0000000001', 'Air Filter', 'Nos', 450.00),
  ('0000000002', 'Brake Shoe', 'Set', 1200.00),
  ('0000000003', 'Engine Oil', 'Litre', 380.50),
  ('0000000004', 'Tyre', 'Nos', 6500.00);

-- Password that opens the asset deletion page.
INSERT INTO assets_deletion_pwd (passwd) VALUES ('assetdel123');

-- Categories of ancillary work and their work types (category_work_id 1 = 'Ancillary Work').
INSERT INTO ancillarycomposit_category (category_work_id, category_work, work_type_id, work_type) VALUES
  (1, 'Ancillary Work', '1', 'Boundary Wall'),
  (1, 'Ancillary Work', '2', 'Approach Road'),
  (1, 'Ancillary Work', '3', 'Weighbridge'),
  (1, 'Ancillary Work', '4', 'Drainage'),
  (2, 'Composit Unit', '5', 'Compost Plant'),
  (2, 'Composit Unit', '6', 'Material Recovery Facility'),
  (2, 'Composit Unit', '7', 'Biogas Plant');
