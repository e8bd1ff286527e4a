/*
 * Parses a fixed-layout binary driving record: a 111-byte header (a 42-byte block of identifiers
 * and a 69-byte block of vehicle and driver fields) followed by any number of 18-byte drive
 * records. ReadFile decodes the header plus only the first and last records, and counts wraps of
 * the 16-bit distance by sampling records far apart. ReadFileDetail loads the whole file and
 * corrects every record's distance row by row. Both methods pass a running byte offset through
 * ConvBaseData1, ConvBaseData2 and a per-record converter, each returning the offset just past
 * what it consumed, so the calls must run in file order; failures return false, and exceptions are
 * logged rather than thrown.
 */
using System;

using System.IO;

namespace EltaTia
{
    public class ClsDLAccess : ClsAccess
    {
        /// <summary>
        /// Field widths in bytes, in the order they appear in the file; each converter advances its
        /// offset by exactly these amounts.
        /// </summary>
        private const int DIGTACOID_SIZE = 10;
        private const int DRIVERID_SIZE = 10;
        private const int CARID_SIZE = 10;
        private const int DRIVEID_SIZE = 12;
        private const int CARNO_SIZE = 32;
        private const int DRIVERNAME_SIZE = 32;
        private const int DRIVETIME_SIZE = 2;
        private const int MAXDRIVETIME_SIZE = 2;
        private const int MAXSPEED_SIZE = 1;
        private const int TIME_SIZE = 6;
        private const int SPEED1_SIZE = 2;
        private const int SPEED2_SIZE = 2;
        private const int DISTANCE1_SIZE = 2;
        private const int DISTANCE2_SIZE = 2;
        private const int TACO1_SIZE = 2;
        private const int TACO2_SIZE = 2;
        /// <summary>
        /// 10 + 10 + 10 + 12 = 42; together with BASEDATA2_SIZE the header is 111 bytes, and every
        /// record starts after it.
        /// </summary>
        private const int BASEDATA1_SIZE = 42; //DIGTACOID_SIZE + DRIVERID_SIZE + CARID_SIZE + DRIVEID_SIZE;
        /// <summary>
        /// 32 + 32 + 2 + 2 + 1 = 69: two text fields, two 2-byte values and one single byte.
        /// </summary>
        private const int BASEDATA2_SIZE = 69; //CARNO_SIZE + DRIVERNAME_SIZE + DRIVETIME_SIZE + MAXDRIVETIME_SIZE + MAXSPEED_SIZE;
        /// <summary>
        /// 6 + 6 × 2 = 18: a 6-byte timestamp then six 2-byte values; the file length minus 111
        /// must be a multiple of this.
        /// </summary>
        private const int DRIVEDATA1_SIZE = 18; //TIME_SIZE + SPEED1_SIZE + SPEED2_SIZE + DISTANCE1_SIZE + DISTANCE2_SIZE + TACO1_SIZE + TACO2_SIZE;
        /// <summary>
        /// One full cycle of a 16-bit raw distance (0 to 65535); each counted wrap adds this to a
        /// raw value.
        /// </summary>
        private const int DISTANCE_MAX = 65536;
        /// <summary>
        /// Records skipped between samples in ReadFile's wrap scan, so consecutive samples are
        /// CHK_COUNT + 1 records apart.
        /// </summary>
        private const int CHK_COUNT = 50000;
        /// <summary>
        /// Half of DISTANCE_MAX; a jump between neighbouring distances larger than this is taken as
        /// a wrap, not as real travel.
        /// </summary>
        private const int DISTANCE_DIFF = 32768;

        /// <summary>
        /// デジタコのシリアル番号（BCD）
        /// </summary>
        private string mDigTacoId = "";
        public string DigTacoId
        {
            get { return mDigTacoId; }
            set { mDigTacoId = value; }
        }

