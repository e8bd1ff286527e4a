/*
 * Reads one drive record through ClsDLAccess and turns it into summary values plus a plot array
 * for a graph. LoadData has to run first: it fills every field, fills in blank driver names and
 * car numbers from Program's master lists, and builds PlotData with two slots per second from
 * start time to end time. The index and range methods then read that array. GetDataIndex maps a
 * time to the same two-per-second index, so callers can pass index ranges that line up with graph
 * positions. Errors are logged through Program.Log, and the method returns a default value instead
 * of throwing.
 */
using System;

namespace EltaTia
{
	public class ClsGraphData
	{
		// メンバ変数定義
		private DateTime mStartTime = new DateTime(0);	// 記録開始時刻
		private DateTime mEndTime = new DateTime(0);	// 記録終了時刻
		private string mDriverName = "";					// ドライバー名
		private string mDriverId = "";						// ドライバーID
		private string mCarNo = "";							// 車両ナンバー
		private string mCarId = "";						// 車両ID
		private string mDigTacoId = "";						// デジタコID
		private int mRecordTime = 0;						// 記録時間
		private double mDistance = 0;						// 走行距離
		private int mDriveTime = 0;						// 稼働時間
		private int mMaxDriveTime = 0;						// 最大運転時間
		private int mMaxSpeed = 0;							// 最高速度
		private DateTime mSaveTime = new DateTime(0);	// 保存日時
		private string mDriveArea = "";					// 運転エリア
		private string mOperatorName = "";						// 操作者
		/// <summary>
		/// Holds two entries per recorded second: index 2n comes from the first speed and distance
		/// fields, and index 2n+1 from the second ones. It is null until LoadData succeeds, and the
		/// getters below treat null as no data.
		/// </summary>
		private ClsPlotData[] mPlotData = null;		// 表示用のデータ

		// 記録開始時刻
		public DateTime StartTime
		{
			get { return mStartTime; }
			set { mStartTime = value; }
		}
		// 記録終了時刻
		public DateTime EndTime
		{
			get { return mEndTime; }
			set { mEndTime = value; }
		}
		// ドライバー名
		public string DriverName
		{
			get { return mDriverName; }
			set { mDriverName = value; }
		}
		// ドライバーID
		public string DriverId
		{
			get { return mDriverId; }
			set { mDriverId = value; }
		}
		// 車両ナンバー
		public string CarNo
		{
			get { return mCarNo; }
			set { mCarNo = value; }
		}
		// 車両ID
		public string CarId
		{
			get { return mCarId; }
			set { mCarId = value; }
		}
		// デジタコID
		public string DigTacoId
		{
			get { return mDigTacoId; }
			set { mDigTacoId = value; }
		}
		// 記録時間
		public int RecordTime
		{
			get { return mRecordTime; }
			set { mRecordTime = value; }
		}
		// 走行距離
		public double Distance
		{
			get { return mDistance; }
			set { mDistance = value; }
		}
		// 稼働時間
		public int DriveTime
		{
			get { return mDriveTime; }
			set { mDriveTime = value; }
		}
		// 最大稼働時間
		public int MaxDriveTime
		{
			get { return mMaxDriveTime; }
			set { mMaxDriveTime = value; }
		}
		// 最高速度
		public int MaxSpeed
		{
			get { return mMaxSpeed; }
			set { mMaxSpeed = value; }
		}
		// 保存日時
		public DateTime SaveTime
		{
			get { return mSaveTime; }
			set { mSaveTime = value; }
		}
		// 運転エリア
		public string DriveArea
		{
			get { return mDriveArea; }
			set { mDriveArea = value; }
		}
		// 操作者
		public string OperatorName
		{
			get { return mOperatorName; }
			set { mOperatorName = value; }
		}
		// 表示用のデータ
		public ClsPlotData[] PlotData
		{
			get { return mPlotData; }
			set { mPlotData = value; }
		}
		/**************************************************/
		// クラスの初期化
		/**************************************************/
		public ClsGraphData()
		{
		}

