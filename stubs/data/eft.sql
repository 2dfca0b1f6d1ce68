-- Sample rows of the EFT database: one OtherPara row per store kind (paths are relative to the folder the
-- program starts in; CDS_ServerName points the SQL Server stores at the stand-in, stubs/SqlServer, on this machine).
INSERT INTO OtherPara VALUES ('ACC', '', '2', '', 'data/ACCESS.db', '', '', '', '');
INSERT INTO OtherPara VALUES ('DOS', '', '3', '', 'data/K1', '', '', 'data/K2', 'data/K9');
INSERT INTO OtherPara VALUES ('CDS', 'CDS', '4', '127.0.0.1,14330', 'CDS', 'sa', '', '', '');
INSERT INTO OtherPara VALUES ('SMKC', 'SMKC', '5', '127.0.0.1,14330', 'SMKC', 'sa', '', '', '');
-- A K1 job of every sample store that was uploaded before but not flagged in its store.
INSERT INTO PAYITEM (JOB_NO, TYPE, CONSIGNEE, CONS_NAME, AMOUNT, REG_NO, REG_DATE) VALUES ('A1003', 'K1', 'LT03', 'OLD UPLOAD', 50, 'R-A1003', '2026-11-30 00:00:00');
INSERT INTO PAYITEM (JOB_NO, TYPE, CONSIGNEE, CONS_NAME, AMOUNT, REG_NO, REG_DATE) VALUES ('D1003', 'K1', 'LT03', 'OLD UPLOAD', 50, 'R-D1003', '2026-11-30 00:00:00');
INSERT INTO PAYITEM (JOB_NO, TYPE, CONSIGNEE, CONS_NAME, AMOUNT, REG_NO, REG_DATE) VALUES ('C1003', 'K1', 'LT03', 'OLD UPLOAD', 50, 'R-C1003', '2026-11-30 00:00:00');
INSERT INTO PAYITEM (JOB_NO, TYPE, CONSIGNEE, CONS_NAME, AMOUNT, REG_NO, REG_DATE) VALUES ('S1003', 'K1', 'LT03', 'OLD UPLOAD', 50, 'R-S1003', '2026-11-30 00:00:00');