        /// <summary>
        /// IDカードのシリアル番号（BCD）
        /// </summary>
        private string mDriverId = "";
        public string DriverId
        {
            get { return mDriverId; }
            set { mDriverId = value; }
        }

        /// <summary>
        /// デジタコの固有ＩＤ（BCD）
        /// </summary>
        private string mCarId = "";
        public string CarId
        {
            get { return mCarId; }
            set { mCarId = value; }
        }

        /// <summary>
        /// 安全運転認識装置で発行された IDカードの識別番号に割り当てられた走行ID 
        /// </summary>
        private string mDriveId = "";
        public string DriveId
        {
            get { return mDriveId; }
            set { mDriveId = value; }
        }

        /// <summary>
        /// 車両番号
        /// </summary>
        private string mCarNo = "";
        public string CarNo
        {
            get { return mCarNo; }
            set { mCarNo = value; }
        }

        /// <summary>
        /// 運転者名
        /// </summary>
        private string mDriverName = "";
        public string DriverName
        {
            get { return mDriverName; }
            set { mDriverName = value; }
        }

        /// <summary>
        /// 運転時間（分）
        /// </summary>
        private ushort mDriveTime = 0;
        public ushort DriveTime
        {
            get { return mDriveTime; }
            set { mDriveTime = value; }
        }

        /// <summary>
        /// 最大連続運転時間（分）
        /// </summary>
        private ushort mMaxDriveTime = 0;
        public ushort MaxDriveTime
        {
            get { return mMaxDriveTime; }
            set { mMaxDriveTime = value; }
        }

        /// <summary>
        /// 最高速度（km/s）
        /// </summary>
        private byte mMaxSpeed = 0;
        public byte MaxSpeed
        {
            get { return mMaxSpeed; }
            set { mMaxSpeed = value; }
        }

        /// <summary>
        /// 運転記録ファイル保存日時
        /// </summary>
        private DateTime mSaveTime = new DateTime();
        /// <summary>
        /// Set only by ReadFileDetail, from the file's last write time; ReadFile leaves it
        /// unchanged.
        /// </summary>
        public DateTime SaveTime
        {
            get { return mSaveTime; }
            set { mSaveTime = value; }
        }

        /// <summary>
        /// ドライブデータ配列
        /// </summary>
        private ClsDriveData[] mDriveData;
        /// <summary>
        /// Holds two entries (first and last record) after ReadFile, or one entry per record after
        /// ReadFileDetail; it is null until a read assigns it.
        /// </summary>
        public ClsDriveData[] DriveData
        {
            get { return mDriveData; }
            set { mDriveData = value; }
        }

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="filepath">運転記録ファイルのパス</param>
        public ClsDLAccess(string filepath)
            : base(filepath)
        {
        }
        
