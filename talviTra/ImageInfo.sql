-- The ImageInfo table talviTra reads: one row per stored image (SQL Server; SQLite takes it too).
-- StudyDate_T is yyyyMMdd text, StudyTime_T HHmmssfff text; Modality_T is CEPH, PANO, XRAY, CT or
-- another scan type; an empty ManufacutrerModelNm_T is an unknown model.
CREATE TABLE ImageInfo (
  ID integer NOT NULL PRIMARY KEY,
  Index_N integer NOT NULL,
  Modality_T varchar(16) NOT NULL,
  ManufacutrerModelNm_T varchar(64) NOT NULL,
  ChartNo_T varchar(32) NOT NULL,
  PatientNm_T varchar(64) NOT NULL,
  StudyDate_T varchar(8) NOT NULL,
  StudyTime_T varchar(9) NOT NULL
);
