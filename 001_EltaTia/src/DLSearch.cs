/*
 * Builds a searchable list of drive records from data files, and reads edit-event files.
 * ClsSearchList.LoadData opens one file through ClsDLAccess and turns it into a ClsSearchData
 * summary: start and end time, driver and vehicle (filled from the master lists when blank), day
 * count, minutes rounded up, distance, and rest time since the same driver's previous entry. It
 * appends that summary until LIST_MAX is reached. DeleteSearchData and GetFilePath find entries by
 * start time, car ID and driver ID, and CalcTotal sums the list into the total fields. ClsAccess
 * holds byte converters that ClsELAccess uses to split a file into a 42-byte header and 100-byte
 * event records held as ClsELDriveData; errors throughout are logged through Program.Log and
 * turned into default return values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EltaTia
{

    #region 一覧検索結果

    /// <summary>
    /// 取得した一覧のデータ
    /// </summary>
    public class ClsSearchData
    {

        /// <summary>
        /// Both times stay at DateTime(0) unless they are set; LoadData copies them from the first
        /// and last drive records of a file.
        /// </summary>
        private DateTime mStartTime = new DateTime(0);              // 運転開始時間
        private DateTime mEndTime = new DateTime(0);                // 運転終了時間
        private string mDriverName = "";                            // ドライバー名
        private string mDriverId = "";                              // ドライバーID
        private string mCarNo = "";                                 // 車両
        /// <summary>
        /// CarId, together with StartTime and DriverId, is the key that DeleteSearchData and
        /// GetFilePath match on.
        /// </summary>
        private string mCarId = "";                                 // 車番
        /// <summary>
        /// Number of calendar dates the record touches, both ends counted; LoadData shows the
        /// calculation.
        /// </summary>
        private int mDriveDays;                                     // 運転日数
        /// <summary>
        /// Minutes from start to end, rounded up to the next whole minute when seconds remain.
        /// </summary>
        private int mRecordTime;                                    // 記録時間
        /// <summary>
        /// Taken from the last drive record's distance counter divided by 10.
        /// </summary>
        private double mDistance;                                   // 走行距離
        private int mDriveTime;                                     // 運転時間
        private int mMaxDriveTime;                                  // 最大連続運転時間
        private int mMaxSpeed;                                      // 最大速度
        /// <summary>
        /// Minutes since the same driver's previous entry ended, or -1 when the list held no
        /// earlier entry for that driver.
        /// </summary>
        private int mRestTime;                                      // 休憩時間
        /// <summary>
        /// Path the entry was loaded from; GetFilePath hands it back for a matching key.
        /// </summary>
        private string mFilePath = "";                              // ファイルパス

        #region プロパティ
        /// <summary>
        /// 運転開始時間
        /// </summary>
        public DateTime StartTime
        {
            get { return mStartTime; }
            set { mStartTime = value; }
        }
        /// <summary>
        /// 運転終了時間
        /// </summary>
        public DateTime EndTime
        {
            get { return mEndTime; }
            set { mEndTime = value; }
        }
        /// <summary>
        /// ドライバー名
        /// </summary>
        public string DriverName
        {
            get { return mDriverName; }
            set { mDriverName = value; }
        }
        /// <summary>
        /// ドライバーID
        /// </summary>
        public string DriverId
        {
            get { return mDriverId; }
            set { mDriverId = value; }
        }
        /// <summary>
        /// 車両
        /// </summary>
        public string CarNo
        {
            get { return mCarNo; }
            set { mCarNo = value; }
        }
		/// <summary>
		/// 車番
		/// </summary>
		public string CarId
		{
			get { return mCarId; }
			set { mCarId = value; }
		}
		/// <summary>
        /// 運転日数
        /// </summary>
        public int DriveDays
        {
            get { return mDriveDays; }
            set { mDriveDays = value; }
        }
        /// <summary>
        /// 記録時間
        /// </summary>
        public int RecordTime
        {
            get { return mRecordTime; }
            set { mRecordTime = value; }
        }
        /// <summary>
        /// 走行距離
        /// </summary>
        public double Distance
        {
            get { return mDistance; }
            set { mDistance = value; }
        }
        /// <summary>
        /// 運転時間
        /// </summary>
        public int DriveTime
        {
            get { return mDriveTime; }
            set { mDriveTime = value; }
        }
        /// <summary>
        /// 最大連続運転時間
        /// </summary>
        public int MaxDriveTime
        {
            get { return mMaxDriveTime; }
            set { mMaxDriveTime = value; }
        }
        /// <summary>
        /// 最大速度
        /// </summary>
        public int MaxSpeed
        {
            get { return mMaxSpeed; }
            set { mMaxSpeed = value; }
        }
        /// <summary>
        /// 休憩時間
        /// </summary>
        public int RestTime
        {
            get { return mRestTime; }
            set { mRestTime = value; }
        }
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string FilePath
        {
            get { return mFilePath; }
            set { mFilePath = value; }
        }
        #endregion
    }

    /// <summary>
    /// 一覧検索結果
    /// </summary>
    public class ClsSearchList
    {

        #region 【定数】
        /// <summary>
        /// Once the list holds this many entries, LoadData stops adding and returns CntOver
        /// instead.
        /// </summary>
        public const int LIST_MAX = 5000;    // 一覧の最大取得数
        #endregion

        #region プロパティ
        /// <summary>
        /// Entries are kept in load order; GetRestTime depends on that order to pick the driver's
        /// most recently added entry.
        /// </summary>
        private List<ClsSearchData> mSearchData;
        /// <summary>
        /// The four totals are recomputed only by CalcTotal, so after LoadData or DeleteSearchData
        /// they hold old values until it runs again.
        /// </summary>
        private int mTotalDriveDays;                                // 合計運転日数
        private int mTotalRecordTime;                               // 合計記録時間
        private double mTotalDistance;                              // 合計走行距離
        private int mTotalDriveTime;                                // 合計運転時間

        /// <summary>
        /// 取得した一覧のデータリスト
        /// </summary>
        public List<ClsSearchData> SearchData
        {
            get { return mSearchData; }
            set { mSearchData = value; }
        }

        /// <summary>
        /// 合計運転日数
        /// </summary>
        public int TotalDriveDays
        {
            get { return mTotalDriveDays; }
            set { mTotalDriveDays = value; }
        }
        /// <summary>
        /// 合計記録時間
        /// </summary>
        public int TotalRecordTime
        {
            get { return mTotalRecordTime; }
            set { mTotalRecordTime = value; }
        }
        /// <summary>
        /// 合計走行距離
        /// </summary>
        public double TotalDistance
        {
            get { return mTotalDistance; }
            set { mTotalDistance = value; }
        }
        /// <summary>
        /// 合計運転時間
        /// </summary>
        public int TotalDriveTime
        {
            get { return mTotalDriveTime; }
            set { mTotalDriveTime = value; }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClsSearchList()
        {
            // Created here so the null guard in LoadData normally passes; the public setter can
            // still replace the list or set it to null.
            mSearchData = new List<ClsSearchData>();
        }

        /// <summary>
        /// データファイルから一覧データの取得
        /// </summary>
        /// <param name="filepath">データファイル名</param>
        /// <returns>取得結果</returns>
        public LoadResult LoadData( string filepath )
        {
            // Stays NG for a missing or unreadable file, a null DriveData, or any exception caught
            // below; only a successful append changes it to OK.
            LoadResult ret = LoadResult.NG;

            try
            {
                if ( mSearchData == null )
                    return ret;

                // ファイル読み込み
                ClsDLAccess access = new ClsDLAccess( filepath );
                
                if ( access.ReadFile() )
                {
                    // The array comes straight from the reader, and its first and last elements
                    // are the only records used below.
                    ClsDriveData[] driveData = access.DriveData;

                    // 検索データ作成
                    ClsSearchData searchData = new ClsSearchData();
                    if ( driveData != null )
                    {
                        // Start and end are the first and last records in file order. An empty
                        // array throws here, and the method then returns NG.
                        searchData.StartTime = driveData[0].Time;
                        searchData.EndTime = driveData[driveData.Length - 1].Time;

                        searchData.DriverName = access.DriverName;
                        searchData.DriverId = access.DriverId;
                        // The name is cut at the first NUL character and whatever follows it is
                        // dropped; a name with no NUL is kept whole.
                        string[] tmps = searchData.DriverName.Split( new char[] { '\0' } );
	                    if( tmps.Length > 1 )
		                    searchData.DriverName = tmps[0];

	                    // ドライバー名のないのは登録情報を探す。
	                    if( searchData.DriverName.Trim().Length == 0 )
	                    {
		                    // A blank name falls back to the driver master: the first row whose
		                    // column 0 equals the driver ID supplies column 1, if the row has one.
		                    // With no master or no match the name stays blank.
		                    if( Program.DriverMaster != null )
		                    {
			                    string[] driverinfo;
			                    driverinfo = Program.DriverMaster.Find(
				                    delegate(string[] x)
				                    {
					                    return x[0] == searchData.DriverId;
				                    }
				                    );

			                    if( driverinfo != null )
				                    if( driverinfo.Length > 1 )
					                    searchData.DriverName = driverinfo[1];
		                    }
	                    }

		                searchData.CarNo = access.CarNo;
		                searchData.CarId = access.CarId;
	                    // The car number gets the same NUL cut as the driver name.
	                    tmps = searchData.CarNo.Split( new char[] { '\0' } );
	                    if( tmps.Length > 1 )
		                    searchData.CarNo = tmps[0];

	                    // 車両ナンバーのないのは登録情報を探す。
	                    if( searchData.CarNo.Trim() == "" )
	                    {
		                    // A blank car number falls back to the car master, taking column 1
		                    // from the first row whose column 0 equals the car ID; the loop stops
		                    // at that match.
		                    if( Program.CarMaster != null )
		                    {
			                    foreach( string[] carinfo in Program.CarMaster )
			                    {
				                    if( access.CarId == carinfo[0] )
				                    {
					                    searchData.CarNo = carinfo[1];
					                    break;
				                    }
			                    }
		                    }
	                    }

                        // Counts calendar dates with both ends included. A start at 23:00 on the
                        // 1st and an end at 01:00 on the 2nd give 1 + 1 = 2 days; a record within
                        // one date gives 1.
                        searchData.DriveDays = ( searchData.EndTime.Date - searchData.StartTime.Date ).Days + 1;

                        TimeSpan span = ( searchData.EndTime - searchData.StartTime );
	                    // Leftover seconds round the span up to the next minute. For 1h30m20s, the
	                    // 20 s are removed and 1 min is added, giving 91; exactly 1h30m gives 90.
	                    // Milliseconds are not checked, and the int cast drops any fraction.
	                    if( span.Seconds > 0 )
	                    {
		                    span = span.Subtract( new TimeSpan( 0, 0, span.Seconds ) );	// 秒をマイナス
		                    span = span.Add( new TimeSpan( 0, 1, 0 ) );					// 分をプラス
	                    }
                        searchData.RecordTime = (int)span.TotalMinutes;

                        // Distance2 is used whenever it is non-zero, otherwise Distance1; either
                        // is divided by 10.0, so 1234 becomes 123.4.
                        if ( driveData[driveData.Length - 1].Distance2 != 0 )
                            searchData.Distance = driveData[driveData.Length - 1].Distance2 / 10.0;
                        else
                            searchData.Distance = driveData[driveData.Length - 1].Distance1 / 10.0;

	                    // Drive time, longest continuous drive and top speed are copied as the
	                    // reader computed them, with no change here.
	                    searchData.DriveTime = access.DriveTime;
	                    searchData.MaxDriveTime = access.MaxDriveTime;
                        searchData.MaxSpeed = access.MaxSpeed;
                        // Called before the new entry is added, so the search sees only earlier
                        // entries and never the record itself.
                        searchData.RestTime = GetRestTime( searchData.DriverId, searchData.StartTime );
                        searchData.FilePath = filepath;

	                    // When the list is full, the summary is built and then discarded, and
	                    // CntOver tells the caller the limit has been reached.
	                    if( LIST_MAX > mSearchData.Count )
	                    {
		                    mSearchData.Add( searchData );
		                    ret = LoadResult.OK;
	                    }
	                    else
	                    {
		                    ret = LoadResult.CntOver;
	                    }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by the reader, is logged, and the method
                // returns ret as it stood.
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }

            return ret;
        }

        /// <summary>
        /// リストデータ削除
        /// </summary>
        /// <returns>true:削除　false:見つからず</returns>
        public bool DeleteSearchData( DateTime starttime, string carid, string driverid )
        {
            try
            {
                // Removes only the first entry matching all three keys and returns at once;
                // duplicate entries stay. The totals are not updated here.
                for ( int i = 0; i < mSearchData.Count; i++ )
                {
                    if ( mSearchData[i].StartTime == starttime &&
                            mSearchData[i].CarId == carid &&
                            mSearchData[i].DriverId == driverid )
                    {
                        mSearchData.RemoveAt( i );
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError( ex.Message, System.Reflection.MethodInfo.GetCurrentMethod() );
            }

            return false;
        }

        /// <summary>
        /// 一覧からデータパス検索
        /// </summary>
        /// <param name="starttime">運転開始時間</param>
        /// <param name="carid">車両ＩＤ</param>
        /// <param name="driverid">ドライバーＩＤ</param>
        /// <returns></returns>
        public string GetFilePath( DateTime starttime, string carid, string driverid )
        {
            try
            {
                // Uses the same three-key match as DeleteSearchData. An empty string means no
                // entry matched or the lookup failed.
                for ( int i = 0; i < mSearchData.Count; i++ )
                {
                    if ( mSearchData[i].StartTime == starttime &&
                            mSearchData[i].CarId == carid &&
                            mSearchData[i].DriverId == driverid )
                    {
                        return mSearchData[i].FilePath;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError( ex.Message, System.Reflection.MethodInfo.GetCurrentMethod() );
            }

            return "";
        }

        /// <summary>
        /// 合計計算
        /// </summary>
        public void CalcTotal()
        {
            try
            {
                // Resetting first makes each call a full recomputation from the current list, so
                // repeated calls give the same totals.
                mTotalDriveDays = 0;
                mTotalRecordTime = 0;
                mTotalDistance = 0;
                mTotalDriveTime = 0;

                // A null list throws here; the exception is logged and the totals stay at zero.
                foreach (ClsSearchData data in mSearchData)
                {
                    mTotalDriveDays += data.DriveDays;
                    mTotalRecordTime += data.RecordTime;
                    mTotalDistance += data.Distance;
                    mTotalDriveTime += data.DriveTime;
                }
            }
            catch( Exception ex )
            {
                Program.Log.WriteError( ex.Message, System.Reflection.MethodInfo.GetCurrentMethod() );
            }
        }
    
        /// <summary>
        /// 休憩時間の算出
        /// </summary>
        /// <param name="driverId">ドライバーＩＤ</param>
        /// <param name="starttime">該当データの運転開始時間</param>
        /// <returns>休憩時間（該当データがなければ-1）</returns>
        private int GetRestTime( string driverId, DateTime starttime )
        {
            // -1 is returned when the list holds no entry for this driver.
            int restTime = -1;

            try
            {
                // Scans from the end so the most recently added entry for the driver is used; the
                // loop stops at the first match.
                for ( int i = mSearchData.Count - 1; i >= 0; i-- )
                {
                    if ( mSearchData[i].DriverId == driverId )
                    {
                        // The gap runs from that entry's end to the new start and is rounded up
                        // like RecordTime. For example, an end at 10:00:00 and a start at 10:45:10
                        // give 46 minutes. A start before that end gives a negative gap whose
                        // seconds are not positive, so no rounding applies.
                        TimeSpan span = ( starttime - mSearchData[i].EndTime );

                        if ( span.Seconds > 0 )
                        {
                            span = span.Subtract( new TimeSpan( 0, 0, span.Seconds ) );	// 秒をマイナス
                            span = span.Add( new TimeSpan( 0, 1, 0 ) );					// 分をプラス
                        }
                        restTime = (int)span.TotalMinutes;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }

            return restTime;
        }

        #region 【メソッド定義】
        /// <summary>
        /// 読み込みの状態
        /// </summary>
        public enum LoadResult
        {
            /// <summary>正常</summary>
            OK = 0,
            /// <summary>ｴﾗｰ</summary>
            NG,
            /// <summary>読込上限</summary>
            CntOver,
        };
        #endregion
    }

    #endregion


    #region イベントリスト表示用

    /// <summary>
    /// 編集記録データ
    /// </summary>
    public class ClsELDriveData
    {

        /// <summary>
        /// Event code read as a 4-byte integer from the start of each record.
        /// </summary>
        private int mEventId;                                   // イベントコード
        /// <summary>
        /// Both times keep DateTime(0) when their BCD field does not parse as a valid date and
        /// time.
        /// </summary>
        private DateTime mTime = new DateTime(0);               // 日時
        private DateTime mBeforeTime = new DateTime(0);         // 修正前日付

        #region プロパティ
        /// <summary>
        /// イベントコード
        /// </summary>
        public int EventId
        {
            get { return mEventId; }
            set { mEventId = value; }
        }
        /// <summary>
        /// 日時
        /// </summary>
        public DateTime Time
        {
            get { return mTime; }
            set { mTime = value; }
        }
        /// <summary>
        /// 修正前日付
        /// </summary>
        public DateTime BeforeTime
        {
            get { return mBeforeTime; }
            set { mBeforeTime = value; }
        }
        #endregion
    }
    #endregion
}

namespace EltaTia
{

    #region ファイル読み込み

    /// <summary>
    /// データファイルアクセス
    /// </summary>
    public class ClsAccess
    {
        /// <summary>
        /// Path handed to the constructor; subclasses open and read this file.
        /// </summary>
        protected string mFilePath = "";
        public ClsAccess(string filepath)
        {
            mFilePath = filepath;
        }
        /// <summary>
        /// Reads the first 4 bytes in the platform's byte order. A null or too-short array throws
        /// inside the call, which is logged, and 0 is returned, the same as a real zero.
        /// </summary>
        protected int ByteToInt(byte[] bytes)
        {
	        int num = 0;
	        try
	        {
		        num = BitConverter.ToInt32( bytes, 0 );
	        }
	        catch ( Exception e )
	        {
                Program.Log.WriteError( e.Message, System.Reflection.MethodInfo.GetCurrentMethod() );
	        }
	        return num;
        }

        /// <summary>
        /// The same pattern for 2 bytes as an unsigned value; any failure gives 0.
        /// </summary>
        protected ushort ByteToUshort(byte[] bytes)
        {
            ushort code = 0;
            try
            {
                code = BitConverter.ToUInt16( bytes, 0 );

            }
            catch ( Exception e )
            {
                Program.Log.WriteError( e.Message, System.Reflection.MethodInfo.GetCurrentMethod() );
            }
            return code;
        }

        /// <summary>
        /// Decodes size bytes from offset as Shift_JIS text. A range outside the buffer throws
        /// inside the call, is logged, and yields an empty string.
        /// </summary>
        protected string ByteToString(byte[] readbuff, int offset, int size)
        {
	        string str = "";
	        try
	        {
                str = Encoding.GetEncoding("shift_jis").GetString( readbuff, offset, size );

	        }
	        catch( Exception e )
	        {
                Program.Log.WriteError( e.Message, System.Reflection.MethodInfo.GetCurrentMethod() );
	        }
	        return str;
        }

        /// <summary>
        /// Turns packed BCD into decimal digits, high nibble first: 0x25 gives "25", and six bytes
        /// give twelve digits. A nibble above 9 is written as 0, so 0x3A gives "30".
        /// </summary>
        protected string BcdToString(byte[] readbuff, int offset, int size)
        {
	        try
	        {
		        int count = readbuff.Length;
		        if ( count > size )
		            count = size;

                StringBuilder sb = new StringBuilder( count * 2 );
                int num;
                int num2;
                for (int i = 0; i < count; i++)
                {
                    byte b = readbuff[i + offset];
                    num = b >> 4;
                    num2 = (int)(b & 0xf);
                    if ( num > 9 ) num = 0;
                    if ( num2 > 9 ) num2 = 0;
                    sb.Append(string.Format("{0}{1}", num, num2));
                }
                return sb.ToString();
	        }
	        catch( Exception e )
	        {
                Program.Log.WriteError( e.Message, System.Reflection.MethodInfo.GetCurrentMethod() );
	        }

	        // The empty string returned after a failure makes the caller's date parse fail, so the
	        // field keeps its default time.
	        return "";
        }
    }

    /// <summary>
    /// EL*.tmp のファイルアクセス
    /// </summary>
    public class ClsELAccess : ClsAccess
    {

        #region 【定数】
        public const int EVENT_TIME_EDIT = 0x300D0008;  // 時刻修正
        #endregion

        #region プロパティ
        private ClsELDriveData[] mDriveData;            // 編集記録データ

        /// <summary>
        /// 編集記録データ
        /// </summary>
        public ClsELDriveData[] DriveData
        {
            get { return mDriveData; }
            set { mDriveData = value; }
        }
        #endregion

        #region 【変数定義】
        /// <summary>
        /// Record layout: 4 + 6 + 68 + 6 + 16 = 100 bytes. This sum must equal DRIVEDATA1_SIZE for
        /// ConvDriveData1 to stay aligned from one record to the next.
        /// </summary>
        private const int EVENTID_SIZE = 4;                                         // イベントコード
        private const int TIME_SIZE = 6;                                            // 日時
        private const int DUMMY1_SIZE = 68;
        private const int BEFORETIME_SIZE = 6;                                      // 修正前日付
        private const int DUMMY2_SIZE = 16;

        /// <summary>
        /// Header skipped without decoding before the first record.
        /// </summary>
        private const int BASEDATA1_SIZE = 42;                                      // 基本諸元情報1
        private const int DRIVEDATA1_SIZE = 100;                                    // 編集記録データ
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClsELAccess( string filepath )
            : base( filepath )
        {
        }

        /// <summary>
        /// ファイル読み込み
        /// </summary>
        /// <returns></returns>
        public bool ReadFile()
        {
            // False for a missing file, a size that does not fit the layout, a short read or an
            // exception; true once every record has been parsed.
            bool ret = false;

            try
            {
                if (!System.IO.File.Exists(mFilePath))
                    return ret;

                using (System.IO.FileStream fs = new System.IO.FileStream(mFilePath,
                            System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    // After the 42-byte header, the rest must be a positive multiple of 100. A
                    // 342-byte file holds 3 records, while a 42-byte or 150-byte file is rejected.
                    long sz = fs.Length - (long)(BASEDATA1_SIZE);

                    // チェック
                    if ( sz <= 0 || ( sz % DRIVEDATA1_SIZE ) != 0 )
                        return ret;

                    long drivedatacnt = sz / (long)(DRIVEDATA1_SIZE);
                    // The whole file is read in one call; a read that returns fewer bytes than the
                    // file length counts as failure and is not retried.
                    byte[] readbuff = new byte[fs.Length];
                    int rSize = fs.Read(readbuff, 0, readbuff.Length );
                    if ( rSize != readbuff.Length )
                        return ret;
                    

                    int offset = 0;
                    //基本諸元情報1
                    offset += BASEDATA1_SIZE;
                    

                    // The array is replaced only after the size and read checks pass, so a failure
                    // before this point leaves the previous array in place.
                    mDriveData = new ClsELDriveData[drivedatacnt];
                    for ( int i = 0; i < drivedatacnt; i++ )
                    {
                        mDriveData[i] = new ClsELDriveData();

                        // Each call returns the offset advanced past one 100-byte record, and that
                        // offset becomes the start of the next record.
                        offset = ConvDriveData1( readbuff, offset, ref mDriveData[i] );

                    }

			        ret = true;
                }
            }
            catch ( Exception ex )
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }

            return ret;
        }

        #region データ変換
        /// <summary>
        /// Fills one record starting at offset and returns the offset just after it. Fields whose
        /// bytes do not parse keep their defaults.
        /// </summary>
        private int ConvDriveData1( byte[] readbuff, int offset, ref ClsELDriveData drivedata )
        {

            try
            {
                // イベントコード
                byte[] temp = new byte[EVENTID_SIZE];
                Buffer.BlockCopy( readbuff, offset, temp, 0, EVENTID_SIZE );
                drivedata.EventId = ByteToInt( temp );
                offset += EVENTID_SIZE;
                
                // 日時
                DateTime dt = new DateTime( 0 );
                // Six BCD bytes become a yyMMddHHmmss string. The two-digit year is resolved by
                // the current culture's calendar, and a failed parse leaves Time at DateTime(0).
                if ( DateTime.TryParseExact( BcdToString( readbuff, offset, TIME_SIZE ), "yyMMddHHmmss",
                    System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dt ) )
                    drivedata.Time = dt;
                offset += TIME_SIZE;

                // The 68 bytes between the time and the pre-edit time are skipped without
                // decoding.
                offset += DUMMY1_SIZE;

                // 修正前日付
                dt = new DateTime( 0 );
                if ( DateTime.TryParseExact( BcdToString( readbuff, offset, BEFORETIME_SIZE ), "yyMMddHHmmss",
                    System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dt ) )
                    drivedata.BeforeTime = dt;
                offset += BEFORETIME_SIZE;

                // The trailing 16 bytes are skipped so the returned offset lands on the next
                // record.
                offset += DUMMY2_SIZE;

            }
            catch ( Exception ex )
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }

            return offset;
        }
        #endregion
    }
    #endregion

}
