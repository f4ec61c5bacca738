#!/bin/sh
# Starts talviTra against the SQL Server stand-in (stubs/SqlServer): on the first start it makes the
# database ImageInfo.db from ImageInfo.sql with sample rows of the last month, then starts the
# stand-in on 127.0.0.1:$PORT (default 14330) and talviTra. In the login dialog give the server
# 127.0.0.1,14330, the database talviTra, SQL Server authentication, user sa, password $PASSWORD
# (default "sa").
cd "$(dirname "$0")"
PORT=${PORT:-14330}
PASSWORD=${PASSWORD:-sa}
if [ ! -f ImageInfo.db ]; then
  d() { date -d "-$1 days" +%Y%m%d; }
  { cat ImageInfo.sql
    cat <<SQL
INSERT INTO ImageInfo VALUES (1, 1, 'PANO', 'LanvoNix HD Plus Panorama', '1001', 'Kim Minsu', '$(d 25)', '093015120');
INSERT INTO ImageInfo VALUES (2, 2, 'PANO', 'Panorama P2', '1002', 'Lee Jiyoung', '$(d 20)', '101502310');
INSERT INTO ImageInfo VALUES (3, 3, 'PANO', 'Panorama P2', '1003', 'Park Sora', '$(d 12)', '143045000');
INSERT INTO ImageInfo VALUES (4, 4, 'CEPH', '', '1001', 'Kim Minsu', '$(d 25)', '093512440');
INSERT INTO ImageInfo VALUES (5, 5, 'CEPH', 'Cephalo C2', '1004', 'Choi Hana', '$(d 8)', '110020500');
INSERT INTO ImageInfo VALUES (6, 6, 'XRAY', 'Sensor S1', '1002', 'Lee Jiyoung', '$(d 20)', '102233010');
INSERT INTO ImageInfo VALUES (7, 7, 'XRAY', 'Sensor S1', '1005', 'Jung Woo', '$(d 5)', '153010220');
INSERT INTO ImageInfo VALUES (8, 8, 'XRAY', 'Sensor S2', '1003', 'Park Sora', '$(d 3)', '090000100');
INSERT INTO ImageInfo VALUES (9, 9, 'CT', 'CT 3D', '1004', 'Choi Hana', '$(d 8)', '111500900');
INSERT INTO ImageInfo VALUES (10, 10, 'DCAM', 'Intraoral Camera', '1005', 'Jung Woo', '$(d 5)', '154500030');
INSERT INTO ImageInfo VALUES (11, 11, 'PANO', 'Panorama P2', '1006', 'Yoon Seo', '$(d 1)', '084510870');
SQL
  } | sqlite3 ImageInfo.db || exit 1
fi
mono ../../SqlServer/bin/SqlServer.exe --port "$PORT" --db ImageInfo.db --user sa --password "$PASSWORD" --catalog talviTra &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 2
MONO_IOMAP=all mono talviTra.exe