		/**************************************************/
		// デジタコデータのロード
		/**************************************************/
		public bool LoadData(string filepath)
		{
			// Returns true only after every field and PlotData have been filled. A failed read, a
			// null drive array or any exception leaves ret false, and the exception is logged. An
			// empty drive array throws at dlarray[0] and ends the same way.
			bool ret = false;

			try
			{
				ClsDLAccess dlaccess = new ClsDLAccess(filepath);
				if (!dlaccess.ReadFileDetail()) { return ret; }

				ClsDriveData[] dlarray = dlaccess.DriveData;
				if (dlarray != null)
				{
					// 運転開始、終了時刻
					this.mStartTime = dlarray[0].Time;
					this.mEndTime = dlarray[dlarray.Length - 1].Time;
					// ドライバー
					this.mDriverName = dlaccess.DriverName;
					this.mDriverId = dlaccess.DriverId;

					// Text after the first NUL character is dropped, so a name padded with NULs
					// keeps only its leading part.
					string[] dvr = this.mDriverName.Split('\0');
					if (dvr.Length > 1)
					{
						this.mDriverName = dvr[0];
					}
					// A name that is blank after trimming is replaced from the driver master. The
					// first row whose column 0 equals the driver ID supplies column 1. If that row
					// has only one column, the name stays blank.
					if (this.mDriverName.Trim().Length == 0 && Program.DriverMaster != null)
					{
						dvr = Program.DriverMaster.Find(x => x[0] == mDriverId);
						if (dvr != null && dvr.Length > 1) { mDriverName = dvr[1]; }
					}

					// 車両
					this.mCarNo = dlaccess.CarNo;
					// The car number gets the same NUL cut. If it is still blank, the first car
					// master row whose column 0 matches the record's car ID supplies column 1.
					string[] ssa = this.mCarNo.Split('\0');
					if (ssa.Length > 1) { this.mCarNo = ssa[0]; }
					if (mCarNo.Trim() == "" && Program.CarMaster != null)
					{
						foreach (string[] cs in Program.CarMaster)
						{
							if (dlaccess.CarId == cs[0]) { mCarNo = cs[1]; break; }
						}
					}
					mCarId = dlaccess.CarId;
					mDigTacoId = dlaccess.DigTacoId;

					// 記録時間
					TimeSpan ts = this.mEndTime - this.mStartTime;
					// Leftover seconds round the span up to the next whole minute, so 1 h 5 min 30
					// s becomes 66 minutes, while exactly 1 h 5 min stays 65.
					if (ts.Seconds > 0)
					{
						// 秒のみは切り捨て
						ts = ts.Subtract(new TimeSpan(0, 0, ts.Seconds));
						// 分のみ1分追加
						ts = ts.Add(new TimeSpan(0, 1, 0));
					}
					mRecordTime = (int)ts.TotalMinutes;

					// 走行距離
					// 12桁モードはDistance2を、10桁モードはDistance1を取得(分"m"と単位が異なるので変換する)
					if (dlarray[dlarray.Length - 1].Distance2 != 0)
					{
						mDistance = (double)dlarray[dlarray.Length - 1].Distance2 / 10.0;
					}
					else
					{
						mDistance = (double)dlarray[dlarray.Length - 1].Distance1 / 10.0;
					}
					
					// 稼働時間
					this.mDriveTime = dlaccess.DriveTime;
					// 最大稼働時間
					this.mMaxDriveTime = dlaccess.MaxDriveTime;
					// 最高速度
					this.mMaxSpeed = dlaccess.MaxSpeed;

					// 保存日時
					this.mSaveTime = dlaccess.SaveTime;
					// 運転エリア
					this.mDriveArea = GetDriveArea(mCarId);
					// 操作者
					this.mOperatorName = Program.GetUserName();

					// 表示用のデータを作成する
					int secondnum = (int)(mEndTime - mStartTime).TotalSeconds + 1;
					int idx = 0;
					DateTime time = this.mStartTime;
					// Covers every second from start to end inclusive, with two slots each. A
					// record running from 10:00:00 to 10:00:02 gives secondnum 3 and six slots.
					this.mPlotData = new ClsPlotData[secondnum * 2];
					for (int i = 0; i < secondnum; i++)
					{
						// 1Hz属性のヘッダを持たないデータが存在するので、存在判定する。無ければデータを挿入する
						if (dlarray[idx].Time == time)
						{
							// 12桁モードはDistance2を、10桁モードはDistance1を挿入
							this.mPlotData[i * 2] = new ClsPlotData(time, dlarray[idx].Speed1, dlarray[idx].Distance1);
							this.mPlotData[i * 2 + 1] = new ClsPlotData(time, dlarray[idx].Speed2, dlarray[idx].Distance2);
							// idx moves only on an exact time match. Records therefore need to be
							// in time order and fall on whole seconds from the start time for each
							// one to be consumed.
							idx++;
						}
						else
						{
							// A second with no record of its own gets speed 0 and the distances of
							// the next unused record, and idx does not advance. With records at
							// :00 and :02, second :01 takes the distances of the :02 record.
							this.mPlotData[i * 2] = new ClsPlotData(time, 0, dlarray[idx].Distance1);
							this.mPlotData[i * 2 + 1] = new ClsPlotData(time, 0, dlarray[idx].Distance2);
						}
						time = time.AddSeconds(1);
					}
					ret = true;
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return ret;
		}

		/**************************************************/
		// 指定時間のデータ配列のインデックスを取得
		/**************************************************/
		public int GetDataIndex(DateTime time)
		{
			int idx = 0;
			try
			{
				// The cast applies to the millisecond count before the integer division, so each
				// half second is one index step. Ten seconds after the start gives 10000 / 500 =
				// 20, the first slot of that second. Times before the start give negative indexes,
				// which the getters treat as out of range.
				idx = (int)(time - mStartTime).TotalMilliseconds / 500;
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return idx;
		}

		/**************************************************/
		// 指定インデックスの時間を取得
		/**************************************************/
		public DateTime GetTime(int index)
		{
			// An out-of-range index or missing data gives DateTime(0) rather than an exception.
			DateTime time = new DateTime(0);
			if (this.mPlotData != null && index >= 0 && mPlotData.Length > index)
			{
				time = this.mPlotData[index].Time;
			}
			return time;
		}

		/**************************************************/
		// 指定インデックスの速度を取得
		/**************************************************/
		public int GetSpeed(int index)
		{
			int speed = 0;
			if (this.mPlotData != null && index >= 0 && mPlotData.Length > index)
			{
				// The stored speed is divided by 10 with integer division, so 655 gives 65.
				speed = this.mPlotData[index].Speed / 10;
			}
			return speed;
		}

		/**************************************************/
		// 指定インデックスの距離を取得
		/**************************************************/
		public int GetDistance(int index)
		{
			int distance = 0;
			if (this.mPlotData != null && index >= 0 && mPlotData.Length > index)
			{
				// Returns the raw cumulative count, not divided by 10 the way Distance is.
				distance = this.mPlotData[index].Distance;
			}
			return distance;
		}

		/**************************************************/
		// 指定範囲のMAX速度を取得
		/**************************************************/
		public int GetRangeMaxSpeed(int start, int end)
		{
			int spd = 0;
			try
			{
				int speed = 0;
				// Start and end are both inclusive, and indexes outside the array are skipped, so
				// a range partly off either end still works. The search starts from 0, so an empty
				// range or all non-positive speeds return 0. A null PlotData is logged and also
				// gives 0.
				for (int i = start; i <= end; i++)
				{
					if (mPlotData.Length > i && i >= 0)
					{
						if (mPlotData[i].Speed > speed) { speed = mPlotData[i].Speed; }
					}
				}
				spd = speed / 10;
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return spd;
		}

		/**************************************************/
		// 指定範囲のトータル距離を取得
		/**************************************************/
		public double GetRangeTotalDistance(int start, int end)
		{
			double dst = 0;
			try
			{
				// A range from index 0 up to at least the first slot of the last second covers the
				// whole record, so the total from LoadData is returned instead of a difference.
				if (GetDataIndex(this.mStartTime) >= start && GetDataIndex(this.mEndTime) <= end)
				{
					return mDistance;
				}

				int sp = -1;	// 0以外のDistance開始位置（-1:未設定）
				int ep = 0;	// 0以外のDistance終了位置
				// Otherwise finds the first and last slots in the range with a positive cumulative
				// distance and divides their difference by 10. Values of 1200 and 1350 give 15.0,
				// and a range with no positive distance gives 0.
				for (int i = start; i <= end; i++)
				{
					if (mPlotData.Length > i && i >= 0)
					{
						if (mPlotData[i].Distance > 0)
						{
							if (sp < 0) { sp = i; }
							ep = i;
						}
					}
				}
				// 単位が"m"を"km"に変換
				if (sp >= 0) { dst = ((double)(mPlotData[ep].Distance - mPlotData[sp].Distance)) / 10.0; }
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return dst;
		}

		/**************************************************/
		// 指定範囲のトータル稼働時間を取得
		/**************************************************/
		public int GetRangeDriveTime(int start, int end)
		{
			int min = 0;
			try
			{
				// As in GetRangeTotalDistance, a range covering the whole record returns the drive
				// time read by LoadData.
				if (GetDataIndex(this.mStartTime) >= start && GetDataIndex(this.mEndTime) <= end)
				{
					return mDriveTime;
				}

				int spdzero = 0;	// スピード0継続時間（秒）
				int spdzerogap = 0;	// スピード0除外時間（秒）
				int sp = -1;	// 0以外のSpeed開始位置（-1:未設定）
				int ep = 0;	// 0以外のSpeed終了位置
				// Measures from the first to the last slot with positive speed. Zero-speed slots
				// are counted only after motion has begun, and each run is judged when motion
				// resumes, so a stop after the last moving slot is never counted.
				for (int i = start; i <= end; i++)
				{
					if (mPlotData.Length > i && i >= 0)
					{
						if (mPlotData[i].Speed <= 0)
						{
							// スピードゼロ
							if (sp >= 0) { spdzero++; };
						}
						else
						{
							// A stop of at least 20 minutes, which is 2400 slots, is added to
							// spdzerogap in slots. Shorter stops stay inside the drive time.
							if (spdzero > 0)
							{
								// 1秒に2データあるので、秒に直して20分以上を除外する
								if (20 * 60 <= spdzero / 2) { spdzerogap += spdzero; }
								spdzero = 0;
							}
							if (sp < 0) { sp = i; }
							ep = i;
						}
					}
				}
				// Example: moving from 09:00:00 to 10:00:00 with one stop of 3000 slots gives 3600
				// s minus 1500 s, which is 2100 s, and the rounding below then yields 35 minutes.
				// The gap is subtracted only while it is shorter than the span.
				TimeSpan ts = (sp < 0) ? TimeSpan.Zero : this.mPlotData[ep].Time - this.mPlotData[sp].Time;
				if (spdzerogap / 2 < ts.TotalSeconds) { ts = ts.Subtract(new TimeSpan(0, 0, spdzerogap / 2)); }

				// Uses the same round-up to whole minutes as the record time in LoadData.
				if (ts.Seconds > 0)
				{
					// 秒のみは切り捨て
					ts = ts.Subtract(new TimeSpan(0, 0, ts.Seconds));
					// 分のみ1分追加
					ts = ts.Add(new TimeSpan(0, 1, 0));
				}
				min = (int)ts.TotalMinutes;
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return min;
		}

		/**************************************************/
		// 指定車両の運転エリアを取得
		/**************************************************/
		private string GetDriveArea(string carid)
		{
			// Returns column 2 of the first car master row whose column 0 matches carid, or an
			// empty string if no row matches. A null master or a row with fewer than three columns
			// throws, which is logged and also gives an empty string.
			string area = "";
			try
			{
				foreach (string[] car in Program.CarMaster)
				{
					if (car[0] == carid)
					{
						area = car[2];
						break;
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return area;
		}
	}
}
