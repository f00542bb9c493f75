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

-- 15th Finance Commission fund rows per ULB, financial year, installment and activity (the edit page fills the amounts).
INSERT INTO scaleup_plan_frshwste_fund_15fcg_dtl (slno, ulb_code, ulb_name, fin_year, installment, activity) VALUES
  ('0000000001', '10001', 'Barasat (10001)', '2021-22', '1st Installment', 'Door-to-door collection'),
  ('0000000002', '10001', 'Barasat (10001)', '2021-22', '1st Installment', 'Processing and disposal'),
  ('0000000003', '10001', 'Barasat (10001)', '2021-22', '1st Installment', 'IEC and capacity building'),
  ('0000000004', '10001', 'Barasat (10001)', '2021-22', '2nd Installment', 'Door-to-door collection'),
  ('0000000005', '10001', 'Barasat (10001)', '2021-22', '2nd Installment', 'Processing and disposal'),
  ('0000000006', '10001', 'Barasat (10001)', '2021-22', '2nd Installment', 'IEC and capacity building'),
  ('0000000007', '10001', 'Barasat (10001)', '2022-23', '1st Installment', 'Door-to-door collection'),
  ('0000000008', '10001', 'Barasat (10001)', '2022-23', '1st Installment', 'Processing and disposal'),
  ('0000000009', '10001', 'Barasat (10001)', '2022-23', '1st Installment', 'IEC and capacity building'),
  ('0000000010', '10001', 'Barasat (10001)', '2022-23', '2nd Installment', 'Door-to-door collection'),
  ('0000000011', '10001', 'Barasat (10001)', '2022-23', '2nd Installment', 'Processing and disposal'),
  ('0000000012', '10001', 'Barasat (10001)', '2022-23', '2nd Installment', 'IEC and capacity building'),
  ('0000000013', '10001', 'Barasat (10001)', '2023-24', '1st Installment', 'Door-to-door collection'),
  ('0000000014', '10001', 'Barasat (10001)', '2023-24', '1st Installment', 'Processing and disposal'),
  ('0000000015', '10001', 'Barasat (10001)', '2023-24', '1st Installment', 'IEC and capacity building'),
  ('0000000016', '10001', 'Barasat (10001)', '2023-24', '2nd Installment', 'Door-to-door collection'),
  ('0000000017', '10001', 'Barasat (10001)', '2023-24', '2nd Installment', 'Processing and disposal'),
  ('0000000018', '10001', 'Barasat (10001)', '2023-24', '2nd Installment', 'IEC and capacity building'),
  ('0000000019', '10001', 'Barasat (10001)', '2024-25', '1st Installment', 'Door-to-door collection'),
  ('0000000020', '10001', 'Barasat (10001)', '2024-25', '1st Installment', 'Processing and disposal'),
  ('0000000021', '10001', 'Barasat (10001)', '2024-25', '1st Installment', 'IEC and capacity building'),
  ('0000000022', '10001', 'Barasat (10001)', '2024-25', '2nd Installment', 'Door-to-door collection'),
  ('0000000023', '10001', 'Barasat (10001)', '2024-25', '2nd Installment', 'Processing and disposal'),
  ('0000000024', '10001', 'Barasat (10001)', '2024-25', '2nd Installment', 'IEC and capacity building'),
  ('0000000025', '10001', 'Barasat (10001)', '2025-26', '1st Installment', 'Door-to-door collection'),
  ('0000000026', '10001', 'Barasat (10001)', '2025-26', '1st Installment', 'Processing and disposal'),
  ('0000000027', '10001', 'Barasat (10001)', '2025-26', '1st Installment', 'IEC and capacity building'),
  ('0000000028', '10001', 'Barasat (10001)', '2025-26', '2nd Installment', 'Door-to-door collection'),
  ('0000000029', '10001', 'Barasat (10001)', '2025-26', '2nd Installment', 'Processing and disposal'),
  ('0000000030', '10001', 'Barasat (10001)', '2025-26', '2nd Installment', 'IEC and capacity building'),
  ('0000000031', '10002', 'Kalyani (10002)', '2021-22', '1st Installment', 'Door-to-door collection'),
  ('0000000032', '10002', 'Kalyani (10002)', '2021-22', '1st Installment', 'Processing and disposal'),
  ('0000000033', '10002', 'Kalyani (10002)', '2021-22', '1st Installment', 'IEC and capacity building'),
  ('0000000034', '10002', 'Kalyani (10002)', '2021-22', '2nd Installment', 'Door-to-door collection'),
  ('0000000035', '10002', 'Kalyani (10002)', '2021-22', '2nd Installment', 'Processing and disposal'),
  ('0000000036', '10002', 'Kalyani (10002)', '2021-22', '2nd Installment', 'IEC and capacity building'),
  ('0000000037', '10002', 'Kalyani (10002)', '2022-23', '1st Installment', 'Door-to-door collection'),
  ('0000000038', '10002', 'Kalyani (10002)', '2022-23', '1st Installment', 'Processing and disposal'),
  ('0000000039', '10002', 'Kalyani (10002)', '2022-23', '1st Installment', 'IEC and capacity building'),
  ('0000000040', '10002', 'Kalyani (10002)', '2022-23', '2nd Installment', 'Door-to-door collection'),
  ('0000000041', '10002', 'Kalyani (10002)', '2022-23', '2nd Installment', 'Processing and disposal'),
  ('0000000042', '10002', 'Kalyani (10002)', '2022-23', '2nd Installment', 'IEC and capacity building'),
  ('0000000043', '10002', 'Kalyani (10002)', '2023-24', '1st Installment', 'Door-to-door collection'),
  ('0000000044', '10002', 'Kalyani (10002)', '2023-24', '1st Installment', 'Processing and disposal'),
  ('0000000045', '10002', 'Kalyani (10002)', '2023-24', '1st Installment', 'IEC and capacity building'),
  ('0000000046', '10002', 'Kalyani (10002)', '2023-24', '2nd Installment', 'Door-to-door collection'),
  ('0000000047', '10002', 'Kalyani (10002)', '2023-24', '2nd Installment', 'Processing and disposal'),
  ('0000000048', '10002', 'Kalyani (10002)', '2023-24', '2nd Installment', 'IEC and capacity building'),
  ('0000000049', '10002', 'Kalyani (10002)', '2024-25', '1st Installment', 'Door-to-door collection'),
  ('0000000050', '10002', 'Kalyani (10002)', '2024-25', '1st Installment', 'Processing and disposal'),
  ('0000000051', '10002', 'Kalyani (10002)', '2024-25', '1st Installment', 'IEC and capacity building'),
  ('0000000052', '10002', 'Kalyani (10002)', '2024-25', '2nd Installment', 'Door-to-door collection'),
  ('0000000053', '10002', 'Kalyani (10002)', '2024-25', '2nd Installment', 'Processing and disposal'),
  ('0000000054', '10002', 'Kalyani (10002)', '2024-25', '2nd Installment', 'IEC and capacity building'),
  ('0000000055', '10002', 'Kalyani (10002)', '2025-26', '1st Installment', 'Door-to-door collection'),
  ('0000000056', '10002', 'Kalyani (10002)', '2025-26', '1st Installment', 'Processing and disposal'),
  ('0000000057', '10002', 'Kalyani (10002)', '2025-26', '1st Installment', 'IEC and capacity building'),
  ('0000000058', '10002', 'Kalyani (10002)', '2025-26', '2nd Installment', 'Door-to-door collection'),
  ('0000000059', '10002', 'Kalyani (10002)', '2025-26', '2nd Installment', 'Processing and disposal'),
  ('0000000060', '10002', 'Kalyani (10002)', '2025-26', '2nd Installment', 'IEC and capacity building');