        /// <summary>
        /// 運転記録ファイル読込（先頭と終了行）
        /// </summary>
        public bool ReadFile()
        {
            // Stays false unless every step succeeds; each early return leaves through the using
            // block, which closes the stream.
            bool ret = false;
            try
            {
                if (!File.Exists(mFilePath))
                {
                    return ret;
                }
                using (FileStream fs = new FileStream(mFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    //ファイルサイズチェック
                    long nFileSize = fs.Length - (BASEDATA1_SIZE + BASEDATA2_SIZE);
                    // Example: a 165-byte file gives 165 − 111 = 54 = 3 × 18, so 3 records; a
                    // header-only 111-byte file or a 170-byte file is rejected.
                    if (nFileSize <= 0 || nFileSize % DRIVEDATA1_SIZE != 0)
                    {
                        //サイズおかしい
                        return ret;
                    }
                    //データ件数チェック
                    long nDataCount = nFileSize / DRIVEDATA1_SIZE;
                    // Room for the header, the first record and the last record; the last record
                    // is later read into the slot right after the first, at offset 129.
                    byte[] readbuff = new byte[BASEDATA1_SIZE + BASEDATA2_SIZE + DRIVEDATA1_SIZE * 2];
                    // Assigned before any record is read, so a later failure leaves these entries
                    // partly or wholly unfilled.
                    mDriveData = new ClsDriveData[2];
                    mDriveData[0] = new ClsDriveData();
                    mDriveData[1] = new ClsDriveData();
                    
                    //運転記録ファイルを読み込み
                    int count = fs.Read(readbuff, 0, BASEDATA1_SIZE + BASEDATA2_SIZE + DRIVEDATA1_SIZE);
                    // Read may return fewer bytes than requested; any shortfall ends the method
                    // with false.
                    if (count != BASEDATA1_SIZE + BASEDATA2_SIZE + DRIVEDATA1_SIZE)
                    {
                        //想定外のデータ
                        return ret;
                    }

                    //読み込んだデータ（基本情報１部）を変換
                    int offset = 0;
                    // Each converter returns the offset just past its block, so after these three
                    // calls offset is 42, then 111, then 129.
                    offset = ConvBaseData1(readbuff, offset);
                    //読み込んだデータ（基本情報２部）を変換
                    offset = ConvBaseData2(readbuff, offset);
                    //読み込んだデータ（運転情報１部）を変換
                    offset = ConvDriveData1(readbuff, offset, 0, ref mDriveData[0]);

                    //ファイルの４００キロ切り替わりを取得する為、全部読み込む
                    int distancecnt = 0;
                    // Before each pass the loop checks that record index (CHK_COUNT + 1) × cnt
                    // exists. Example: 120,000 records give samples at 50001 and 100002, then stop
                    // because 120,000 is not more than 150003.
                    int cnt = 1;
                    byte[] tmpreadbuff = new byte[DRIVEDATA1_SIZE];
                    ClsDriveData tmpdrivedata = new ClsDriveData();
                    // The first record was converted with a count of 0, so this is its raw
                    // distance.
                    int i400chkdistance = mDriveData[0].Distance1;
                    // Wraps are counted from sparse samples, so one wrap per gap is the most that
                    // can be seen. The first sample is compared with the first record.
                    while (nDataCount > (CHK_COUNT + 1) * cnt)
                    {
                        // The stream sits just after the previously read record, so skipping
                        // CHK_COUNT records lands on the next sample.
                        fs.Seek(DRIVEDATA1_SIZE * CHK_COUNT, SeekOrigin.Current);
                        count = fs.Read(tmpreadbuff, 0, DRIVEDATA1_SIZE);
                        if (count != DRIVEDATA1_SIZE)
                        {
                            //想定外のデータ
                            return ret;
                        }
                        // A count of 0 leaves Distance1 raw, so it can be compared with the
                        // previous raw sample.
                        ConvDriveData1(tmpreadbuff, 0, 0, ref tmpdrivedata);
                        if (tmpdrivedata.Distance1 < i400chkdistance)
                        {
                            distancecnt++;
                        }
                        i400chkdistance = tmpdrivedata.Distance1;
                        cnt++;
                    }

                    //最終行を読み込み
                    fs.Seek(DRIVEDATA1_SIZE * -1, SeekOrigin.End);
                    // Stored at offset 129, exactly where offset now points, so the following
                    // ConvDriveData1 call decodes the last record.
                    count = fs.Read(readbuff, BASEDATA1_SIZE + BASEDATA2_SIZE + DRIVEDATA1_SIZE, DRIVEDATA1_SIZE);
                    if (count != DRIVEDATA1_SIZE)
                    {
                        //想定外のデータ
                        return ret;
                    }

                    // The last record's raw distance is checked against the last sample for one
                    // more wrap.
                    if (BitConverter.ToUInt16(readbuff, offset + TIME_SIZE + SPEED1_SIZE + SPEED2_SIZE) < i400chkdistance)
                    {
                        distancecnt++;
                    }
                    //読み込んだデータ（運転情報１部）を変換
                    offset = ConvDriveData1(readbuff, offset, distancecnt, ref mDriveData[1]);
                    readbuff = null;
                    // mDriveData[1] now has distancecnt × 65536 added to both of its distances,
                    // while mDriveData[0] holds raw values.
                    ret = true;
                }
            }
            catch (Exception e)
            {
                // Exceptions such as I/O errors when opening or reading are logged, and the method
                // returns false.
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return ret;
        }

        /// <summary>
        /// 運転記録ファイル読込（全て）
        /// </summary>
        public bool ReadFileDetail()
        {
            bool ret = false;
            try
            {
                if (!File.Exists(mFilePath))
                {
                    return ret;
                }
                // Taken before the file is opened, so it is set even when the size check below
                // fails.
                mSaveTime = File.GetLastWriteTime(mFilePath);
                using (FileStream fs = new FileStream(mFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    //ファイルサイズチェック
                    long nFileSize = fs.Length - (BASEDATA1_SIZE + BASEDATA2_SIZE);
                    if (nFileSize <= 0 || nFileSize % DRIVEDATA1_SIZE != 0)
                    {
                        //サイズおかしい
                        return ret;
                    }
                    //データ件数チェック
                    long nDataCount = nFileSize / DRIVEDATA1_SIZE;
                    // The whole file is held in memory at once, so memory use grows with the
                    // record count.
                    byte[] readbuff = new byte[fs.Length];

                    //運転記録ファイルを読み込み
                    int count = fs.Read(readbuff, 0, readbuff.Length);
                    // A single Read call must return the full length; a shorter return ends with
                    // false.
                    if (count != readbuff.Length)
                    {
                        //エラー
                        return ret;
                    }

                    // After the two header converters offset is 111, the start of the first
                    // record.
                    int offset = 0;
                    //読み込んだデータ（基本情報１部）を変換
                    offset = ConvBaseData1(readbuff, offset);
                    //読み込んだデータ（基本情報２部）を変換
                    offset = ConvBaseData2(readbuff, offset);
                    
                    // Running wrap count, passed by ref so each row's correction carries into the
                    // next row.
                    int distancecnt = 0;
                    mDriveData = new ClsDriveData[nDataCount];
                    // The first record is compared with its own raw distance, so it is never
                    // shifted.
                    int chkdistance = BitConverter.ToUInt16(readbuff, offset + TIME_SIZE + SPEED1_SIZE + SPEED2_SIZE);
                    for (int nRowCount = 0; nRowCount < nDataCount; nRowCount++)
                    {
                        mDriveData[nRowCount] = new ClsDriveData();
                        offset = ConvDriveData1Detail(readbuff, offset, ref distancecnt, ref mDriveData[nRowCount], chkdistance);
                        // The next row's Distance1 is compared with this row's corrected
                        // Distance2, the value decoded immediately before it.
                        chkdistance = mDriveData[nRowCount].Distance2;
                    }
                    ret = true;
                }
            }
            catch (Exception e)
            {
                // Only open and read errors reach here; exceptions inside the converters are
                // caught and logged there, and the loop then goes on.
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return ret;
        }

        /// <summary>
        /// 読み込んだデータ（基本情報１部）を変換
        /// </summary>
        private int ConvBaseData1(byte[] readbuff, int offset)
        {
            // Decodes the 42-byte block at offset and returns offset + 42. If a conversion throws,
            // it is logged and the offset reached so far is returned, and the caller continues
            // from there.
            try
            {
                //デジタコのシリアル番号
                mDigTacoId = ByteToString(readbuff, offset, DIGTACOID_SIZE);
                offset += DIGTACOID_SIZE;
                //IDカードのシリアル番号
                mDriverId = ByteToString(readbuff, offset, DRIVERID_SIZE);
                offset += DRIVERID_SIZE;
                // デジタコの固有ＩＤ
                mCarId = ByteToString(readbuff, offset, CARID_SIZE);
                offset += CARID_SIZE;
                // 安全運転認識装置で発行された IDカードの識別番号に割り当てられた走行ＩＤ 
                mDriveId = BcdToString(readbuff, offset, DRIVEID_SIZE);
                offset += DRIVEID_SIZE;
            }
            catch (Exception e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return offset;
        }

        /// <summary>
        /// 読み込んだデータ（基本情報２部）を変換
        /// </summary>
        private int ConvBaseData2(byte[] readbuff, int offset)
        {
            // Decodes the 69-byte block and returns offset + 69. Each 2-byte value is first copied
            // into a scratch array, since ByteToUshort is given only an array with no offset.
            try
            {
                byte[] shortbuff = new byte[2];

                // 車両番号
                mCarNo = ByteToString(readbuff, offset, CARNO_SIZE);
                offset += CARNO_SIZE;
                // 運転者名
                mDriverName = ByteToString(readbuff, offset, DRIVERNAME_SIZE);
                offset += DRIVERNAME_SIZE;
                // 運転時間（分）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                mDriveTime = ByteToUshort(shortbuff);
                offset += DRIVETIME_SIZE;
                // 最大連続運転時間（分）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                mMaxDriveTime = ByteToUshort(shortbuff);
                offset += MAXDRIVETIME_SIZE;
                // 最高速度（km/s）
                mMaxSpeed = readbuff[offset];
                offset += MAXSPEED_SIZE;
            }
            catch (Exception e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return offset;
        }

        /// <summary>
        /// 読み込んだデータ（運転情報１部）を変換
        /// </summary>
        private int ConvDriveData1(byte[] readbuff, int offset, int distancecnt, ref ClsDriveData drivedata)
        {
            // Decodes one 18-byte record at offset into drivedata and returns offset + 18.
            // distancecnt × DISTANCE_MAX is added to both distances, so a count of 0 gives raw
            // values; a raw 1000 with a count of 2 gives 1000 + 131072 = 132072.
            try
            {
                //（バイト配列）
                byte[] shortbuff = new byte[2];
                // タイムスタンプ
                DateTime dt = new DateTime();
                // The string from BcdToString is parsed exactly as yyMMddHHmmss. If parsing fails,
                // Time keeps its earlier value, which is DateTime.MinValue for a new instance.
                if (DateTime.TryParseExact(BcdToString(readbuff, offset, TIME_SIZE), "yyMMddHHmmss",
                    System.Globalization.CultureInfo.CurrentCulture, 
                    System.Globalization.DateTimeStyles.None, out dt))
                {
                    drivedata.Time = dt;
                }
                offset += TIME_SIZE;
                // 速度（デジタル、1/256 km/s）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Speed1 = ByteToUshort(shortbuff);
                offset += SPEED1_SIZE;
                // 速度（アナログ、1/256 km/s）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Speed2 = ByteToUshort(shortbuff);
                offset += SPEED2_SIZE;
                // 走行距離（デジタル、2m単位）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Distance1 = ByteToUshort(shortbuff) + (distancecnt * DISTANCE_MAX);
                offset += DISTANCE1_SIZE;
                // 平均車間距離（アナログ、2m単位）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Distance2 = ByteToUshort(shortbuff) + (distancecnt * DISTANCE_MAX);
                offset += DISTANCE2_SIZE;
                // 回転数（デジタル、1/32Hz）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Taco1 = ByteToUshort(shortbuff);
                offset += TACO1_SIZE;
                // 回転数（アナログ、1/32Hz）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Taco2 = ByteToUshort(shortbuff);
                offset += TACO2_SIZE;
            }
            catch (Exception e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return offset;
        }

        /// <summary>
        /// 読み込んだデータ（運転情報１部）を変換（ドライブデータ詳細）　走行距離補正した値
        /// </summary>
        private int ConvDriveData1Detail(byte[] readbuff, int offset, ref int distancecnt, ref ClsDriveData drivedata, int chkdistance)
        {
            // Uses the same layout as ConvDriveData1, but each distance is corrected against its
            // predecessor. The updated wrap count goes back through distancecnt for the next
            // record.
            try
            {
                //（バイト配列）
                byte[] shortbuff = new byte[2];
                // タイムスタンプ
                DateTime dt = new DateTime();
                if (DateTime.TryParseExact(BcdToString(readbuff, offset, TIME_SIZE), "yyMMddHHmmss",
                    System.Globalization.CultureInfo.CurrentCulture, 
                    System.Globalization.DateTimeStyles.None, out dt))
                {
                    drivedata.Time = dt;
                }
                offset += TIME_SIZE;
                // 速度（デジタル、1/256 km/s）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Speed1 = ByteToUshort(shortbuff);
                offset += SPEED1_SIZE;
                // 速度（アナログ、1/256 km/s）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Speed2 = ByteToUshort(shortbuff);
                offset += SPEED2_SIZE;
                // 走行距離（デジタル、2m単位）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                // The current count is added first, then the value is corrected against the
                // previous row's Distance2. Example: previous 65500, raw 20, count 0 gives 20, a
                // drop of 65480, so it becomes 65556 and the count becomes 1.
                int nDist1 = ByteToUshort(shortbuff) + (distancecnt * DISTANCE_MAX);
                //4００キロ切り替わりの補正
                GetValueCorrectionDistance(ref chkdistance, ref nDist1, ref distancecnt);
                drivedata.Distance1 = nDist1;
                offset += DISTANCE1_SIZE;
                // 平均車間距離（アナログ、2m単位）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                // Uses the count as just updated for Distance1 and is checked against the
                // corrected Distance1, so both distances of a row end up on the same wrap.
                int nDist2 = ByteToUshort(shortbuff) + (distancecnt * DISTANCE_MAX);
                GetValueCorrectionDistance(ref nDist1, ref nDist2, ref distancecnt);
                drivedata.Distance2 = nDist2;
                offset += DISTANCE2_SIZE;
                // 回転数（デジタル、1/32Hz）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Taco1 = ByteToUshort(shortbuff);
                offset += TACO1_SIZE;
                // 回転数（アナログ、1/32Hz）
                Buffer.BlockCopy(readbuff, offset, shortbuff, 0, 2);
                drivedata.Taco2 = ByteToUshort(shortbuff);
                offset += TACO2_SIZE;
            }
            catch (Exception e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return offset;
        }

        /// <summary>
        /// ４００キロ切り替わりの補正
        /// </summary>
        /// <param name="nDistancePrev">直前に処理したドライブデータの走行距離</param>
        /// <param name="nDistanceCurrent">今処理したドライブデータの走行距離</param>
        /// <param name="nDistanceCnt">累積値</param>
        private bool GetValueCorrectionDistance(ref int nDistancePrev, ref int nDistanceCurrent, ref int nDistanceCnt)
        {
            // A rise of more than 32768 means the count was one too high, so a cycle comes off
            // both the value and the count; a fall means a new wrap, so a cycle is added. Example:
            // count 1, previous 65556, raw 65530 gives 131066, a rise of 65510, so it becomes
            // 65530 and the count 0. Differences of 32768 or less are left alone, and the return
            // is always true.
            if ((nDistanceCurrent - nDistancePrev) > DISTANCE_DIFF)
            {
                nDistanceCurrent = nDistanceCurrent - DISTANCE_MAX;
                nDistanceCnt = nDistanceCnt - 1;
            }
            else if ((nDistancePrev - nDistanceCurrent) > DISTANCE_DIFF)
            {
                nDistanceCurrent = nDistanceCurrent + DISTANCE_MAX;
                nDistanceCnt = nDistanceCnt + 1;
            }
            return true;
        }
    }
}
