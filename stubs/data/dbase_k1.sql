-- Sample dBASE folder for K1 (CDS_MainPath), read through the OleDb stand-in from its dbase.db. Jobs D?00? are
-- pending; D19?? must not be listed for the reason given beside them. C1TRADER TYPE '2' is the trader name on
-- the Upload screen, TYPE '1' the one on Upload10List; Rk1Stt codes 00 and 10 show on Upload10List.
CREATE TABLE RESHDRK1 (JOB_NO TEXT, MSG_TYPE TEXT, DUTY_AMT DECIMAL(14, 2), PAYMENT BOOLEAN, AA_REGNO TEXT, AA_DATE DATETIME, AA_TIME TEXT);
CREATE TABLE Rk1Stt (JOB_NO TEXT, RES_CODE TEXT);
CREATE TABLE C1TRADER (JOB_NO TEXT, TYPE TEXT, NAME TEXT);
CREATE TABLE C1DTLS (JOB_NO TEXT, MFT_NO TEXT, MFT_NO1 TEXT, LOCAL_T TEXT);
INSERT INTO RESHDRK1 VALUES ('D1001', '961', 820, 0, 'R-D1001', '2026-12-01 00:00:00', '09:00'),
	('D1002', '961', 145.5, 0, 'R-D1002', '2026-12-02 00:00:00', '10:00'),
	('D1003', '961', 50, 0, 'R-D1003', '2026-11-30 00:00:00', '11:00'),
	('D1010', '961', 99, 0, 'R-D1010', '2026-12-06 00:00:00', '12:00'), -- status 10: only on Upload10List
	('D1011', '961', 77, 0, 'R-D1011', '2026-12-06 00:00:00', '12:30'), -- status 00: only on Upload10List
	('D1904', '961', 120, 1, 'R-D1904', '2026-12-03 00:00:00', '08:00'); -- paid
INSERT INTO Rk1Stt VALUES ('D1001', '20'), ('D1002', '20'), ('D1003', '20'), ('D1010', '10'), ('D1011', '00'), ('D1904', '20');
INSERT INTO C1TRADER VALUES ('D1001', '2', 'ORCHID TEXTILES'), ('D1002', '2', 'PINE MOTORS'),
	('D1003', '2', 'QUINCE FOODS'), ('D1010', '1', 'ROWAN AGENT'), ('D1011', '1', 'SAGE AGENT'), ('D1904', '2', 'X');
INSERT INTO C1DTLS VALUES ('D1001', 'MBL-D1001', 'HBL-D1001', 'LT11'), ('D1002', 'MBL-D1002', 'HBL-D1002', 'LT12'),
	('D1003', 'MBL-D1003', 'HBL-D1003', 'LT13'), ('D1010', 'MBL-D1010', 'HBL-D1010', 'LT14'),
	('D1011', 'MBL-D1011', 'HBL-D1011', 'LT15');
