-- Sample SMKC store (CDS_Type 5, catalog SMKC on the SQL Server stand-in): one RESPONSE table for every
-- declaration kind. Jobs S?00? are pending; the others must not be listed for the reason given beside them.
CREATE TABLE JOBFILE (Branch TEXT, Job_No TEXT, L_Trader TEXT);
CREATE TABLE JOBTRD (Branch TEXT, JOB_NO TEXT, CATEGORY TEXT, SMK_TYPE TEXT, NAME TEXT);
CREATE TABLE SEAFILE (BRANCH TEXT, JOB_NO TEXT, OCEAN_BL TEXT, HOUSE_BL TEXT);
CREATE TABLE RESPONSE (Branch TEXT, JOB_NO TEXT, DECL_TYPE TEXT, STATUS TEXT, MSG_TYPE TEXT, DUTY_AMT DECIMAL(14, 2), UPLOAD BIT, AA_REGNO TEXT, AA_DATE DATETIME, AA_TIME TEXT);
INSERT INTO JOBFILE VALUES ('HQ', 'S1001', 'LT61'), ('HQ', 'S1003', 'LT63'), ('HQ', 'S2001', 'LT71'), ('HQ', 'S9001', 'LT81'), ('HQ', 'S1904', 'X'), ('HQ', 'S2902', 'X');
INSERT INTO JOBTRD VALUES ('HQ', 'S1001', '1', 'K1', 'RIVER GOODS'), ('HQ', 'S1003', '1', 'K1', 'STONE WARE'), ('HQ', 'S2001', '2', 'K2', 'TIDE EXPORT'),
	('HQ', 'S9001', '9', 'K9', 'UNION TRANSIT'), ('HQ', 'S1904', '1', 'K1', 'X'), ('HQ', 'S2902', '2', 'K2', 'X');
INSERT INTO SEAFILE VALUES ('HQ', 'S1001', 'OBL-S1001', 'HBL-S1001'), ('HQ', 'S1003', 'OBL-S1003', 'HBL-S1003'), ('HQ', 'S2001', 'OBL-S2001', 'HBL-S2001'),
	('HQ', 'S9001', 'OBL-S9001', 'HBL-S9001'), ('HQ', 'S1904', 'X', 'X'), ('HQ', 'S2902', 'X', 'X');
INSERT INTO RESPONSE VALUES ('HQ', 'S1001', 'CD1', '20 OK', '961', 930, NULL, 'R-S1001', '2026-12-01 00:00:00', '09:20'),
	('HQ', 'S1003', 'CD1', '20', '961', 50, 0, 'R-S1003', '2026-11-30 00:00:00', '11:00'),
	('HQ', 'S2001', 'CD2', '20', '961', 275.4, 0, 'R-S2001', '2026-12-04 00:00:00', '13:50'),
	('HQ', 'S9001', 'CD9', '20', '961', 19.9, 0, 'R-S9001', '2026-12-05 00:00:00', '15:40'),
	('HQ', 'S1904', 'CD1', '20', '961', 44, 1, 'R-S1904', '2026-12-03 00:00:00', '08:00'), -- uploaded
	('HQ', 'S2902', 'CD2', '20', '961', 0, 0, 'R-S2902', '2026-12-05 00:00:00', '15:40'); -- no duty
